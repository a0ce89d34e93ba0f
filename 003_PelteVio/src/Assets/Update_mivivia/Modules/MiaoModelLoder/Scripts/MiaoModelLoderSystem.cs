/*
 * Lets the user drag a product out of the left product list to place it in the scene. A hidden,
 * persistent host object is created after the first scene load and subscribes to pointer events
 * raised by any BriefProductInfoView2. Pointer down starts a coroutine that waits until the cursor
 * leaves MiaoUI2_MainPart_LeftPanel, then parses the product's size text and creates a
 * MiaoModelLoderAgent that starts its first drag. When HouseDesignManager reports a loaded scene,
 * every scene object and preset product gets a Target_UnityBoxCollider. All state is static and
 * shared by the handlers.
 */
using ElraNix;
using ElraNix.DataNotConfuser;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using MelviBex;
using MaterialUI;
using PelteVio;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;

namespace Assets.Update_mivivia.Modules.MiaoModelLoder.Scripts
{
    public class MiaoModelLoderSystem : MonoBehaviour
    {
        static MiaoModelLoderSystem instence = null;
        /// <summary>
        /// Runs once after the first scene is loaded; the null check keeps a second call from
        /// creating another host or subscribing the handlers twice.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void Init()
        {
            if (instence == null)
            {
                instence = new GameObject("MiaoModelLoderSystem").AddComponent<MiaoModelLoderSystem>(); ;
                // DontDestroyOnLoad keeps the coroutine host alive across scene changes, and
                // HideAndDontSave keeps it out of the hierarchy and out of saved scenes.
                DontDestroyOnLoad(instence.gameObject);
                instence.gameObject.hideFlags = HideFlags.HideAndDontSave;
                BriefProductInfoView2.OnAnyPointerDownEvent += BriefProductInfoView2_OnAnyPointerDownEvent;
                BriefProductInfoView2.OnAnyPointerUpEvent += BriefProductInfoView2_OnAnyPointerUpEvent;
                BriefProductInfoView2.OnAnyPointerEnterEvent += BriefProductInfoView2_OnAnyPointerEnterEvent;
                BriefProductInfoView2.OnAnyPointerExitEvent += BriefProductInfoView2_OnAnyPointerExitEvent;
                // The load-scene handler is attached only if HouseDesignManager already exists at
                // this moment; it is not retried later.
                if (HouseDesignManager.instance != null)
                {
                    HouseDesignManager.instance.OnLoadSceneEvent += Instance_OnLoadSceneEvent;
                }
            }
        }

        private static void Instance_OnLoadSceneEvent(object sender, System.EventArgs e)
        {
            // Adds the target component to every object in every list of data_obj_list_dict and
            // skips objects that already have one, so repeated loads do not stack components.
            foreach (var item in HouseDesignManager.instance.data_obj_list_dict)
            {
                foreach (var item1 in item.Value)
                {
                    if (item1.GetComponent<Target_UnityBoxCollider>() == null)
                    {
                        item1.AddComponent<Target_UnityBoxCollider>();
                    }

                }
            }
            // Only the preset-product pass is guarded; an exception here is logged and does not
            // undo the components added above.
            try
            {
                if (ElraNix.Pack.PreSceneManager.instance!=null&&ElraNix.Pack.PreSceneManager.instance.productList!=null)
                {
                    int cout = ElraNix.Pack.PreSceneManager.instance.productList.Count;

                    for (int i = 0; i < cout; i++)
                    {
                        // Besides getting the target component, each preset product is retagged as
                        // PreSetFurniture.
                        ElraNix.Pack.PreSceneManager.instance.productList[i].GetAddComponent<Target_UnityBoxCollider>();
                        ElraNix.Pack.PreSceneManager.instance.productList[i].tag = ObjectTag.PreSetFurniture;
                    }
                }
            }
            catch (Exception ex )
            {

                Debug.LogError(ex.ToString());
            }
        }

        private static void BriefProductInfoView2_OnAnyPointerExitEvent(object sender, System.EventArgs e)
        {
            isOnUI--;
        }

        private static void BriefProductInfoView2_OnAnyPointerEnterEvent(object sender, System.EventArgs e)
        {
            isOnUI++;
        }

