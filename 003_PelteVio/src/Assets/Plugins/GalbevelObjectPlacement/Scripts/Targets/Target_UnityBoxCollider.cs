/*
 * Makes a box-collider object selectable by mouse and tells listeners when its selection changes.
 * Start makes sure the main camera has a PhysicsRaycaster so the EventSystem sends pointer
 * callbacks for this collider. OnPointerDown raises the static OnAnyPointerDownEvent, whose
 * handler selects the pressed target and deselects the others held in the shared allSelected list.
 * Deselection also happens when the left button is released over a collider outside any target
 * while the transform gizmo is idle, when a selected object gets a click that misses it, and when
 * it becomes invisible or is destroyed. Every change goes through IsSelected, which raises the
 * per-instance and static selection events.
 */
using RuntimeGizmos;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Interface;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Rules;
using System;
using System.Collections.Generic;
using UnityEngine;
using Application = UnityEngine.Application;
using Object = UnityEngine.Object;
using Debug = Debuger;
using UnityEngine.EventSystems;

namespace Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets
{
    [RequireComponent(typeof(HighlightableObject))]
    [RequireComponent(typeof(BoxCollider))]
    public class Target_UnityBoxCollider : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, ITarget
    {
        private bool canMove = true;
        private bool canRotate = true;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Only a real change fires OnSelected or OnDeSelected, so assigning the current
                // value again raises no events.
                if (isSelected != value)
                {
                    isSelected = value;
                    if (value) { OnSelected(); }
                    else OnDeSelected();
                }
            }
        }

        public bool CanMove
        {
            set
            {
                canMove = value;
            }
            get
            {
                return canMove;
            }
        }

        public bool CanRotate
        {
            set
            {
                canRotate = value;
            }
            get
            {
                return canRotate;
            }
        }

        private bool isSelected;
        public BoxCollider m_boxCollider;
        public HighlightingEffect highlightingEffect;
        public PhysicsRaycaster physicsRaycaster;


        #region 事件相关
        /// <summary>
        /// Carries the target whose selection changed; the static OnAny events pass it, while the
        /// per-instance events pass EventArgs.Empty and leave the target as sender.
        /// </summary>
        public class SelecteEventArgs : EventArgs
        {
            public Target_UnityBoxCollider selected;
            public SelecteEventArgs(Target_UnityBoxCollider selected)
            {
                this.selected = selected;
            }
        }
        public event EventHandler OnSelectedEvent;
        public event EventHandler OnDeSelectedEvent;

        public static event EventHandler<SelecteEventArgs> OnAnySelectedEvent;
        public static event EventHandler<SelecteEventArgs> OnAnyDeSelectedEvent;

        //生命周期
        public event EventHandler OnStartEvent;
        public event EventHandler OnUpdateEvent;
        public event EventHandler OnLaterUpdateEvent;
        public event EventHandler OnDestroyEvent;

        //指针
        public event EventHandler OnPointerEnterEvent;
        public event EventHandler OnPointerExitEvent;
        public static event EventHandler OnAnyPointerEnterEvent;
        public static event EventHandler OnAnyPointerExitEvent;
        public event EventHandler OnPointerDownEvent;
        public event EventHandler OnPointerUpEvent;
        public static event EventHandler OnAnyPointerDownEvent;
        public static event EventHandler OnAnyPointerUpEvent;
        public event EventHandler OnLeftPointerDownEvent;
        public event EventHandler OnLeftPointerUpEvent;
        public event EventHandler OnRightPointerDownEvent;
        public event EventHandler OnRightPointerUpEvent;
        #endregion

        /// <summary>
        /// Unity calls this once when the game starts, so the static pointer handlers and the
        /// per-frame check are attached a single time and shared by all targets.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void _init()
        {
            OnAnyPointerUpEvent += Target_UnityBoxCollider_OnAnyPointerUpEvent;
            OnAnyPointerDownEvent += Target_UnityBoxCollider_OnAnyPointerDownEvent;

            NorreVia.MainThread.OnUpdateEvent += MainThread_OnUpdateEvent;
        }

        /// <summary>
        /// Each frame, looks for a left-button release while the transform gizmo exists and is not
        /// transforming. If the ray hits a collider with no target on itself or a parent, every
        /// selected target is deselected; a ray that hits nothing leaves the selection as it is.
        /// </summary>
        private static void MainThread_OnUpdateEvent(object sender, EventArgs e)
        {
            if (TransformGizmo.instense == null) return;
            if (!TransformGizmo.instense.IsTransforming)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    Camera mainCamera = Camera.main;
                    if (!mainCamera)
                    {
                        Debug.LogError("mainCamera is null!");
                        return;
                    }
                    Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit info;
                    Transform tf = null;
                    if (Physics.Raycast(ray, out info))
                    {
                        tf = info.transform;
                        var target = tf.GetComponentInParent<Target_UnityBoxCollider>();
                        // GetComponentInParent also looks at the parents, so a child collider under
                        // a selectable item counts as part of that target here.
                        if (target == null)
                        {
                            foreach (var s in allSelected)
                            {
                                s.IsSelected = false;
                            }
                            allSelected.Clear();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Shared by all instances; the pointer-down handler keeps it down to the one most recently
        /// pressed target.
        /// </summary>
        static List<Target_UnityBoxCollider> allSelected = new List<Target_UnityBoxCollider>();
        private static void Target_UnityBoxCollider_OnAnyPointerUpEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// sender is the target whose OnPointerDown fired. Selection needs the pointer over it
        /// (pointerEnter) and the left button pressed this frame, so right or middle presses raise
        /// events without changing selection.
        /// </summary>
        private static void Target_UnityBoxCollider_OnAnyPointerDownEvent(object sender, EventArgs e)
        {
            Target_UnityBoxCollider tar = sender as Target_UnityBoxCollider;
            if (tar.pointerEnter && Input.GetMouseButtonDown(0))
            {
                // Others are deselected before the new target is selected, so listeners see their
                // deselect events first; the pressed target is skipped, so if it was already
                // selected it gets no deselect-then-select pair.
                foreach (var s in allSelected)
                {
                    if (s != tar)
                    {
                        s.IsSelected = false;
                    }
                }
                allSelected.Clear();

                tar.IsSelected = true;
                allSelected.Add(tar);
            }
        }



        public static void ClearAllSelected()
        {
            // Loops over a copy, so the loop does not fail if a deselect handler adds to or
            // removes from allSelected.
            Target_UnityBoxCollider[] tars = allSelected.ToArray();
            foreach (var s in tars)
            {
                s.IsSelected = false;
            }
        }

        /// <summary>
        /// Unity calls this when no camera renders the object any more, so a selected object moved
        /// off screen is deselected.
        /// </summary>
        public void OnBecameInvisible()
        {
            UnityEngine.Debug.Log("GameObject : " + gameObject.name + " become Invisible!");
            if (IsSelected)
            {
                IsSelected = false;
            }
        }
        /// <summary>
        /// Pointer callbacks on a 3D collider need a PhysicsRaycaster on the camera, so one is
        /// added to the main camera if missing; all targets then share it.
        /// </summary>
        private void Start()
        {
            Camera mainCamera = Camera.main;
            physicsRaycaster = mainCamera.GetComponent<PhysicsRaycaster>();
            if (physicsRaycaster == null)
            {
                physicsRaycaster = mainCamera.gameObject.AddComponent<PhysicsRaycaster>();
            }
            m_boxCollider = GetComponent<BoxCollider>();

            // Objects tagged PreSetFurniture get no rules, so GetRule for these rule types throws
            // on them.
            if (!gameObject.tag.Equals(ObjectTag.PreSetFurniture))
            {
                AddRule(new Role_Selected_linealignment(this));
                AddRule(new Rule_Intelligent(this));
            }

        }

        /// <summary>
        /// While selected, a left press not over UI whose ray hits neither this transform nor any
        /// transform ForEachParent hands to the callback as this one deselects it. RaycastAll is
        /// used so a collider in front of this object does not count as a miss.
        /// </summary>
        private void Update()
        {
            if (IsSelected && Input.GetMouseButtonDown(0))
            {
                // Presses over UGUI return early, so clicking a panel keeps the object selected.
                if (UnityEngine.EventSystemEX.IsPointerOverUGUI(UnityEngine.EventSystems.EventSystem.current)) return;
                Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] infos = Physics.RaycastAll(r);
                bool needOP = false;
                foreach (var s in infos)
                {
                    if (s.transform == this.transform)
                    {
                        needOP = true;
                    }
                    s.transform.ForEachParent((Transform tf) =>
                    {
                        if (tf.transform == this.transform)
                        {
                            needOP = true;
                        }
                    });
                }
                if (!needOP)
                {
                    IsSelected = false;
                }
            }
            if (OnUpdateEvent != null) OnUpdateEvent(this, EventArgs.Empty);
        }

        private void OnDestroy()
        {
            // Deselecting first lets deselect listeners run before OnDestroyEvent.
            if (IsSelected) IsSelected = false;
            if (OnDestroyEvent != null) OnDestroyEvent(this, EventArgs.Empty);
        }

        public void OnSelected()
        {
            Debug.Log("选中的物体是" + name);
            if (OnSelectedEvent != null) OnSelectedEvent(this, EventArgs.Empty);
            if (OnAnySelectedEvent != null) OnAnySelectedEvent(this, new SelecteEventArgs(this));
        }

        public void OnDeSelected()
        {
            if (OnDeSelectedEvent != null) OnDeSelectedEvent(this, EventArgs.Empty);
            if (OnAnyDeSelectedEvent != null) OnAnyDeSelectedEvent(this, new SelecteEventArgs(this));
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnPointerEnterEvent != null) OnPointerEnterEvent(this, EventArgs.Empty);
            if (OnAnyPointerEnterEvent != null) OnAnyPointerEnterEvent(this, EventArgs.Empty);
            pointerEnter = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnPointerExitEvent != null) OnPointerExitEvent(this, EventArgs.Empty);
            if (OnAnyPointerExitEvent != null) OnAnyPointerExitEvent(this, EventArgs.Empty);
            pointerEnter = false;
        }

        /// <summary>
        /// Order is instance event, static OnAnyPointerDownEvent (which does the selecting), then
        /// the button event, so for a left press over the object left-button listeners already see
        /// IsSelected true.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (OnPointerDownEvent != null) OnPointerDownEvent(this, EventArgs.Empty);
            if (OnAnyPointerDownEvent != null) OnAnyPointerDownEvent(this, EventArgs.Empty);

            if (eventData.button == PointerEventData.InputButton.Left)
                if (OnLeftPointerDownEvent != null) OnLeftPointerDownEvent(this, EventArgs.Empty);
            if (eventData.button == PointerEventData.InputButton.Right)
                if (OnRightPointerDownEvent != null) OnRightPointerDownEvent(this, EventArgs.Empty);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (OnPointerUpEvent != null) OnPointerUpEvent(this, EventArgs.Empty);
            if (OnAnyPointerUpEvent != null) OnAnyPointerUpEvent(this, EventArgs.Empty);
            if (eventData.button == PointerEventData.InputButton.Left)
                if (OnLeftPointerUpEvent != null) OnLeftPointerUpEvent(this, EventArgs.Empty);
            if (eventData.button == PointerEventData.InputButton.Right)
                if (OnRightPointerUpEvent != null) OnRightPointerUpEvent(this, EventArgs.Empty);
        }


        #region 规则模块
        /// <summary>
        /// Keyed by each rule's runtime type, so an object holds at most one rule per concrete
        /// class.
        /// </summary>
        public Dictionary<Type, IRule> Rules
        {
            get
            {
                return rules;
            }
        }
        private Dictionary<Type, IRule> rules = new Dictionary<Type, IRule>();
        /// <summary>
        /// Set by OnPointerEnter and OnPointerExit, read by the static pointer-down handler.
        /// </summary>
        bool pointerEnter;
        #endregion
        /// <summary>
        /// Does nothing if no rule of that type is stored.
        /// </summary>
        public void RemoveRule<T>()
        {
            Rules.Remove(typeof(T));
        }

        public void AddRule(IRule rule)
        {
            // Dictionary.Add throws if a rule of the same type is already present.
            Rules.Add(rule.GetType(), rule);
        }

        public T GetRule<T>()
        {
            // Looks up typeof(T) exactly, so T must be the rule's concrete class; asking by
            // interface or base class, or for an absent rule, throws KeyNotFoundException.
            return (T)(object)Rules[typeof(T)];
        }
    }
}
