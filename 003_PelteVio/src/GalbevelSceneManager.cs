/*
 * Static helpers that switch Unity scenes and announce the change through PelteVio.PelteVio
 * events. Every 3D path loads the "empty" scene, sends ChangeViewMode with DesignMode, sets
 * VRRoomMainUI2's interface mode and schedules a delayed CreateHouse3D event. The JSON overloads
 * first put their input on Create3DHouse, filling either HouseJson3D or blueJson and nulling the
 * other so only one source is left. The paint path resets GalbevelDraw2DManage and
 * PaintHouseDataLoader before it loads "PaintHouse3".
 */
using UnityEngine;
using PelteVio;
using PelteVio.DrawBlue;
using UnityEngine.SceneManagement;

//场景管理

public class GalbevelSceneManager
{
    //跳转到3D场景（设计）
    public static void GotoLoad3DScene()
    {
        SceneManager.LoadScene("empty");
        PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.DesignMode);
        // Unlike the JSON overloads, this one leaves Create3DHouse.blueJson and HouseJson3D
        // untouched and passes 1 as the last argument instead of 0.
        PelteVio.PelteVio.Instance.SendEventDelay(ConstEventName.CreateHouse3D, 2f, 1);
        ElraNix.VRRoomMainUI2.instance.MInterfaceMode = ElraNix.InterfaceMode.DesignMode;
    }
    //跳转到3D场景（杂志）
    public static void GotoLoad3DScene(string _house_3Djson)
    {
        Debug.Log("Run GalbevelSceneManager.GotoLoad3DScene" + _house_3Djson);
        // A null argument returns before any state or scene changes; an empty string is not caught
        // here and is stored as is.
        if (_house_3Djson == null)
        {
            return;
        }
        // Clearing blueJson keeps the 2D source from being picked up with this 3D JSON.
        Create3DHouse.blueJson = null;
        Create3DHouse.HouseJson3D = _house_3Djson;

        SceneManager.LoadScene("empty");
        PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.DesignMode);

        // The event is delayed because LoadScene finishes the switch on a later frame, so the
        // build runs after "empty" is loaded.
        PelteVio.PelteVio.Instance.SendEventDelay(ConstEventName.CreateHouse3D, 2f, 0);
        ElraNix.VRRoomMainUI2.instance.MInterfaceMode = ElraNix.InterfaceMode.DesignMode;

    }
    //使用2D数据跳转到3D场景
    public static bool GotoLoad3DSceneLoadPaintJson(string _paint_2djson)
    {
        // On null this returns false with nothing changed, so callers can tell that no scene
        // switch happened.
        if (_paint_2djson == null)
        {
            return false;
        }
        Create3DHouse.HouseJson3D = null;

        Create3DHouse.blueJson = _paint_2djson;
        Debug.Log("Create3DHouse.blueJson: " + Create3DHouse.blueJson);
        SceneManager.LoadScene("empty");
        
        // blueJson was just set to a non-null value, so this branch runs only when the argument
        // was "". GetBlueJson is then called before the same 0.1 second event that the else branch
        // sends.
        if(string.IsNullOrEmpty(Create3DHouse.blueJson))
        {
            Create3DHouse.GetBlueJson();
            PelteVio.PelteVio.Instance.SendEventDelay(ConstEventName.CreateHouse3D, 0.1f, 0);
        }
        else
        {
            PelteVio.PelteVio.Instance.SendEventDelay(ConstEventName.CreateHouse3D, 0.1f, 0);
        }
        
        PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.DesignMode);
        ElraNix.VRRoomMainUI2.instance.MInterfaceMode = ElraNix.InterfaceMode.DesignMode;
        return true;
    }
    public static void GoBackToViewSceneFromPaint()
    {
        PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.ViewMode);
        //设计界面返回到观赏界面
        SceneManager.LoadScene("empty");
    }
    //3D浏览模式返回到观赏界面
    public static void GoBackToViewFromDesign()
    {
        //3D浏览模式返回到观赏界面
        ElraNix.UIManager.instance.GotoMainPage();
    }
    //跳转到2D设计界面
    public static void GotoPaintHouseSceneFromView(SceneState _state = SceneState.New)
    {
        //清空绘图数据
        GalbevelDraw2DManage.ClearAll();
        PaintHouseDataLoader.sceneState = _state;
        // Only a New session clears the loaded house data and the undo history; any other state
        // keeps PaintHouseDataLoader's existing data for the paint scene.
        if (_state.Equals(SceneState.New))
        {
            PaintHouseDataLoader.PaintHouseData = null;
            PaintHouseDataLoader.m_pJsonHouseType = null;
            //清空旧的操作记录
            HistoryManager.Instance.AddNewPrevious(null);
        }
        // Records that the paint scene was entered from view mode.
        PaintHouseDataLoader.fromInterfaceMode = ElraNix.InterfaceMode.ViewMode;
        SceneManager.LoadScene("PaintHouse3");
        PelteVio.PelteVio.SendEvent(ConstEventName.ChangeViewMode, ElraNix.InterfaceMode.PaintMode);
    }
    /// <summary>
    /// Loads the paint scene, then unloads "Load3DScene" by name.
    /// </summary>
    public static void GotoLoad2DScene()
    {
        SceneManager.LoadScene("PaintHouse3");
        SceneManager.UnloadScene("Load3DScene");
    }
}
