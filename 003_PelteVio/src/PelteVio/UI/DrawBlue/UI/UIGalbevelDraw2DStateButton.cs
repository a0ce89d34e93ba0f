/*
 * Toolbar tool button that shows a selection outline and drives the drawing modes, all keyed on
 * the GameObject's name. A press closes popups, broadcasts ClickButton with the button's name,
 * and, for door, window and column buttons, sets the mode and the creation type before forwarding
 * the press to the matching placement plane. Every enabled button with an Outline hears
 * ClickButton and lights its outline only when the broadcast name equals its own. A
 * ChangeEditorMode event whose new mode is editor, measurement or reuler clears the outline.
 * Releases are forwarded only for door and window buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PelteVio.DrawBlue;

namespace PelteVio.UI.DrawBlue.UI
{
    public class UIGalbevelDraw2DStateButton : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler,
    IPointerClickHandler
    {
        /// <summary>
        /// Outline on the same GameObject. Without one, the button registers for no events, so it
        /// never shows a selected state.
        /// </summary>
        Outline m_pSelectedStateOutline;
        private bool m_bIsSelected = false;


        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        {
            // The lookup is done once and cached across later enable calls.
            if (m_pSelectedStateOutline == null)
            {
                m_pSelectedStateOutline = gameObject.GetComponent<Outline>();
            }
            // Registration happens only when an Outline exists; OnDisable checks the same
            // condition before unregistering.
            if (m_pSelectedStateOutline != null)
            {
                m_pSelectedStateOutline.enabled = false;
                PelteVio.RegisterEvent("ChangeEditorMode", new System.Action<object>(OnEditorModeChange));
                PelteVio.RegisterEvent(ConstEventName.ClickButton, new System.Action<object>(ClickButton));
            }
        }

        void OnDisable()
        {
            if (m_pSelectedStateOutline != null)
            {
                m_pSelectedStateOutline.enabled = false;
                PelteVio.UnregisterEvent("ChangeEditorMode", new System.Action<object>(OnEditorModeChange));
                PelteVio.UnregisterEvent(ConstEventName.ClickButton, new System.Action<object>(ClickButton));
            }
        }
        void OnEditorModeChange(object _obj)
        {
            // The argument must be an object[] holding the old and new mode as boxed ints; an
            // array of any other length is ignored. Casting a non-array argument throws
            // InvalidCastException.
            object[] args = (object[])_obj;
            if (args.Length != 2) return;
            ModeSum oldMode = (ModeSum)(int)args[0];
            ModeSum newMode = (ModeSum)(int)args[1];
            // Only the new mode matters. Editor, measurement and reuler clear the outline; any
            // other new mode leaves it as it is.
            if (newMode.Equals(ModeSum.editor))
            {
                IsClicked(false);
            }
            else if (newMode.Equals(ModeSum.measurement))
            {
                IsClicked(false);
            }
            else if (newMode.Equals(ModeSum.reuler))
            {
                IsClicked(false);
            }
        }
        void IsClicked(bool isClicked)
        {
            m_bIsSelected = isClicked;
            if (m_pSelectedStateOutline == null)
            {
                Debug.LogError("no find outLine");
                return;
            }
            m_pSelectedStateOutline.enabled = isClicked;
        }


        /// <summary>
        /// Maps a button name to the mode that button selects, matching the groups in
        /// OnPointerDown: for example BayWindowIconButton gives addWindow and
        /// CircleColumnIconButton gives addPillars. Any other name, including the wall and house
        /// buttons, gives editor.
        /// </summary>
        public static ModeSum GetModeSumFromString(string _input)
        {
            if (_input == "SingleDoorIconButton")
            {
                return ModeSum.addDoor;
            }
            else if (_input == "DoubleDoorIconButton")
            {
                return ModeSum.addDoor;
            }
            else if (_input == "MoveDoorIconButton")
            {
                return ModeSum.addDoor;
            }
            else if (_input == "WindowIconButton")
            {
                return ModeSum.addWindow;
            }
            else if (_input == "BayWindowIconButton")
            {
                return ModeSum.addWindow;
            }
            else if (_input == "FrenchWindowIconButton")
            {
                return ModeSum.addWindow;
            }
            else if (_input == "DoorOpeningIconButton")
            {
                return ModeSum.addDoor;
            }
            else if (_input == "RectangularColumnIconButton")
            {
                return ModeSum.addPillars;
            }
            else if (_input == "CircleColumnIconButton")
            {
                return ModeSum.addPillars;
            }
            else return ModeSum.editor;

        }

        void ClickButton(object _obj)
        {
            string name = _obj as string;
            // The button whose GameObject name equals the broadcast name turns its outline on and
            // every other listening button turns its outline off, which gives radio-button
            // behaviour.
            if (name.Equals(this.gameObject.name))
            {
                IsClicked(true);
            }
            else
            {
                IsClicked(false);
            }
        }



        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Wall and house buttons switch mode directly on click. Column buttons do nothing on
            // click. Any other name runs OnPointerDown again, so a door or window button sends its
            // events, sets its mode and forwards a press to its plane twice per click: once on
            // press and once on release.
            if (gameObject.name == "PaintWallIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.drawWall);
            }
            else if (gameObject.name == "PaintHouseIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.drawRoom);
            }
            else if (gameObject.name != "CircleColumnIconButton" &&
              gameObject.name != "RectangularColumnIconButton")
            {
                this.OnPointerDown(eventData);
            }

        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Every press closes popups and broadcasts this button's name so it alone gets the
            // outline, even when the name matches no branch below.
            PelteVio.SendEvent("ClosePopUIForm", null);
            PelteVio.SendEvent(ConstEventName.ClickButton, gameObject.name);
            if (gameObject.name == "SingleDoorIconButton")
            {
                // The mode is set before the create type, and both are set before the press is
                // forwarded, so the door plane handles the press with addDoor and the chosen
                // DoorType already in place.
                GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
                GalbevelDraw2DDoor.s_sCreateDoorType = DataDoor.DoorType.onerotate;
                GalbevelDraw2DPlane_Door.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "DoubleDoorIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
                GalbevelDraw2DDoor.s_sCreateDoorType = DataDoor.DoorType.tworotatte;
                GalbevelDraw2DPlane_Door.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "MoveDoorIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
                GalbevelDraw2DDoor.s_sCreateDoorType = DataDoor.DoorType.pash;
                GalbevelDraw2DPlane_Door.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "WindowIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addWindow);
                GalbevelDraw2DWindow.s_sCreateWindowType = DataWindow.WindowType.general;
                GalbevelDraw2DPlane_Window.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "BayWindowIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addWindow);
                GalbevelDraw2DWindow.s_sCreateWindowType = DataWindow.WindowType.waveWindow;
                GalbevelDraw2DPlane_Window.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "FrenchWindowIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addWindow);
                GalbevelDraw2DWindow.s_sCreateWindowType = DataWindow.WindowType.frenchWindow;
                GalbevelDraw2DPlane_Window.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "DoorOpeningIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addDoor);
                GalbevelDraw2DDoor.s_sCreateDoorType = DataDoor.DoorType.hole;
                GalbevelDraw2DPlane_Door.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "RectangularColumnIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addPillars);
                // Column shapes are stored in the structural class's s_sCreateWindowType field.
                GalbevelDraw2DStructural.s_sCreateWindowType = DataStructural.structuralType.rect;
                GalbevelDraw2DPlane_Structural.instance.OnPointerDown(eventData);
            }
            else if (gameObject.name == "CircleColumnIconButton")
            {
                GalbevelDraw2DManage.SetModeSum(ModeSum.addPillars);
                GalbevelDraw2DStructural.s_sCreateWindowType = DataStructural.structuralType.circular;
                GalbevelDraw2DPlane_Structural.instance.OnPointerDown(eventData);
            }
        }

        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Column buttons forward no release to their plane, unlike door and window buttons.
            if (gameObject.name == "SingleDoorIconButton" ||
                gameObject.name == "DoubleDoorIconButton" ||
                gameObject.name == "DoorOpeningIconButton" ||
                gameObject.name == "MoveDoorIconButton")
            {
                GalbevelDraw2DPlane_Door.instance.OnPointerUp(eventData);
            }
            else if (gameObject.name == "WindowIconButton" ||
                gameObject.name == "BayWindowIconButton" ||
                gameObject.name == "FrenchWindowIconButton")
            {
                GalbevelDraw2DPlane_Window.instance.OnPointerUp(eventData);
            }
        }
    }
}