        private static BriefProductInfoView2 selectedView = null;
        private static GameObject dropOBJ = null;
        /// <summary>
        /// Incremented on pointer enter and decremented on pointer exit of any product view, so it
        /// counts how many views the cursor is currently inside.
        /// </summary>
        private static int isOnUI = 0;
        private static Coroutine drogCoroutine;
        private static MiaoModelLoderAgent lastAgent = null;
        
        static Coroutine coroutineDragProduct = null;

        static IEnumerator DragProduct(BriefProductInfoView2 selectedView)
        {
            Debuger.Log("按下了鼠标  等待拖动出UI");

            // Polls every 0.03 s: leaving the left panel ends the wait and goes on to create the
            // model, while releasing the left mouse button first cancels without creating
            // anything.
            while (true)
            {   
                yield return new WaitForSeconds(0.03f);
                if (!MiaoUI2_MainPart_LeftPanel.instance.pointerEnter)
                {
                    break;
                }
                if (Input.GetMouseButton(0) == false)
                {
                    Debuger.Log("鼠标左键抬起，终止创建物体");
                    yield break;
                }
            }

            Debuger.Log("鼠标离开了UI   开始创建控件");

            ProductBaseData _data = selectedView.m_ProductBaseData;
            string sizeStr = _data.specifications;
            Debuger.Log("sizeStr =" + sizeStr);
            try
            {
                // Takes the text from the full-width colon on, strips cm and both colon forms,
                // then splits on '*'; a value ending in ：1200*600*750cm gives the parts 1200, 600
                // and 750. With no full-width colon, IndexOf returns -1 and Substring throws,
                // which lands in the catch below.
                string sizeS = sizeStr.Substring(sizeStr.IndexOf('：')).Replace("cm", string.Empty).Replace("：", string.Empty).Replace(":", string.Empty);
                Debuger.Log("sizeS =" + sizeS);
                string[] sizes = sizeS.Split(new char[1] { '*' });
                Debuger.Log("______sizes =" + sizes.Length);

                float szx = 0.5f;
                float szy = 0.5f;
                float szz = 0.5f;
                // Fewer than three parts keeps the 0.5 default on every axis. Values are divided
                // by 1000 and the second part goes to z, the third to y, so 1200*600*750 gives a
                // size of (1.2, 0.75, 0.6).
                if (sizes.Length >= 3)
                {
                    szx = float.Parse(sizes[0].Replace("*", string.Empty)) / 1000;
                    szz = float.Parse(sizes[1].Replace("*", string.Empty)) / 1000;
                    szy = float.Parse(sizes[2].Replace("*", string.Empty)) / 1000;
                }
                MiaoModelLoderAgent agent = MiaoModelLoderAgent.CreateOne(new Vector3(szx, szy, szz), _data);
                agent.StartFirstDrag();

                lastAgent = agent;
                coroutineDragProduct = null;
            }
            catch (System.Exception e)
            {
                // Any parse failure still creates the agent, as a 0.5 cube, so a drag out of the
                // panel always yields a model; the error is only logged.
                float szx = 0.5f;
                float szz = 0.5f;
                float szy = 0.5f;
                MiaoModelLoderAgent agent = MiaoModelLoderAgent.CreateOne(new Vector3(szx, szy, szz), _data);
                agent.StartFirstDrag();

                lastAgent = agent;
                coroutineDragProduct = null;

                Debuger.LogError(e.ToString());
            }
        }

        private static void BriefProductInfoView2_OnAnyPointerDownEvent(object sender, System.EventArgs e)
        {
            // The pressed view is read at the moment of the press and passed to the coroutine as a
            // parameter, so a later press does not change which product this drag creates.
            selectedView = BriefProductInfoView2.mousePressedView;
            print("按下了鼠标");
            // The handle is overwritten on each press and cleared once the coroutine has created
            // an agent.
            coroutineDragProduct = instence.StartCoroutine(DragProduct(selectedView));
            lastAgent = null;
        }

        private static void BriefProductInfoView2_OnAnyPointerUpEvent(object sender, System.EventArgs e)
        {
        }
    }
}
