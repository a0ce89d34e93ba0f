/*
 * Base for UI panels: a string-keyed bag of local values, Init run from Awake, and factories that
 * find a panel prefab in Resources by type name and theme and instantiate it. The component
 * subclass adds CanvasGroup-based Show and Hide, activation and deletion, all queued onto the main
 * thread through NorreVia.MainThread.Invok, and forwards EventSystem pointer callbacks to C#
 * events. IsPointerDowning keeps its state in the value bag rather than in a field.
 */
using Assets.Plugins.GalbevelUI.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Plugins.GalbevelUI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class GalbevelUI : MonoBehaviour, IGalbevelUI
    {
        /// <summary>
        /// Missing keys read as null, so a stored null cannot be told apart from an absent key.
        /// </summary>
        private Dictionary<string, object> localResources = new Dictionary<string, object>();
        /// <summary>
        /// Theme this prefab belongs to; Create compares it with the requested theme.
        /// </summary>
        public string ThemName;
        /// <summary>
        /// 默认ThemName
        /// </summary>
        public static string DefaultThemName = null;

        public object this[string key]
        {
            get
            {
                if (!localResources.ContainsKey(key))
                {
                    return null;
                }
                else
                    return localResources[key];
            }
            set
            {
                // Adds the key on first write and overwrites it later, so assigning never throws
                // for a duplicate key.
                if (!localResources.ContainsKey(key))
                {
                    localResources.Add(key, value);
                }
                else
                {
                    localResources[key] = value;
                }
            }
        }

        public abstract void Init();

        /// <summary>
        /// Awake calls Init, so subclasses have their component references set before Start runs.
        /// </summary>
        public virtual void Awake()
        {
            Init();
        }

        public virtual void Start()
        {

        }

        public virtual void Update()
        {

        }

        public virtual void UpdateUI()
        {

        }

        /// <summary>
        /// 获得Prefab
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="prefabPath"></param>
        /// <returns></returns>
        public static T[] FindPrefab<T>(string prefabPath = "") where T : GalbevelUI
        {
            // Loads every T under the Resources path; an empty path covers the whole Resources
            // folder.
            T[] allCons = Resources.LoadAll<T>(prefabPath);
            List<T> allPre = new List<T>();
            List<T> allObj = new List<T>();
            foreach (var a in allCons)
            {
                // Keeps only objects named exactly like the type, e.g. a prefab named LoginPanel
                // for T = LoginPanel, whose hideFlags equal HideInHierarchy exactly; only that
                // list is returned.
                if (a.name == typeof(T).Name)
                {
                    if (a.hideFlags == HideFlags.HideInHierarchy)
                    {
                        allPre.Add(a);
                    }
                    else
                    {
                        allObj.Add(a);
                    }
                }
            }
            return allPre.ToArray();
        }

        /// <summary>
        /// 创建UI脚本
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="themName"></param>
        /// <param name="prefabPath"></param>
        /// <returns></returns>
        public static T Create<T>(string themName = null, string prefabPath = "") where T : GalbevelUI
        {
            T[] allCons = FindPrefab<T>();
            T Prefab = null;
            // With no theme requested, a prefab whose ThemName equals DefaultThemName is taken
            // first; as DefaultThemName starts as null, this pass then matches prefabs with a null
            // theme, and the second pass also accepts an empty one. Within each pass the last
            // match in load order wins.
            if (themName == null)
            {
                foreach (var a in allCons)
                {
                    if (a.ThemName == DefaultThemName)
                    {
                        Prefab = a;
                    }
                }
                if (Prefab == null)
                {
                    foreach (var a in allCons)
                    {
                        if (a.ThemName == null || a.ThemName == string.Empty)
                        {
                            Prefab = a;
                        }
                    }
                }
                // Finding no prefab throws instead of returning null.
                if (Prefab == null)
                {
                    throw new Exception("没有找到对应UI实例  请创建" + typeof(T).Name + "为名称的UI对象");
                }
            }
            else
            {
                // A requested theme must match exactly; again the last match in load order wins.
                foreach (var a in allCons)
                {
                    if (a.ThemName == themName)
                    {
                        Prefab = a;
                    }
                }
                if (Prefab == null)
                {
                    throw new Exception("没有找到对应UI实例  请创建" + typeof(T).Name + "为名称  " + themName + " 为主题    的UI对象");
                }
            }
            if (Prefab != null)
            {
                // Returns a new instance; the prefab itself is not changed.
                T obj = Object.Instantiate<T>(Prefab);
                return obj;
            }
            return null;
        }
    }

    /// <summary>
    /// 组件类型的UI
    /// </summary> 
    [RequireComponent(typeof(CanvasRenderer))]
    [RequireComponent(typeof(CanvasGroup))]
    public class GalbevelUIComponent : GalbevelUI, IGalbevelUIComponent, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
    {
        /// <summary>
        /// The attribute applies to the event's backing delegate field, keeping the subscriber list
        /// out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnPointerClickEvent;
        [field: NonSerialized]
        public event EventHandler OnPointerEnterEvent;
        [field: NonSerialized]
        public event EventHandler OnPointerExitEvent;
        [field: NonSerialized]
        public event EventHandler OnPointerDownEvent;
        [field: NonSerialized]
        public event EventHandler OnPointerUpEvent;
        [NonSerialized]
        private GalbevelUIComponent father;
        private CanvasRenderer canvasRenderer;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Tracks the last Show or Hide that found a CanvasGroup; SetActive and Delete do not
        /// change it.
        /// </summary>
        private bool visitable;
        public bool Visitable
        {
            get { return visitable; }
            set { visitable = value; }
        }

        /// <summary>
        /// Gets the components RequireComponent asks for and adds any that are missing, so
        /// canvasGroup is normally set when Show and Hide run.
        /// </summary>
        public override void Init()
        {
            canvasRenderer = GetComponent<CanvasRenderer>();
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            if (canvasRenderer == null)
            {
                canvasRenderer = gameObject.AddComponent<CanvasRenderer>();
            }
        }

        /// <summary>
        /// 立即并瞬间隐藏
        /// </summary>
        public virtual void Hide(float speed = 0, Action callback = null)
        {

            // The change is queued onto the main thread, so the panel may still be visible right
            // after this returns. Speed is not used; the callback runs after the change.
            NorreVia.MainThread.Invok(() =>
            {
                if (canvasGroup)
                {
                    // Alpha 0 alone would still catch clicks; turning off blocksRaycasts lets them
                    // pass to what lies behind. The GameObject stays active.
                    canvasGroup.alpha = 0;
                    canvasGroup.blocksRaycasts = false;
                    visitable = false;
                }
                if (callback != null) callback();
            });

        }

        /// <summary>
        /// 立即并瞬间显示
        /// </summary>
        public virtual void Show(float speed = 0, Action callback = null)
        {
            // Activation and the alpha change are both queued onto the main thread.
            NorreVia.MainThread.Invok(() =>
            {
                // Activation comes first, so a panel turned off with SetActive(false) also
                // reappears.
                gameObject.SetActive(true);
                if (canvasGroup)
                {
                    canvasGroup.alpha = 1;
                    canvasGroup.blocksRaycasts = true;
                    visitable = true;
                }
                if (callback != null) callback();
            });
        }

        /// <summary>
        /// 绝对显示隐藏
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetActive(bool value)
        {
            // Unlike Hide, this deactivates the GameObject, so its Update and children stop until
            // it is activated again.
            NorreVia.MainThread.Invok(() =>
            {
                gameObject.SetActive(value);
            });
        }

        /// <summary>
        /// 绝对删除
        /// </summary>
        public virtual void Delete()
        {
            // Destruction is queued as well, so the object still exists right after Delete
            // returns.
            NorreVia.MainThread.Invok(() =>
            {
                GameObject.DestroyObject(gameObject);
            });
        }

        /// <summary>
        /// 动画播放
        /// </summary>
        /// <param name="name"></param>
        public virtual void Animate(string name)
        {

        }

        public virtual void Animate_FadeIn(float speed = 0.3f, Action callback = null)
        {

        }

        public virtual void Animate_FadeOut(float speed = 0.3f, Action callback = null)
        {

        }

        public virtual void Animate_FadeToggle(float speed = 0.3f, Action callback = null)
        {

        }

        public virtual void Animate_FadeTo(float opacity, float speed = 0.3f, Action callback = null)
        {

        }

        public virtual void Animate_Slide(float x, float y, float speed = 0.3f, Action callback = null)
        {

        }

        public virtual void Animate_SlideTo(float x, float y, float speed = 0.3f, Action callback = null)
        {

        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerClickEvent != null) OnPointerClickEvent(this, EventArgs.Empty);
        }

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerEnterEvent != null) OnPointerEnterEvent(this, EventArgs.Empty);
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (OnPointerExitEvent != null) OnPointerExitEvent(this, EventArgs.Empty);
        }

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Set before listeners run, so OnPointerDownEvent handlers already read true.
            IsPointerDowning = true;
            if (OnPointerDownEvent != null) OnPointerDownEvent(this, EventArgs.Empty);
        }

        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Cleared before listeners run, so OnPointerUpEvent handlers read false.
            IsPointerDowning = false;
            if (OnPointerUpEvent != null) OnPointerUpEvent(this, EventArgs.Empty);
        }

        public bool IsPointerDowning
        {
            get
            {
                // Stored under the key IsPointerDowning in the value bag; the first read stores
                // false, so it reads false until a press.
                if (this["IsPointerDowning"] == null) this["IsPointerDowning"] = false;
                return (bool)this["IsPointerDowning"];
            }
            set
            {
                this["IsPointerDowning"] = value;
            }
        }
    }

}
