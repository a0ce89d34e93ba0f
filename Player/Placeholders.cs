// The project's Resources hold prefabs that are not in the tree: the local door, window and pillar models
// (local_model/default v3_0, local_model/default v2_0/windows) and the LocalTextures_default asset. The Player
// (and the tests) register blank placeholders in their place, as those Resources would hold them: each model is a
// LocalModel_* of real size 1 x 1 x 1 with one child whose MeshFilter has an empty mesh; the textures are blank.
// The screens' prefabs under Resources/Prefabs are not in the tree either: the ones the program's own code loads
// are built here with the parts their scripts have wired, as the prefab holds them, and nothing more.
using System;
using System.Reflection;
using EvteRex.Elements.Hard;
using TorsaNor.DAL.local;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Placeholders
    {
        static bool s_done;
        /// <summary>A part's anchor and pivot at its parent's centre.</summary>
        internal static readonly Vector2 Centre = new Vector2(0.5f, 0.5f);

        /// <summary>Registers the placeholders once per run (the model loader reads them once per run).</summary>
        public static void Register()
        {
            if (s_done) return;
            s_done = true;
            foreach (DoorType t in new[] { DoorType.default_singledoor, DoorType.default_doubledoor, DoorType.default_slidingdoor })
                foreach (DoorState s in new[] { DoorState.open, DoorState.close })
                    for (int k = 0; k < 4; k++)
                    {
                        var d = Model<LocalModel_door>("local_model/default v3_0", t + "_" + s + "_" + k);
                        d.DoorType = t; d.DoorState = s; d.IsOpenToLeft = (k & 1) != 0; d.IsShaftToLeft = (k & 2) != 0;
                    }
            foreach (WindowType t in new[] { WindowType.default_window, WindowType.default_baywindow, WindowType.default_frenchwindow })
                foreach (WindowState s in new[] { WindowState.none, WindowState.open, WindowState.close })
                {
                    var w = Model<LocalModel_window>("local_model/default v2_0/windows", t + "_" + s);
                    w.WindowType = t; w.WindowState = s;
                }
            foreach (PillarType t in new[] { PillarType.default_pollar_square, PillarType.default_pollar_circular })
                Model<LocalModel_pillar>("local_model/default v3_0", t.ToString()).PillarType = t;

            // LocalTextures_default is internal to the program: it is added by name, as the asset holds it.
            Type textures = typeof(LocalModel).Assembly.GetType("TorsaNor.DAL.local.LocalTextures_default", true);
            GameObject asset = Asset("LocalTextures_default");
            Component c = asset.AddComponent(textures);
            foreach (var f in textures.GetFields())
                if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture2D(2, 2) { name = f.Name });
            Resources.Register("LocalTextures_default", asset);
            // the plan's default floor texture and the mall tile's picture for a failed download (blank art)
            Resources.Register("Texture/Floor/默认", new Texture2D(2, 2) { name = "默认" });
            Resources.Register("imageloaderror", Sprite.Create(new Texture2D(2, 2) { name = "imageloaderror" }, new Rect(0, 0, 2, 2), Vector2.zero));

            // the progress bar the 3D house build shows (GalbevelUIManager.LoadUI("ProgressBar"))
            GameObject bar = Asset("ProgressBar");
            var indicator = bar.AddComponent<ElraNix.GalbevelProgressIndicator>();
            Set(indicator, "m_ProgressImage", Part(bar, "ProgressImage").AddComponent<Image>());
            Set(indicator, "m_ProgressText", Part(bar, "ProgressText").AddComponent<Text>());
            Set(indicator, "m_DescText", Part(bar, "DescText").AddComponent<Text>());
            Set(indicator, "m_CircleProgressBar", Part(bar, "CircleProgressBar"));
            Resources.Register("Prefabs/ProgressBar", bar);

            // the control view beside selected furniture (ControlView_furniturePut.Show), on a canvas of its own over the
            // screen: the content panel, the middle of its left edge at the screen point the view sets (100 px right of the
            // item), holds the back panel behind a column of the move/turn buttons, each with its selected twin on its spot;
            // the column reaches 100 px above and below the item's height, so that it stands on the screen for an item
            // anywhere in the 3D view below the design page's 100 px bar, but in the screen's bottom 100 px (the view sets
            // only the point, so no fixed layout keeps the column on screen for every point)
            GameObject control = Asset("ControlView_furniturePut");
            control.AddComponent<RectTransform>();
            control.AddComponent<Canvas>();
            var view = control.AddComponent<GalbeZo.UIView.ControlView_furniturePut>();
            view.contentPanel = Part(control, "contentPanel");
            Scenes.Place(view.contentPanel.transform, Vector2.zero, Vector2.zero, new Vector2(40, 200));
            ((RectTransform)view.contentPanel.transform).pivot = new Vector2(0, 0.5f);
            view.backPanel = Scenes.Fill(Part(view.contentPanel, "backPanel").AddComponent<Image>());
            string[] moves = { "btn_mov_x", "btn_mov_z", "btn_mov_xz", "btn_mov_y", "btn_rot_xz" };
            foreach (string b in moves)
                foreach (string name in new[] { b, "s" + b })
                {
                    var button = UiButton(name, view.contentPanel.transform);
                    Scenes.Place(button.transform, new Vector2(0.5f, 1), new Vector2(0, -40 * Array.IndexOf(moves, b)), new Vector2(40, 40));
                    Set(view, name, button);
                }
            Resources.Register("UIView/ControlView_furniturePut", control);

            // the facade's message box, modal or not, and its timed prompt (GalbeZo.Api.MessageBox_Show*, PromptBoxView_Show).
            // The box is on a canvas of its own over the screen (made last, it is drawn over the others): the back panel
            // (the modal one's over the whole screen, taking the presses behind the box; the other's behind the box only)
            // and the content panel at the screen's centre, the box: the title along its top with the close button at its
            // top right, the message in its middle, OK and cancel side by side at its foot
            foreach (string name in new[] { "MessageBoxView", "MessageBoxViewModal" })
            {
                GameObject box = Asset(name);
                box.AddComponent<RectTransform>();
                box.AddComponent<Canvas>();
                var boxView = box.AddComponent<GalbeZo.UIView.MessageBoxView>();
                boxView.backPanel = Part(box, "backPanel").AddComponent<Image>();
                boxView.contentPanel = Part(box, "contentPanel");
                foreach (Transform t in new[] { boxView.contentPanel.transform, boxView.backPanel.transform })
                    Scenes.Place(t, Centre, Vector2.zero, new Vector2(400, 200));
                if (name == "MessageBoxViewModal") Scenes.Fill(boxView.backPanel);
                boxView.txtTitle = Part(boxView.contentPanel, "title").AddComponent<Text>();
                boxView.txtMessage = Part(boxView.contentPanel, "message").AddComponent<Text>();
                boxView.btnOK = ImageButton("ok", boxView.contentPanel);
                boxView.btnCancel = ImageButton("cancel", boxView.contentPanel);
                boxView.btnClose = ImageButton("close", boxView.contentPanel);
                Scenes.Place(boxView.txtTitle.transform, new Vector2(0.5f, 1), Vector2.zero, new Vector2(300, 40));
                Scenes.Place(boxView.btnClose.transform, Vector2.one, Vector2.zero, new Vector2(40, 40));
                Scenes.Place(boxView.txtMessage.transform, Centre, new Vector2(0, 10), new Vector2(360, 80));
                Scenes.Place(boxView.btnOK.transform, new Vector2(0.5f, 0), new Vector2(-80, 20), new Vector2(120, 40));
                Scenes.Place(boxView.btnCancel.transform, new Vector2(0.5f, 0), new Vector2(80, 20), new Vector2(120, 40));
                Resources.Register("UIView/" + name, box);
            }
            GameObject prompt = Asset("PromptBoxView");
            prompt.AddComponent<RectTransform>();
            var promptView = prompt.AddComponent<GalbeZo.UIView.PromptBoxView>();
            promptView.txtMessage = Part(prompt, "message").AddComponent<Text>();
            promptView.backPanel = Part(prompt, "backPanel").AddComponent<Image>();
            promptView.contentPanel = Part(prompt, "contentPanel");
            Resources.Register("UIView/PromptBoxView", prompt);

            // the box drawn around selected furniture (BoundingBox.Show): blank art
            Resources.Register("BoundingBox/BoundingBox", Asset("BoundingBox").AddComponent<BoundingBox>().gameObject);
            RegisterEditor();
            RegisterScreens();
            RegisterAccountScreens();
            RegisterDesignScreens();
            RegisterMallScreens();
        }

        // the plan editor's prefabs, in a file of their own
        static partial void RegisterEditor();
        // the screens' prefabs, in a file of their own
        static partial void RegisterScreens();
        // more of the screens' prefabs, by area: the account area, the design screen, the mall and root screens
        static partial void RegisterAccountScreens();
        static partial void RegisterDesignScreens();
        static partial void RegisterMallScreens();

        static GameObject Part(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A part's hover, as the prefab holds it: an EventTrigger on the part whose pointer enter and exit call
        /// the actions on the script T over the pointer's object (so a copy of the prefab calls its own).</summary>
        internal static void Hover<T>(GameObject part, Action<T> enter, Action<T> exit) where T : Component
        {
            var trigger = part.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            foreach (var (id, act) in new[] { (UnityEngine.EventSystems.EventTriggerType.PointerEnter, enter), (UnityEngine.EventSystems.EventTriggerType.PointerExit, exit) })
            {
                var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = id };
                entry.callback.AddListener(d => act(((UnityEngine.EventSystems.PointerEventData)d).pointerEnter.GetComponentInParent<T>()));
                trigger.triggers.Add(entry);
            }
        }

        static T Model<T>(string folder, string name) where T : LocalModel
        {
            GameObject go = Asset(name);
            T m = go.AddComponent<T>();
            m.realWidth = m.realHeight = m.realThickness = 1;
            var mesh = new GameObject("mesh");
            mesh.transform.SetParent(go.transform, false);
            mesh.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
            mesh.AddComponent<MeshRenderer>();
            Resources.Register(folder + "/" + name, go);
            return m;
        }

        /// <summary>An object kept out of the scene, as a prefab asset is.</summary>
        static GameObject Asset(string name)
        {
            var go = new GameObject(name);
            Engine.Unroot(go);
            return go;
        }
    }
}
