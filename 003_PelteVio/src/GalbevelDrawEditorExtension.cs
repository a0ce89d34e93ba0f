/*
 * Opens the matching floating property editor for each kind of drawn plan object, chosen by the
 * receiver's type and, for structures and doors, by their data type. Each path lazily finds and
 * caches the UICanvas_Json object in GalbevelUIManager and broadcasts ClosePopUIForm. It then
 * loads a named prefab onto that canvas, moves it to the mouse, calls AdaptScreen and hands the
 * object to the editor component. RotateEvent copies rotate tool results into a structure, and the
 * Hide methods close popups or one editor by name.
 */
using System;
using UnityEngine;
using PelteVio.DrawBlue;
using PelteVio;
using PelteVio.DrawBlue.UI;

public static class GalbevelDrawEditorExtension
{
    public static void ShowEditorMenu(this GalbevelDraw2DWall editObj)
    {
        // Find matches only active objects; if none is named UICanvas_Json the field stays null
        // and the .transform read below throws.
        if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
        {
            GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
        }

        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);

        GameObject wall_EditorUI = GalbevelUIManager.Instance.LoadUI("PaintWallInfoEditor", GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
        wall_EditorUI.transform.position = Input.mousePosition;
        // GetComponent returns null if the prefab lacks PaintWallInfoEditor, so the calls below
        // would throw.
        PaintWallInfoEditor wallInfoEditor = wall_EditorUI.GetComponent<PaintWallInfoEditor>();
        wallInfoEditor.AdaptScreen();
        wallInfoEditor.SetData(editObj);
    }
    public static void ShowEditorMenu(this GalbevelDraw2DDoor editObj)
    {
        // The door data is wrapped in UIDataDoor and published through PortCollection.SendMessage
        // before DisplayEditorUI opens the panel.
        UIDataDoor data = new UIDataDoor(editObj);
        PortCollection.SendMessage(data);
        DisplayEditorUI(editObj);
    }
    /// <summary>
    /// 显示修改内容
    /// </summary>
    /// <param name="editObj"></param>
    public static void ShowEditorMenu(this GalbevelDraw2DStructural editObj)
    {
        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);
        // Only rect and circular structures get an editor; any other structural type returns after
        // the popups are closed.
        if (editObj.GetData().m_vStructuralType == DataStructural.structuralType.rect)
        {
            if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
            {
                GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
            }

            GameObject rectColumn_EditorUI = GalbevelUIManager.Instance.LoadUI("RectangularColumnEditorPrefab", GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
            rectColumn_EditorUI.transform.position = Input.mousePosition;
            PaintRectangluarColumnEditor rectangularColumnEditor = rectColumn_EditorUI.GetComponent<PaintRectangluarColumnEditor>();
            rectangularColumnEditor.AdaptScreen();
            rectangularColumnEditor.SetData(editObj);
            Debug.Log("Init EditObj!");
            // Only the rectangular column binds the shared rotate tool singleton to this object.
            GalbevelDrawToolRotate.instance.Init(editObj);
        }
        else if (editObj.GetData().m_vStructuralType == DataStructural.structuralType.circular)
        {
            if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
            {
                GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
            }

            GameObject cricleColumn_EditorUI = GalbevelUIManager.Instance.LoadUI("CircleColumnEditorPrefab", GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
            cricleColumn_EditorUI.transform.position = Input.mousePosition;
            PaintCircleColumnEditor circleColumnEditor = cricleColumn_EditorUI.GetComponent<PaintCircleColumnEditor>();
            circleColumnEditor.AdaptScreen();
            circleColumnEditor.SetData(editObj);

        }
    }

    /// <summary>
    /// Copies a rotate tool result onto the structure: size.x becomes the length and size.y the
    /// width, so a size of (2, 0.5) sets length 2 and width 0.5.
    /// </summary>
    public static void RotateEvent(this GalbevelDraw2DStructural sobj, GalbevelDrawToolRotate.ToolRotateEventArgs e)
    {
        sobj.SetPostion(e.pos);
        sobj.SetWidth(e.size.y);
        sobj.SetLength(e.size.x);
        sobj.SetRotate(e.rotate);
    }

    /// <summary>
    /// Only broadcasts ClosePopUIForm, the event the editor-opening methods send before loading a
    /// panel.
    /// </summary>
    public static void HideEditorMenu()
    {
        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);
    }
    public static void ShowEditorMenu(this GalbevelDraw2DWindow editObj)
    {
        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);
        if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
        {
            GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
        }
        // This path, like the door and room paths, passes CanvasType.UICanvas_JsonCanvas to LoadUI
        // rather than the cached transform, but still fills the cache first.
        GameObject doorWayInfoEditorUI = GalbevelUIManager.Instance.LoadUI("WindowEditorPrefab", CanvasType.UICanvas_JsonCanvas);
        doorWayInfoEditorUI.transform.position = Input.mousePosition;
        PaintWindowEditor window = doorWayInfoEditorUI.GetComponent<PaintWindowEditor>();
        window.AdaptScreen();
        // The window editor and both door editors receive the same fixed 0.1f and 3f arguments.
        window.SetWindowData2UI(editObj, 0.1f, 3f);
    }

    public static void ShowEditorMenu(this MiaoDraw2DRoom editObj)
    {
        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);
        if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
        {
            GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
        }
        GameObject roomWayInfoEditorUI = GalbevelUIManager.Instance.LoadUI("RoomInfoEditorPrefab", CanvasType.UICanvas_JsonCanvas);

        roomWayInfoEditorUI.transform.position = Input.mousePosition;
        RoomInfoEditor roomInfo = roomWayInfoEditorUI.GetComponent<RoomInfoEditor>();
        roomInfo.AdaptScreen();
        roomInfo.SetData(editObj);

    }
    //底板
    public static void ShowEditorMenu(this MiaoDraw2DFloor editObj)
    {
    }

    public static void DisplayEditorUI(GalbevelDraw2DDoor _door)
    {
        PelteVio.PelteVio.SendEvent("ClosePopUIForm", null);
        if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
        {
            GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
        }
        // Doors of type hole get the DoorWayInfoEditor prefab; every other door type shares
        // DoorInfoEditor.
        if (_door.GetDoorType().Equals(DataDoor.DoorType.hole))
        {
            GameObject doorWayInfoEditorUI = GalbevelUIManager.Instance.LoadUI("DoorWayInfoEditor", CanvasType.UICanvas_JsonCanvas);
            doorWayInfoEditorUI.transform.position = Input.mousePosition;
            DoorWayInfoEditor doorWayEditor = doorWayInfoEditorUI.GetComponent<DoorWayInfoEditor>();
            doorWayEditor.AdaptScreen();
            doorWayEditor.SetDoor(_door, 0.1f, 3f);
        }
        else
        {
            GameObject doorInfoEditorUI = GalbevelUIManager.Instance.LoadUI("DoorInfoEditor", CanvasType.UICanvas_JsonCanvas);
            doorInfoEditorUI.transform.position = Input.mousePosition;
            PaintDoorEditor doorEditor = doorInfoEditorUI.GetComponent<PaintDoorEditor>();
            doorEditor.AdaptScreen();
            doorEditor.SetDoorData2UI(_door, 0.1f, 3f);
        }



    }
    /// <summary>
    /// Hides only the panel loaded by name as DoorInfoEditor, the editor used for non-hole doors.
    /// </summary>
    public static void HideEditorUI()
    {
        GalbevelUIManager.Instance.HideUI("DoorInfoEditor");
    }

}
