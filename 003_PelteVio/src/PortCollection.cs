/*
 * Relays parameter changes through named PelteVio events. Each static SendMessage overload, chosen
 * by the argument's type, sends its payload under its own event name, and each Register method
 * subscribes the matching instance handler. The handlers convert the payload back into a local of
 * the expected type.
 */
using UnityEngine;
using PelteVio.DrawBlue.UI;
using PelteVio;
using PelteVio.Manager.Update;
using PelteVio.DrawBlue;

public class PortCollection  {

	#region ===== 缩放比例参数变化
	public static void SendMessage(float _ratio)
	{
		PelteVio.PelteVio.SendEvent("ChangeRatioScaleParams", _ratio);
	} 

    public void OnRatioScaleParamsChange(object _obj)
    {
        // This is a direct unboxing cast: the payload must be a boxed float, and a boxed double or
        // int throws InvalidCastException.
        float ratiotemp = (float)_obj;
	}

    public void RegisterRatioScaleChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("ChangeRatioScaleParams", OnRatioScaleParamsChange);
    }
    #endregion

    #region ===== 门参数变化
    public static void SendMessage(UIDataDoor _door)
    {
        PelteVio.PelteVio.SendEvent("ChangeDoorParams", _door);
    }

    public void OnDoorParamChange(object _obj)
    {
        // The as-cast yields null instead of throwing when the payload has another type.
        UIDataDoor doortemp = _obj as UIDataDoor;
    }

    public void RegisterDoorParaChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("ChangeDoorParams", OnDoorParamChange);
    }
    #endregion 
    #region ===== 窗户参数变化
    public static void SendMessage(UIDataWinow _window)
    {
        PelteVio.PelteVio.SendEvent("ChangeWindowParams", _window);
    }

    public void OnWindowParamsChange(object _obj)
    {

        UIDataWinow windowtemp = _obj as UIDataWinow;
    }

    public void RegisterWindowParaChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("ChangeWindowParams", OnWindowParamsChange);
    }
    #endregion

    #region ===== 柱子参数变化
    public static void SendMessage(UIDataStructural _pillar)
    {
        PelteVio.PelteVio.SendEvent("ChangePillarParams", _pillar);
    }

    public void OnPillarParamsChange(object _obj)
    {
        UIDataStructural pillartemp = _obj as UIDataStructural;
    }

    public void RegisterPillarParaChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("ChangePillarParams", OnPillarParamsChange);
    }
    #endregion

    #region ==== 墙参数
    public static void SendMessage(UIDataWall _wall)
    {
        // WallEditor also sends SetWallPara, with a five-element object[] payload.
        // OnWallParamsChange here gets null from its as-cast for that payload, and
        // WallEditor.OnChangeWallPara casts this UIDataWall payload to object[] directly.
        PelteVio.PelteVio.SendEvent("SetWallPara", _wall);
    }

    public void OnWallParamsChange(object _obj)
    {
        UIDataWall walltemp = _obj as UIDataWall;
    }

    public void RegisterWallParaChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("SetWallPara", OnWallParamsChange);
    }
    #endregion 

    #region ===== 房间参数
    public static void SendMessage(UIDataRoom _room)
    {
        PelteVio.PelteVio.SendEvent("ChangeRoomParams", _room);
    }

    public void OnRoomParamsChange(object _obj)
    {
        UIDataRoom roomTemp = _obj as UIDataRoom;
    }

    public void RegisterRoomParaChangeEvent()
    {
        PelteVio.PelteVio.RegisterEvent("ChangeRoomParams", OnRoomParamsChange);
    }
    #endregion 
}
