/*
 * Turns an EvteRex.SampleHouseDocument into a Unity object tree and keeps that tree in step with
 * later edits to the document. CreateNew destroys earlier instances, makes a new GameObject and
 * starts a coroutine. The coroutine creates one parent object per element category and one
 * ElementBehaviour per element, then adds a reflection probe and a directional sun. Next it
 * subscribes to document changes and waits until ElementBehaviourHelper has no pending tasks
 * before calling onSuccess. After that, added, removed and changed elements create, destroy or
 * refresh their GameObjects. A static list tracks live instances, and static events report each
 * Awake and OnDestroy.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using EvteRex.Elements.Hard;
using TorsaNor;
using ElraNix.Pack;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace TorsaNor
{

    public class SampleHouseDocumentBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Static timestamps shared by all instances, so each new load overwrites them. The load
        /// pair brackets element creation, and the rendering pair brackets the wait for queued
        /// element work.
        /// </summary>
        public static DateTime time_load_start;
        public static DateTime time_load_end;
        public static DateTime time_rendering_start;
        public static DateTime time_rendering_end;

        EvteRex.SampleHouseDocument sampleHouseDocument;
        /// <summary>
        /// Set by InitSampleHouseDocument before the load coroutine starts, so it is available
        /// while loading is still in progress.
        /// </summary>
        public EvteRex.SampleHouseDocument SampleHouseDocument
        {
            get {
                return sampleHouseDocument;
            }
        }


        #region 为了加快 渲染速度，提前创建层级


        /// <summary>
        /// Category parents made by _InitSampleHouseDocument. OnLoadElement and OnAddElement move
        /// element objects under them, so they must exist before any element arrives.
        /// </summary>
        private GameObject lightSourceRoot;
        private GameObject skirtingLineRoot;
        private GameObject wallRoot;
        private GameObject floorRoot;
        private GameObject ceilingRoot;
        private GameObject doorRoot;
        private GameObject windowRoot;
        private GameObject wallpaperRoot;
        private GameObject pillarRoot;




        #endregion


        /// <summary>
        /// Instances not yet destroyed: entries are added in CreateNew and removed only in
        /// OnDestroy.
        /// </summary>
        private static List<SampleHouseDocumentBehaviour> listSampleHouseDocumentBehaviour = new List<SampleHouseDocumentBehaviour>();
        private static SampleHouseDocumentBehaviour last = null;

        /// <summary>
        /// Raised from each instance's Awake and OnDestroy, with that instance as the sender.
        /// </summary>
        public static event EventHandler OnAnyAwake;
        public static event EventHandler OnAnyDestroy;

        /// <summary>
        /// ToArray returns a new array, so callers can iterate it while instances are being
        /// destroyed.
        /// </summary>
        public static SampleHouseDocumentBehaviour[] GetAllSampleHouseDocumentBehaviour()
        {
            return listSampleHouseDocumentBehaviour.ToArray();
        }

        /// <summary>
        /// Destroys the GameObjects of earlier instances, then creates a fresh GameObject and starts
        /// the load. The load runs as a coroutine, so this method returns before any element
        /// exists. Completion is reported only through onSuccess.
        /// </summary>
        public static SampleHouseDocumentBehaviour CreateNew(EvteRex.SampleHouseDocument sampleHouseDocument, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
        {
            TorsaNor.LocalResources.default_model_loader._try_load();

            #region 删除之前加载的数据

            // Object.Destroy is deferred to the end of the frame, so this loop does not change the
            // list. The logged Count still includes the old instances; each one leaves the list in
            // its own OnDestroy.
            foreach (SampleHouseDocumentBehaviour item in listSampleHouseDocumentBehaviour)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }

            Debug.Log("删除之前的数据之后，现在 listSampleHouseDocumentBehaviour.Count = "
                + listSampleHouseDocumentBehaviour.Count);

            #endregion

            GameObject go = new GameObject("SampleHouseDocument");
            // AddComponent runs Awake at once, so OnAnyAwake fires before any document is
            // assigned.
            SampleHouseDocumentBehaviour ctrl = go.AddComponent<SampleHouseDocumentBehaviour>();

            // The coroutine runs up to its first wait here; the list and last are updated before
            // element creation begins.
            ctrl.InitSampleHouseDocument(sampleHouseDocument, onProgress, onSuccess, onError);

            listSampleHouseDocumentBehaviour.Add(ctrl);
            last = ctrl;

            return ctrl;
        }

        /// <summary>
        /// Returns the instance most recently made by CreateNew.
        /// </summary>
        public static SampleHouseDocumentBehaviour GetLast()
        {
            return last;
        }


        /// <summary>
        /// Reports progress 0.1, 0.1, 0.3 and then 0.5 as it goes. It clears pending helper tasks,
        /// removes existing children and builds the category roots. It then queues a refresh for
        /// every element, places the probe and sun, and subscribes to changes. Last, it hands over
        /// to _WaitRendering for the remaining progress and onSuccess.
        /// </summary>
        IEnumerator _InitSampleHouseDocument(EvteRex.SampleHouseDocument sampleHouseDocument, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
        {
            time_load_start = DateTime.Now;
            yield return new WaitForSeconds(0.01f);
            onProgress?.Invoke(0.1f);
            TorsaNor.LocalResources.default_model_loader._try_load();
            onProgress?.Invoke(0.1f);

            // Drops queued element work, so _WaitRendering does not wait on tasks that were queued
            // before this load.
            ElementBehaviourHelper.ClearAllTask();


            gameObject.ForEachOnlyRootChildren(item =>
            {
                Destroy(item);
            });

            onProgress?.Invoke(0.3f);
            lightSourceRoot = new GameObject("lightSourceRoot");
            lightSourceRoot.transform.SetParent(transform);

            skirtingLineRoot = new GameObject("skirtingLineRoot");
            skirtingLineRoot.transform.SetParent(transform);
            wallRoot = new GameObject("wallRoot");
            wallRoot.transform.SetParent(transform);

            floorRoot = new GameObject("floorRoot");
            floorRoot.transform.SetParent(transform);

            ceilingRoot = new GameObject("ceilingRoot");
            ceilingRoot.transform.SetParent(transform);

            doorRoot = new GameObject("doorRoot");
            doorRoot.transform.SetParent(transform);

            windowRoot = new GameObject("windowRoot");
            windowRoot.transform.SetParent(transform);

            wallpaperRoot = new GameObject("wallpaperRoot");
            wallpaperRoot.transform.SetParent(transform);

            pillarRoot = new GameObject("pillarRoot");
            pillarRoot.transform.SetParent(transform);

            // The returned behaviour is not needed here; each element's geometry appears later,
            // when its queued refresh runs.
            foreach (EvteRex.Element item in sampleHouseDocument.GetAllElements())
            {
                var element_behaviour = OnLoadElement(item);
            }

            // 以所有墙端点的平均位置作为反射探针的位置
            Vector3 position = Vector3.zero;
            // Sums both endpoints of every wall and divides by the count. For example, two walls
            // whose converted endpoints sum to (12, 0, 4) give 4 points and the position (3, 0,
            // 1).
            int pointCount = 0;
            foreach (SingleWall sw in sampleHouseDocument.GetAllSingleWall())
            {
                position += ((Vector3d)sw.Left).tou3d();
                position += ((Vector3d)sw.Right).tou3d();
                pointCount += 2;
            }
            // With no walls the sum stays zero, so the probe sits at this object's origin.
            if (pointCount != 0)
            {
                position /= (float)pointCount;
            }

            {
                GameObject probeobj = new GameObject("ReflectionProbe");
                probeobj.transform.SetParent(transform);

                // The averaged position is in this object's local space, so it is converted to
                // world space before being assigned.
                probeobj.transform.position = transform.TransformPoint(position);

                var probe = probeobj.AddComponent<ReflectionProbe>();
                probe.mode = ReflectionProbeMode.Realtime;
                // Covers a 20 by 20 by 20 unit box centred on the probe, which is re-rendered on
                // demand by RefushReflectionProbe.
                probe.size = new Vector3(20, 20, 20);
                // Translate works in the probe's own space, lifting it one unit along its up axis
                // after it has been placed.
                probeobj.transform.Translate(Vector3.up*1);
            }

            //  创建灯光
            GameObject sunobj = new GameObject("Sun");
            sunobj.transform.SetParent(transform);

            Light sunlight = sunobj.AddComponent<Light>();
            sunlight.type = LightType.Directional;
            sunlight.shadows = LightShadows.Soft;
            sunlight.intensity = 1.5f;
            sunlight.shadowStrength = 1.0f;
            sunlight.shadowBias = 0.0f;

            sunlight.shadowNormalBias = 0.0f;
            sunlight.color = new Color32(255, 248, 231, 255);


            // The target is one unit forward and one unit down in the light's own space, so the
            // light tilts 45 degrees downward from its forward direction.
            sunlight.transform.LookAt(sunlight.transform.TransformPoint(new Vector3(0,-1,1)));


            // Subscribed after all elements are built, so elements loaded above do not also arrive
            // as Added events. The handler is unsubscribed in OnDestroy.
            sampleHouseDocument.OnDocumentChangedEvent += SampleHouseDocument_OnDocumentChangedEvent;

            onProgress?.Invoke(0.5f);


            // Makes this object's PreSceneManager the shared instance, so each new load replaces
            // it, and registers the ceiling parent in birdViewTops.
            ElraNix.Pack.PreSceneManager.instance = gameObject.GetOrAddComponent<PreSceneManager>();
            ElraNix.Pack.PreSceneManager.instance.House = gameObject;

            ElraNix.Pack.PreSceneManager.instance.birdViewTops.Add(
            ceilingRoot);

            time_load_end = DateTime.Now;
            // Waiting on the nested coroutine makes onSuccess fire only after all queued element
            // work is done.
            yield return StartCoroutine(_WaitRendering(sampleHouseDocument, onProgress,onSuccess,onError));

        }
        /// <summary>
        /// Polls every 0.1 seconds while tasks are pending and maps the count to coarse progress.
        /// Above 400 gives 0.6, 301 to 400 gives 0.7, 201 to 300 gives 0.8, 101 to 200 gives 0.9,
        /// and 100 or fewer gives 1.0; for example, 250 pending reports 0.8. If nothing is pending
        /// it finishes at once.
        /// </summary>
        IEnumerator _WaitRendering(EvteRex.SampleHouseDocument sampleHouseDocument, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
        {

            time_rendering_start = DateTime.Now;

            while (ElementBehaviourHelper.CurrentTaskCount > 0)
            {
                yield return new WaitForSeconds(0.1f);

                if (null!=onProgress)
                {
                    if (ElementBehaviourHelper.CurrentTaskCount > 400)
                    {
                        onProgress(0.6f);
                    }
                    else if (ElementBehaviourHelper.CurrentTaskCount > 300)
                    {
                        onProgress(0.7f);
                    }
                    else if (ElementBehaviourHelper.CurrentTaskCount > 200)
                    {
                        onProgress(0.8f);
                    }
                    else if (ElementBehaviourHelper.CurrentTaskCount > 100)
                    {
                        onProgress(0.9f);
                    }
                    else
                    {
                        onProgress(1.0f);
                    }    

                }

            }

            time_rendering_end = DateTime.Now;


            onProgress?.Invoke(1.0f);
            onSuccess?.Invoke();

        }
        /// <summary>
        /// Stores the document before starting the coroutine, so Update and the UI methods can
        /// reach it while loading is still running.
        /// </summary>
        void InitSampleHouseDocument(EvteRex.SampleHouseDocument sampleHouseDocument, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
        {
            this.sampleHouseDocument = sampleHouseDocument;

            StartCoroutine(_InitSampleHouseDocument(sampleHouseDocument, onProgress, onSuccess, onError));
        }


        /// <summary>
        /// Re-renders the first ReflectionProbe under this object, and does nothing if the load has
        /// not created one yet.
        /// </summary>
        public void RefushReflectionProbe()
        {
            var probe = GetComponentInChildren<ReflectionProbe>();

            if (probe!=null)
            {
                probe.RenderProbe();
            }
        }
        /// <summary>
        /// Orders floors by the area of their Shape and takes the largest. First throws
        /// InvalidOperationException when listFloor is empty. The centre of gravity is added to
        /// transform.position, so this object's rotation and scale are not applied.
        /// </summary>
        public Vector3 GetTheMostBigRoomCenter()
        {
            var _Floors = sampleHouseDocument.listFloor.OrderByDescending(floor => AreaCompute.ComputePolygonArea(floor.Shape));
            var biggerFloor = _Floors.First();

            var _centerPos = Polygon3dToolkit.GetCentreOfGravity(biggerFloor.Shape);

            return transform.position + ((Vector3d)_centerPos).tou3d();
        }


        void Awake()
        {
            OnAnyAwake?.Invoke(this, EventArgs.Empty);
        }

        void Start()
        {


        }

        void Update()
        {
            // Fires on the frame Z is released while left Control is held, asking the document to
            // step back one state.
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyUp(KeyCode.Z))
            {
                bool result = sampleHouseDocument.FallbackDocumentState();
                if (result)
                {
                    Debug.Log("回退成功");
                }
                else
                {
                    Debug.Log("回退失败");
                }
            }

        }
        /// <summary>
        /// Removes this instance from the static list and stops its coroutines, so an unfinished
        /// load never reports success. It also detaches the change handler that was added near the
        /// end of loading.
        /// </summary>
        void OnDestroy()
        {
            listSampleHouseDocumentBehaviour.Remove(this);

            StopAllCoroutines();

            if (sampleHouseDocument != null)
            {
                sampleHouseDocument.OnDocumentChangedEvent -= SampleHouseDocument_OnDocumentChangedEvent;
            }

            OnAnyDestroy?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Used for the initial load. The GameObject is first parented under this object, then
        /// under the matching category root; elements of other types stay directly under this
        /// object. If several checks matched, the last one wins. The refresh is queued as
        /// low-priority helper work rather than run at once.
        /// </summary>
        ElementBehaviour OnLoadElement(EvteRex.Element element)
        {
            GameObject go = new GameObject(element.Label);

            ElementBehaviour behaviour = go.AddComponent<ElementBehaviour>();
            behaviour.SetElement(element);
            go.transform.parent = this.transform;

            #region 层级归类

            if (element is EvteRex.Elements.Special.LightSource)
            {
                go.transform.SetParent(lightSourceRoot.transform);

            }

            if (element is EvteRex.Elements.Hard.SkirtingLine)
            {
                go.transform.SetParent(skirtingLineRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Wall)
            {
                go.transform.SetParent(wallRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Floor)
            {
                go.transform.SetParent(floorRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Ceiling)
            {
                go.transform.SetParent(ceilingRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Door)
            {
                go.transform.SetParent(doorRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Window)
            {
                go.transform.SetParent(windowRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Wallpaper)
            {
                go.transform.SetParent(wallpaperRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Pillar)
            {
                go.transform.SetParent(pillarRoot.transform);
            }


            #endregion

            ElementBehaviourHelper.AsyncTask_LowPriority(behaviour.AsyncRefresh);

            return behaviour;
        }
        /// <summary>
        /// Same placement as OnLoadElement but for elements added after loading; here AsyncRefresh
        /// is called directly with null instead of being queued.
        /// </summary>
        ElementBehaviour OnAddElement(EvteRex.Element element)
        {
            GameObject go = new GameObject(element.Label);

            ElementBehaviour behaviour = go.AddComponent<ElementBehaviour>();
            behaviour.SetElement(element);
            go.transform.parent = this.transform;

            #region 层级归类

            if (element is EvteRex.Elements.Special.LightSource)
            {
                go.transform.SetParent(lightSourceRoot.transform);

            }

            if (element is EvteRex.Elements.Hard.SkirtingLine)
            {
                go.transform.SetParent(skirtingLineRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Wall)
            {
                go.transform.SetParent(wallRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Floor)
            {
                go.transform.SetParent(floorRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Ceiling)
            {
                go.transform.SetParent(ceilingRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Door)
            {
                go.transform.SetParent(doorRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Window)
            {
                go.transform.SetParent(windowRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Wallpaper)
            {
                go.transform.SetParent(wallpaperRoot.transform);
            }
            if (element is EvteRex.Elements.Hard.Pillar)
            {
                go.transform.SetParent(pillarRoot.transform);
            }


            #endregion



            behaviour.AsyncRefresh(null);
            return behaviour;
        }
        /// <summary>
        /// Finds the behaviour bound to the element and destroys its GameObject, which takes the
        /// element's visuals with it.
        /// </summary>
        void OnRemoveElement(EvteRex.Element element)
        {
            ElementBehaviour behaviour = ElementBehaviour.FindElementBehaviour(element);
            UnityEngine.Object.Destroy(behaviour.gameObject);

        }
        ElementBehaviour FindElementBehaviour(EvteRex.Element element)
        {
            return ElementBehaviour.FindElementBehaviour(element);
        }

        /// <summary>
        /// Mirrors document edits. Document property changes are ignored, and added and removed
        /// elements create or destroy GameObjects. Element property changes call Refresh on that
        /// element's behaviour synchronously.
        /// </summary>
        private void SampleHouseDocument_OnDocumentChangedEvent(object sender, EvteRex.DocumentChangedEventArgs e)
        {
            Debug.Log("###### SampleHouseDocument: " + e.ChangedType);

            switch (e.ChangedType)
            {
                case EvteRex.DocumentChangedType.DocumentPropertyChanged:
                    {

                    }
                    break;

                case EvteRex.DocumentChangedType.DocumentElementAdded:
                    {
                        OnAddElement(e.Element);
                    }
                    break;

                case EvteRex.DocumentChangedType.DocumentElementRemoved:
                    {
                        OnRemoveElement(e.Element);
                    }
                    break;

                case EvteRex.DocumentChangedType.ElementPropertyChanged:
                    {
                        ElementBehaviour behaviour = ElementBehaviour.FindElementBehaviour(e.Element);
                        behaviour.Refresh();
                    }
                    break;
                default:
                    break;
            }
        }


        #region UI演示相关函数

        /// <summary>
        /// 隐藏所有天花板
        /// </summary>
        public void HideAllCeiling()
        {
            // Deactivating a ceiling's GameObject also hides everything parented under it.
            foreach (var item in sampleHouseDocument.listCeiling)
            {
                ElementBehaviour behaviour = ElementBehaviour.FindElementBehaviour(item);
                behaviour.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 显示所有天花板
        /// </summary>
        public void ShowAllCeiling()
        {
            foreach (var item in sampleHouseDocument.listCeiling)
            {
                ElementBehaviour behaviour = ElementBehaviour.FindElementBehaviour(item);
                behaviour.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 显示所有窗洞
        /// </summary>
        public void ShowAllHole()
        {
            Debug.Log("ShowAllHole");


            var all_hole = sampleHouseDocument.GetAllWallHole(0.2);

            foreach (var item in all_hole)
            {
                if (item == null)
                {
                    continue;
                }

                PolygonGeometry3d hm = item.GetMeshGeometry3d_AllFace();



                // Created at the scene root, not under this object, and kept even when the
                // geometry is null; only a non-null mesh gets a MeshFilter and MeshRenderer.
                GameObject holeGameObject = new GameObject("hole");

                if (hm != null)
                {
                    Debug.Log("hm!=null");

                    MeshFilter mf = holeGameObject.AddComponent<MeshFilter>();
                    mf.mesh = hm.GetUnityMesh();

                    Debug.Log("hm!=null  AddComponent MeshFilter");

                    MeshRenderer mr = holeGameObject.AddComponent<MeshRenderer>();

                    Debug.Log("hm!=null  AddComponent MeshRenderer");
                }
            }




        }


        /// <summary>
        /// 显示所有踢脚线中线
        /// </summary>
        public void ShowAllSkirtingLineCenter()
        {
            Debug.Log("ShowAllSkirtingLineCenter");

            var all_skirtingLine = sampleHouseDocument.GetAllElements<SkirtingLine>();


            foreach (SkirtingLine item in all_skirtingLine)
            {
                LineSegment3d CategoryLine = item.GetLineCenter();
                Point3d ptemp = CategoryLine.Center;
                // Converts with plain casts of x, y and z rather than tou3d, then maps from this
                // object's local space to world space for the sphere.
                Vector3 pTemp = new Vector3((float)ptemp.x, (float)ptemp.y, (float)ptemp.z);

                var Temp = (GameObject.CreatePrimitive(PrimitiveType.Sphere));
                Temp.transform.SetParent(transform);
                Temp.transform.position = transform.TransformPoint(pTemp);

            }
        }



        void OnGUI()
        {
        }
        #endregion


    }

}
