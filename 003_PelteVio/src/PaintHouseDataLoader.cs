/*
 * Sets up the paint scene on Start from static fields, which keep their values across scene loads.
 * A new scene clears any stored house data and may show the paint UI guide. Otherwise the stored
 * JSON is rebuilt into the drawing, saved as the first undo entry, and the drawing is switched to
 * editor mode. GoBackToPreScene clears the undo history before returning to the view scene.
 */
using UnityEngine;
using System.Collections;
using ElraNix;
using MelviVex._jsonData;
using PelteVio.DrawBlue;

public class PaintHouseDataLoader : MonoBehaviour
{
    public static SceneState sceneState;
    public static ElraNix.InterfaceMode fromInterfaceMode;

    public static string PaintHouseData;
    public static MelviVex._jsonData.JsonHouseType m_pJsonHouseType;

    void Start()
    {
        if (sceneState.Equals(SceneState.New))
        {
            PaintHouseData = null;
            if (UserGuideManager.NeedUserGuide_PaintUI())
            {
                Debug.Log("DisplayUserGuide_PaintUI #### ");
                UserGuideManager.instance.DisplayUserGuide_PaintUI();
            }
        }
        else if (PaintHouseData != null)
        {
            StartCoroutine(LoadData());
        }
    }

    IEnumerator LoadData()
    {
        if (PaintHouseData != null && !PaintHouseData.Equals(string.Empty))
        {
            try
            {
                GalbevelDraw2DManage.CreateBlue(PaintHouseData, true);
                //保存当前的场景
                HistoryManager.Instance.SaveCurrent();
                GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
            }
            catch (System.Exception ex)
            {
                // A build failure is only logged; SaveCurrent and the mode switch are skipped
                // because they follow CreateBlue inside the try.
                Debug.Log(ex.ToString());
            }
        }
        yield return null;
    }
    public static void GoBackToPreScene()
    {
        Debug.Log("GoBackToPreScene!!!");
        HistoryManager.Instance.ClearAll();
        GalbevelSceneManager.GoBackToViewSceneFromPaint();
        Debug.Log("GoBackToPreScene ViewMode!!!");
    }
}
