/*
 * Base behaviour for the UI components: Awake calls InitUI, while OnValidate and RefushUI call
 * UpdateUI, and subclasses override those two to build and redraw. Static helpers find prefabs of
 * a type in Resources by theme or name and instantiate them. Copies made from a template with
 * CreateNew can be parked with Recovery under a pool object owned by that template, and the next
 * CreateNew reuses them.
 */
using TorlaDex.Components;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaDex
{
    [AddComponentMenu("GalbevelUI/GalbevelUIBehaviour")]
    //一些UI的通用属性和功能都被共性封装在这里
    public class GalbevelUIBehaviour : MonoBehaviour
    {
        public String miaoui_them;
        public String miaoui_version;
        /// <summary>
        /// This is set on copies made by CreateNew, and Recovery uses it to find the pool to return
        /// to.
        /// </summary>
        private GalbevelUIBehaviour templateSrc;
        /// <summary>
        /// This is the pool GameObject for this template, created on the first Recovery of one of
        /// its copies; its inactive children are the reusable copies.
        /// </summary>
        private GameObject recoveryRoot;
        #region unity_api
        //当OnValidate执行时
        //渲染
        //https://docs.unity3d.com/cn/current/ScriptReference/MonoBehaviour.OnValidate.html
        public virtual void OnValidate()
        {

            UpdateUI();
        }
        //当Awake执行时
        //初始化
        public virtual void Awake()
        {
            InitUI();
        }
        //启动时
        public virtual void Start()
        {
        }
        //更新时
        public virtual void Update()
        {
        }
        #endregion

        //初始化UI
        //https://docs.unity3d.com/cn/current/ScriptReference/MonoBehaviour.Awake.html
        public virtual void InitUI()
        {
            // The local scale is reset, since SetParent keeps the world scale and may have changed
            // the local one.
            this.transform.localScale = Vector3.one;
        }
        //更新UI
        //https://docs.unity3d.com/cn/current/ScriptReference/MonoBehaviour.OnValidate.html
        public virtual void UpdateUI()
        {

        }
        //刷新UI
        public virtual void RefushUI()
        {
            UpdateUI();
        }



        /// <summary>
        /// Each call loads every T asset in Resources folders. Without a theme it returns the first
        /// one; with a theme it returns the first whose miaoui_them matches. Otherwise it logs a
        /// warning and returns null.
        /// </summary>
        public static T FindPrefabByThem<T>(String them = null) where T : GalbevelUIBehaviour
        {
            T[] temps = Resources.LoadAll<T>(String.Empty);
            if (temps == null || temps.Length <= 0)
            {
                Debug.LogWarning("没有找到对应实例");
                return null;
            }
            foreach (T item in temps)
            {
                if (them == null)
                {
                    return item;
                }
                if (item.miaoui_them == them)
                {
                    return item;
                }
            }
            Debug.LogWarning("没有找到对应实例");
            return null;
        }
        /// <summary>
        /// This is the same search keyed on the object name, where a null name takes the first
        /// asset; nothing is logged when no asset matches.
        /// </summary>
        public static T FindPrefabByName<T>(String name) where T : GalbevelUIBehaviour
        {
            T[] temps = Resources.LoadAll<T>(String.Empty);
            if (temps == null || temps.Length <= 0)
            {
                return null;
            }
            foreach (T item in temps)
            {
                if (name == null)
                {
                    return item;
                }
                if (item.name == name)
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns a copy of the matching prefab, or null when none is found; with a null parent
        /// the copy stays at the scene root.
        /// </summary>
        public static T CreateByThem<T>(Transform parent, String them = null) where T : GalbevelUIBehaviour
        {
            //如果没有自己创建，我们转而从模板中寻找
            T temp = FindPrefabByThem<T>(them);
            if (temp != null)
            {
                T temp2 = Instantiate(temp);

                if (parent != null)
                {
                    temp2.transform.SetParent(parent);
                }
                return temp2;
            }
            return null;
        }

        //用给定的物体构造UI显示
        public T CreateNew<T>(Transform parent) where T : GalbevelUIBehaviour
        {
            //如果存在回收站
            if (this.recoveryRoot != null && this.recoveryRoot.transform.childCount > 0)
            {
                // The first pooled child is reused and keeps its earlier state apart from what
                // InitUI resets.
                T result = this.recoveryRoot.transform.GetChild(0).GetComponent<T>();
                result.transform.SetParent(parent);
                result.templateSrc = this;
                result.gameObject.SetActive(true);
                result.InitUI();
                return result;
            }
            else
            {
                // With an empty pool, this template is cloned. In both branches the copy is
                // parented, linked back to this template, activated and then initialised.
                T result = Instantiate(this) as T;
                result.transform.SetParent(parent);
                result.templateSrc = this;
                result.gameObject.SetActive(true);
                result.InitUI();
                return result;
            }
        }
        //回收这个UI的显示
        //最开始是删除，后来才搞的回收站这玩意
        public virtual void Recovery()
        {
            // A view not made by CreateNew has no pool to return to, so it is destroyed.
            if (this.templateSrc == null)
            {
                Delete();
                return;
            }
            // The pool object is created lazily and tagged with a TemplateRecoveryRoot that points
            // at the template's GameObject.
            if (this.templateSrc != null && this.templateSrc.recoveryRoot == null)
            {
                this.templateSrc.recoveryRoot = new GameObject("recoveryRoot:" + this.templateSrc.transform);
                this.templateSrc.recoveryRoot.AddComponent<TemplateRecoveryRoot>().TemplateSrc = this.templateSrc.gameObject;
            }
            GameObject recycleRoot = this.templateSrc.recoveryRoot;
            this.transform.SetParent(recycleRoot.transform);
            this.gameObject.SetActive(false);
        }
        //Unity_API
        public virtual void OnDestroy()
        {
            if (this.recoveryRoot != null)
            {
                Destroy(this.templateSrc);
            }
        }
        //删除这个UI的显示
        public virtual void Delete()
        {
            // In play mode, Destroy removes the object at the end of the frame; in the editor
            // outside play mode, DestroyImmediate removes it at once.
            if (Application.isPlaying)
            {
                Destroy(this.gameObject);
            }
            else
            {
                DestroyImmediate(this.gameObject);
            }
        }

    }

    /// <summary>
    /// Marks a pool GameObject with the template it belongs to.
    /// </summary>
    public class TemplateRecoveryRoot : MonoBehaviour
    {
        public GameObject TemplateSrc;
    }

}
