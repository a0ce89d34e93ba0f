/*
 * Binds a scene GameObject to one document element and rebuilds that object's visuals from the
 * element. Hard elements get a generated mesh, a texture and a MeshCollider. Windows, doors and
 * pillars get a local model sized to the element, light sources get a configured Light, and
 * frescos get a local model whose texture is set after a delay. Refresh does all of this
 * synchronously, while AsyncRefresh and AsyncRefresh_NoHole run it as coroutines that build
 * polygon geometry on a thread-pool worker. Instances join a static list in Awake and leave it in
 * OnDestroy; pointer callbacks are forwarded to per-instance events and to static "any instance"
 * events.
 */
using EvteRex;
using EvteRex.Elements;
using EvteRex.Elements.Hard;
using EvteRex.Elements.Soft;
using EvteRex.Elements.Special;
using TorsaNor.DAL.local;
using RaltaRel.Common;
using RaltaRel.Geometry;
using NorreVia.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TorsaNor
{

    /// <summary>
    /// Each refresh path ends by calling RefushReflectionProbe on the ancestor
    /// SampleHouseDocumentBehaviour, so the object is expected to sit under a transform that
    /// carries that component.
    /// </summary>
    public class ElementBehaviour : MonoBehaviour, IPointerClickHandler, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Backing field shared by the Element property and SetElement. Neither setter rebuilds
        /// anything, so after assigning a new element the caller must call Refresh, AsyncRefresh or
        /// AsyncRefresh_NoHole to make the scene match it.
        /// </summary>
        EvteRex.Element element;
        public EvteRex.Element Element
        {
            get
            {
                return element;
            }

            set
            {
                element = value;
            }
        }

        public void SetElement(EvteRex.Element element)
        {
            this.element = element;
        }
        /// <summary>
        /// Uses an "as" cast, so it returns null both when no element is set and when the element
        /// is not a T.
        /// </summary>
        public T GetElement<T>() where T : EvteRex.Element
        {
            return this.element as T;
        }


        /// <summary>
        /// Per-instance events; the sender is always this component.
        /// </summary>
        public event EventHandler<UnityEventArgs<PointerEventData>> OnPointerClickEvent;
        public event EventHandler<UnityEventArgs<PointerEventData>> OnPointerEnterEvent;
        public event EventHandler<UnityEventArgs<PointerEventData>> OnPointerExitEvent;

        /// <summary>
        /// Static registry of every live instance, filled in Awake and emptied in OnDestroy;
        /// FindElementBehaviour scans it in insertion order.
        /// </summary>
        public static List<ElementBehaviour> s_instances = new List<ElementBehaviour>();
        /// <summary>
        /// Static events fire for any instance, always after that instance's own event, and receive
        /// the same args object.
        /// </summary>
        public static event EventHandler<UnityEventArgs<PointerEventData>> OnAnyPointerClickEvent;
        public static event EventHandler<UnityEventArgs<PointerEventData>> OnAnyPointerEnterEvent;
        public static event EventHandler<UnityEventArgs<PointerEventData>> OnAnyPointerExitEvent;

        /// <summary>
        /// OnAnyAwake is raised after the instance is already in s_instances, and OnAnyDestroy
        /// after it has been removed.
        /// </summary>
        public static event EventHandler OnAnyAwake;
        public static event EventHandler OnAnyDestroy;


        /// <summary>
        /// Lazily cached ancestor lookup used by every refresh path.
        /// </summary>
        SampleHouseDocumentBehaviour sampleHouseDocumentBehaviour;
        public SampleHouseDocumentBehaviour SampleHouseDocumentBehaviour
        {
            get
            {
                // The walk up the hierarchy only runs while the cache is null. When no ancestor
                // has the component, the walk repeats on every access and the getter keeps
                // returning null.
                if(sampleHouseDocumentBehaviour == null)
                {
                   
                    // The callback does not stop at the first hit: every ancestor carrying the
                    // component overwrites the field, so whichever matching parent ForEachParent
                    // visits last is the one kept.
                    transform.ForEachParent(parent =>
                    {
                        SampleHouseDocumentBehaviour tmp = parent.GetComponent<SampleHouseDocumentBehaviour>();
                        Debug.Log("parent name=" + parent.name + " issamp" + (tmp == null));
                        if (tmp != null)
                        {
                            sampleHouseDocumentBehaviour = tmp;
                        }
                    });
                }
                return sampleHouseDocumentBehaviour;
            }
        }


       

        /// <summary>
        /// One args object wraps the event data and is passed to both handlers; instance
        /// subscribers run before static subscribers. OnPointerExit and OnPointerEnter follow the
        /// same pattern.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            UnityEventArgs<PointerEventData> args = new UnityEventArgs<PointerEventData>(eventData);
            if (OnPointerClickEvent != null)
                OnPointerClickEvent(this, args);
            if (OnAnyPointerClickEvent != null)
                OnAnyPointerClickEvent(this, args);
        }
        public virtual void OnPointerExit(PointerEventData eventData)
        {
            UnityEventArgs<PointerEventData> args = new UnityEventArgs<PointerEventData>(eventData);
            if (OnPointerExitEvent != null)
                OnPointerExitEvent(this, args);
            if (OnAnyPointerExitEvent != null)
                OnAnyPointerExitEvent(this, args);
        }
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            UnityEventArgs<PointerEventData> args = new UnityEventArgs<PointerEventData>(eventData);
            if (OnPointerEnterEvent != null)
                OnPointerEnterEvent(this, args);
            if (OnAnyPointerEnterEvent != null)
                OnAnyPointerEnterEvent(this, args);
        }

        #region UnityEvents
        /// <summary>
        /// Drop handling only logs the dragged object; subclasses can override it to react.
        /// </summary>
        public virtual void OnDrop(PointerEventData eventData)
        {
            if (eventData.pointerDrag != null)
            {
                Debug.Log("Dropped object was: " + eventData.pointerDrag);
            }
        }

        /// <summary>
        /// Registering here means an object that is instantiated but never awakened (for example,
        /// created inactive) is not found by FindElementBehaviour.
        /// </summary>
        public virtual void Awake()
        {
            s_instances.Add(this);
            if (OnAnyAwake != null) OnAnyAwake(this, EventArgs.Empty);
        }

        public virtual void Update()
        {

        }
        /// <summary>
        /// Removes the instance from the registry before notifying, then stops any mesh, texture or
        /// refresh coroutines started by this component.
        /// </summary>
        public virtual void OnDestroy()
        {
            s_instances.Remove(this);
            if (OnAnyDestroy != null) OnAnyDestroy(this, EventArgs.Empty);
            StopAllCoroutines();
        }
        //----Editor Only
        public virtual void OnValidate()
        {
            // Unity calls OnValidate in the editor when inspector values change or the script
            // reloads. Each call runs a full synchronous Refresh.
            Debug.Log("OnValidate");
            Refresh();
        }
        public virtual void OnDrawGizmos()
        {
           
        }
        #endregion
        /// <summary>
        /// Delayed texture pass for a fresco. It casts the element to Fresco and uses the result
        /// without a null check, so it is only started from the fresco branch of
        /// _RefreshSoftElement. For LocalUnityResources it looks the commodity up by URL and puts
        /// its texture on matching materials of the first child MeshRenderer. The other URL types
        /// only log.
        /// </summary>
        private IEnumerator _LoadTextureOrDefault_fresco()
        {
            // GetComponentInChildren runs only after this 0.1 s wait, by which point the model
            // that _RefreshSoftElement created under this transform is in place.
            yield return new WaitForSeconds(0.1f);
            Fresco fresco = this.element as EvteRex.Elements.Soft.Fresco;
            MeshRenderer meshRender = GetComponentInChildren<MeshRenderer>();
            Debug.Log("_LoadTextureOrDefault 手动赋值");
            switch (fresco.Material.DiffuseMap.Type)
            {
                case UrlType.None:
                    Debug.Log("加载默认资源 ");

                    break;
                case UrlType.LocalUnityResources:
                    Debug.Log("加载本地资源 ");
                    LocalCommodity mpc = LocalInterface.GetCommodityByUrl<LocalCommodity>(fresco.Material.DiffuseMap.UrlString);
                    if (mpc != null)
                    {
                        Debug.Log("加载本地资源 mpc=" + mpc);
                        // Renderer.materials returns per-renderer material instances, so the
                        // texture change affects only this object and not the shared asset.
                        foreach (UnityEngine.Material mat in meshRender.materials)
                        {
                            // This is a prefix match, so instanced names still qualify: a material
                            // named "ciwo_bihua_01 (Instance)" gets the texture, while a material
                            // with any other prefix keeps its own.
                            if (mat.name.StartsWith("ciwo_bihua"))
                            {
                                Debug.Log(mat.name);
                                
                                mat.mainTexture = mpc.texture;
                                Debug.Log("_MainTex   _MainTex   _MainTex mpc="+ mpc.texture.name);
                            }
                        }
                    }
                    else
                    {

                    }

                    break;
                case UrlType.LocalFile:
                    Debug.Log("加载本地文件 ");
                    break;
                case UrlType.NetworkFile:
                    Debug.Log("加载网络文件 ");
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rebuilds a soft element in four steps: reset the position, destroy the previous root
        /// children, instantiate the fresco model, then start the delayed texture load. Non-fresco
        /// soft elements are only reset and emptied.
        /// </summary>
        private void _RefreshSoftElement()
        {
            Debug.Log("_RefreshSoftElement");
            if (this.element is SoftElement)
            {
                Debug.Log("_RefreshSoftElement  SoftElement");
                // TransformPoint(Vector3.zero) is the parent's world origin. With the parent at
                // world (5,0,2), this object moves to (5,0,2) before the fresco's own local
                // transform is applied.
                transform.position = transform.parent.TransformPoint(Vector3.zero);
                // Clearing old children first keeps repeated refreshes from stacking models.
                // Destroy is deferred to the end of the frame, so the old children still exist
                // while the new model is created.
                transform.ForEachOnlyRootChildren(item =>
                {
                    Destroy(item.gameObject);
                });
                if (this.element is Fresco)
                {
                    Fresco fresco = this.element as Fresco;
                    // The model is looked up with a null argument. If nothing is found only a
                    // warning is logged, and the object stays empty because its children were
                    // already destroyed.
                    LocalModel_fresco mp = LocalModel_fresco.Find(null);
                    if (mp != null)
                    {
                        LocalModel_fresco mp_mat = mp.CreateNew<LocalModel_fresco>(transform);
                        // These three assignments replace the world position set above with the
                        // fresco's stored local position, rotation and scale, converted to Unity
                        // types.
                        transform.localPosition = Converter_Unity.tou3d(fresco.Transform.localPosition);
                        transform.localEulerAngles = Converter_Unity.tou3d(fresco.Transform.localEulerAngles.toVector3d());
                        transform.localScale = Converter_Unity.tou3d(fresco.Transform.localScale);
                        StartCoroutine(_LoadTextureOrDefault_fresco());//有些资源是要延时加载的

                    }
                    else
                    {
                        Debug.LogWarning("无法找到    对应的墙壁    壁画");
                    }
                }
            }
        }
        /// <summary>
        /// The order matters. Position reset comes first, then the built mesh, then
        /// window/door/pillar models, then the texture, with the MeshCollider added last, after
        /// LoadGeometry3d has given this object its mesh. An existing collider is kept as it is.
        /// </summary>
        private void _RefreshHardElement()
        {
            Debug.Log("_RefreshHardElement");
            if (this.element is HardElement)
            {
                Debug.Log("_RefreshHardElement  HardElement");
                transform.position = transform.parent.TransformPoint(Vector3.zero);
                _LoadMesh();
                _LoadMesh_NoBuild();
                _LoadTextureOrDefault();
                gameObject.GetOrAddComponent<MeshCollider>();
            }

        }
        /// <summary>
        /// Configures a Light on this same GameObject from the element. The origin is read in
        /// parent space and converted to world space. The colour uses the three-argument Color
        /// constructor, so alpha is 1. The light type then decides the orientation or range.
        /// Spotlight angle and range are not set here.
        /// </summary>
        private void _RefreshLightSource()
        {
            if (this.element is LightSource)
            {
                LightSource lightSource = this.element as LightSource;

                Light light = this.gameObject.GetOrAddComponent<Light>();

                Vector3 origin = new Vector3((float)lightSource.origin.x, (float)lightSource.origin.y, (float)lightSource.origin.z);
                UnityEngine.Color lightColor = new UnityEngine.Color((float)lightSource.lightColor.r, (float)lightSource.lightColor.g, (float)lightSource.lightColor.b);
                // light.transform is this object's transform, so this moves the whole GameObject
                // to the light origin.
                light.transform.position = transform.parent.TransformPoint(origin);
                light.color = lightColor;
    

                switch (lightSource.type)
                {
                    case EvteRex.Elements.Special.LightType.distant:
                        light.type = UnityEngine.LightType.Directional;
                        // LookAt a point one direction-vector ahead turns +Z toward that
                        // direction, which is the axis directional and spot lights shine along.
                        // For example, a parent-space direction of (0,-1,0) under an unrotated
                        // parent makes the light point straight down.
                        light.transform.LookAt(light.transform.position + transform.parent.TransformDirection(new Vector3((float)lightSource.distant_direction.X, (float)lightSource.distant_direction.Y, (float)lightSource.distant_direction.Z)));
                        break;
                    case EvteRex.Elements.Special.LightType.point:
                        light.type = UnityEngine.LightType.Point;
                        // Only point lights get a range, taken from point_radius, plus soft
                        // shadows at strength 0.2; the other two types keep Unity's defaults for
                        // these.
                        light.range = (float)lightSource.point_radius;
                        light.shadows = LightShadows.Soft;
                        light.shadowStrength = 0.2f;
                        break;
                    case EvteRex.Elements.Special.LightType.spotlight:
                        light.type = UnityEngine.LightType.Spot;
                        light.transform.LookAt(light.transform.position + transform.parent.TransformDirection(new Vector3((float)lightSource.spotlight_direction.X, (float)lightSource.spotlight_direction.Y, (float)lightSource.spotlight_direction.Z)));
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// Builds and loads the main mesh for wallpapers, ceilings, floors, single walls and
        /// skirting lines on the main thread. The type checks are separate ifs rather than
        /// else-ifs, so an element matching several types ends up with the last geometry assigned.
        /// Walls, wallpapers and skirting lines pass their left-to-right direction and
        /// Vector3d.down as the two UV axes. Floors pass forward and right, and ceilings pass their
        /// first two edges.
        /// </summary>
        private void _LoadMesh()
        {
            Debug.Log("_RefreshHardElement  _LoadMesh");
            if (element != null && this.element is HardElement)
            {
                HardElement hardelement = this.element as HardElement;

                PolygonGeometry3d geo = null;

                DateTime _start = DateTime.Now;
                #region  构建Mesh
                if (this.element is Wallpaper)
                {
                    Wallpaper wallpaper = this.element as Wallpaper;
                    geo = wallpaper.GetMeshGeometry3d_HoleCutRemove();
                    // Wallpaper uses the hole-cut geometry and a repeat size of (1,1); single
                    // walls and skirting lines below use (0.5,0.5).
                    geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1f), 0,
                         (wallpaper.WallRight - wallpaper.WallLeft).normalized, Vector3d.down, Vector3d.zero);
                }
                if (this.element is Ceiling)
                {
                    Ceiling ceiling = this.element as Ceiling;
                    geo = ceiling.GetMeshGeometry3d();
                    // The ceiling's UV axes come from its first two outline edges, so the shape
                    // needs at least three points. For example, points (0,0,0), (4,0,0) and
                    // (4,0,3) give the axes (1,0,0) and (0,0,1).
                    geo.ApplyUV_repeat_debug(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                        (ceiling.Shape.Points[1] - ceiling.Shape.Points[0]).normalized,
                        (ceiling.Shape.Points[2] - ceiling.Shape.Points[1]).normalized, Vector3d.zero);
                }

                if (this.element is Floor)
                {
                    Debug.Log("_RefreshHardElement  _LoadMesh   Floor");
                    Floor floor = this.element as Floor;
                    geo = floor.GetMeshGeometry3d();
                    geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1.0), 0,
                    Vector3d.forward,
                    Vector3d.right, Vector3d.zero);
                }


                if (this.element is SingleWall)
                {
                    SingleWall singleWall = this.element as SingleWall;
                    geo = singleWall.GetMeshGeometry3d_HoleCutRemoveFixFace();
                    geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                          (singleWall.Right - singleWall.Left).normalized, Vector3d.down, Vector3d.zero);
                }


                if (this.element is SkirtingLine)
                {
                    SkirtingLine sl = this.element as SkirtingLine;
                    geo = sl.GetMeshGeometry3d_HoleCutRemove();
                    geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                      (sl.WallRight - sl.WallLeft).normalized, Vector3d.down, Vector3d.zero);

                }
                #endregion

                // Hard elements of any other type leave geo null and get no generated mesh here;
                // windows, doors and pillars are handled by _LoadMesh_NoBuild.
                if (geo != null)
                {
                    this.LoadGeometry3d(geo);
                }
            }
        }
        /// <summary>
        /// Places windows, pillars and doors and instantiates a library model for each instead of
        /// generating geometry. The model is resized to the element with AdjustTo and given
        /// MeshColliders so it can be picked with the pointer.
        /// </summary>
        private void _LoadMesh_NoBuild()
        {
            #region 构建子件
            if (element is Window)
            {
                Window window = element as Window;
                Vector3 left = new Vector3((float)window.Left.X, (float)window.Left.Y, (float)window.Left.Z);
                Vector3 right = new Vector3((float)window.Right.X, (float)window.Right.Y, (float)window.Right.Z);//墙壁的坐标系，x表示沿墙壁方向，y表示沿墙壁高度，z表示厚度

                // The centre is the midpoint of the element's two ends in parent space. Ends at
                // (0,0,0) and (2,0,0) give a centre of (1,0,0), which is then converted to world
                // space.
                Vector3 center = (left + right) / 2;
                transform.position = transform.parent.TransformPoint(center);
                // The facing comes from Cross(right - left, up). For right - left = (2,0,0), the
                // cross product with (0,1,0) is (0,0,2), so the model faces +Z; the other branch
                // swaps the ends and faces -Z.
                if (window.IsOpenToLeft)
                {
                    transform.LookAt(transform.position + Vector3.Cross(right - left, Vector3.up), Vector3.up);
                }
                else
                {
                    transform.LookAt(transform.position + Vector3.Cross(left - right, Vector3.up), Vector3.up);
                }
                // Picks the closest library model by size, type and state. When none matches, only
                // a warning is logged and no model is created.
                LocalModel_window myinterface = LocalModel_window.FindBestMatch((float)window.Width, (float)window.Height, (float)window.Thickness, window.WindowType, window.WindowState);
                if (myinterface != null)
                {
                    LocalModel myinstance = myinterface.CreateNew(transform);
                    // Thickness starts at the library model's own value and is replaced by the
                    // nearest wall's thickness when one is found, so the frame fills the wall
                    // depth.
                    double srcthickness = myinterface.realThickness;
                    SingleWall singleWall = window.RootDocument.FindNearSingleWall(window);
                    if (singleWall != null)
                    {
                        srcthickness = (float)singleWall.Thickness;
                    }
                    else
                    {
                        Debug.LogWarning("无法找到  Window  对应的墙壁    left=" + window.Left + " right=" + window.Right);
                    }
                    myinstance.AdjustTo((float)window.Width, (float)window.Height, (float)srcthickness);

                    //刷新一下碰撞器，使得鼠标可以点中
                    MeshFilter mf = myinstance.GetComponentInChildren<MeshFilter>();
                    // For windows only the first MeshFilter found gets a collider, while doors and
                    // pillars give one to every MeshFilter.
                    if (mf != null)
                    {
                        mf.gameObject.GetOrAddComponent<MeshCollider>();
                    }
                }
                else
                {
                    Debug.LogWarning("无法找到  Window  type=" + window.WindowType + "  state" + window.WindowState);
                }
            }
            if (element is Pillar)
            {
                Pillar pillar = element as Pillar;
                Vector3 pos = Converter_Unity.tou3d((Vector3d)pillar.Position);
                transform.position = transform.parent.TransformPoint(pos);
                // Only UrlType.None creates a model; the other URL types leave the pillar without
                // one.
                switch (pillar.PillarModelUrl.Type)
                {
                    case UrlType.None:
                        LocalModel_pillar myinterface = LocalModel_pillar.Find(pillar.PillarType);
                        if (myinterface != null)
                        {
                            LocalModel myinstance = myinterface.CreateNew(transform);
                            double srcthickness = myinstance.realThickness;
                            // The radius is passed as both width and depth, so the model is fitted
                            // to an R-by-R footprint.
                            myinstance.AdjustTo((float)pillar.R, (float)pillar.Height, (float)pillar.R);
                            // Translate defaults to local space, so the model is raised by half
                            // its height along its own up axis. A 2.8-unit pillar moves up 1.4
                            // units.
                            myinstance.transform.Translate(0, (float)pillar.Height / 2, 0);
                            MeshFilter[] mfs = myinstance.GetComponentsInChildren<MeshFilter>();
                            foreach (MeshFilter mf in mfs)
                            {
                                if (mf != null)
                                {
                                    mf.gameObject.GetOrAddComponent<MeshCollider>();
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning("无法找到  pillar  type=" + pillar.PillarType);
                        }
                        break;
                    case UrlType.LocalUnityResources:
                        break;
                    case UrlType.LocalFile:
                        break;
                    case UrlType.NetworkFile:
                        break;
                    default:
                        break;
                }

            }
            if (element is Door)
            {
                Door door = element as Door;
                Vector3 left = new Vector3((float)door.Left.X, (float)door.Left.Y, (float)door.Left.Z);
                Vector3 right = new Vector3((float)door.Right.X, (float)door.Right.Y, (float)door.Right.Z);//墙壁的坐标系，x表示沿墙壁方向，y表示沿墙壁高度，z表示厚度
                Vector3 center = (left + right) / 2;
                transform.position = transform.parent.TransformPoint(center);
                // Unlike windows, doors always face Cross(right - left, up); IsOpenToLeft and
                // IsShaftToLeft are used only to choose the model.
                transform.LookAt(transform.position + Vector3.Cross(right - left, Vector3.up), Vector3.up);
                switch (door.DoorModelUrl.Type)
                {
                    case UrlType.None:
                        LocalModel_door myinterface = LocalModel_door.FindBestMatch((float)door.Width, (float)door.Height, (float)door.Thickness,
                            door.IsOpenToLeft, door.IsShaftToLeft, door.DoorType, door.DoorState);
                        if (myinterface != null)
                        {
                            LocalModel myinstance = myinterface.CreateNew(transform);
                            // Here the default thickness comes from the created instance, whereas
                            // the window branch reads it from the library entry.
                            double srcthickness = myinstance.realThickness;
                            SingleWall singleWall = door.RootDocument.FindNearSingleWall( door);
                            if (singleWall != null)
                            {
                                srcthickness = (float)singleWall.Thickness;
                            }
                            else
                            {
                                Debug.LogWarning("无法找到  Door  对应的墙壁");
                            }
                            myinstance.AdjustTo((float)door.Width, (float)door.Height, (float)srcthickness);

                            //刷新一下碰撞器，使得鼠标可以点中

                            MeshFilter[] mfs = myinstance.GetComponentsInChildren<MeshFilter>();
                            foreach (MeshFilter mf in mfs)
                            {
                                if (mf != null)
                                {
                                    mf.gameObject.GetOrAddComponent<MeshCollider>();
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning("无法找到  Door  type=" + door.DoorType + "  state" + door.DoorState + "  opentoleft=" + door.IsOpenToLeft + "   shaftToLeft=" + door.IsShaftToLeft);
                        }
                        break;
                    case UrlType.LocalUnityResources:
                        break;
                    case UrlType.LocalFile:
                        break;
                    case UrlType.NetworkFile:
                        break;
                    default:
                        break;
                }

            }
            #endregion
        }
        /// <summary>
        /// Always replaces the renderer's material with a fresh Standard-shader material first, so
        /// every call drops whatever texture the previous refresh set. The diffuse texture is then
        /// chosen by URL type: a per-type default, a local commodity texture, or a network download
        /// that arrives later. A second pass may start a network normal-map download.
        /// </summary>
        private void _LoadTextureOrDefault()
        {
            Debug.Log("_LoadTextureOrDefault ");
            MeshRenderer mr = gameObject.GetOrAddComponent<MeshRenderer>();
            mr.material = new UnityEngine.Material(Shader.Find("Standard"));

            if (element != null && this.element is HardElement)
            {
                Debug.Log("_LoadTextureOrDefault HardElement");
                HardElement hardelement = this.element as HardElement;
                Debug.Log("_LoadTextureOrDefault 手动赋值");

                switch (hardelement.Material.DiffuseMap.Type)
                {
                    case UrlType.None:

                        Debug.Log("加载默认资源 ");
                        // These checks are independent ifs, so an element matching more than one
                        // type gets the default texture of the last check it passes.
                        if (hardelement is Wall)
                        {
                            mr.material.mainTexture = LocalTextures_default.instantiate.texture_default_wall;
                        }
                        if (hardelement is Floor)
                        {
                            mr.material.mainTexture = LocalTextures_default.instantiate.texture_default_floor;
                        }
                        if (hardelement is Ceiling)
                        {
                            // _Glossiness is the Standard shader's smoothness; setting it to zero
                            // makes the ceiling matte.
                            mr.material.SetFloat("_Glossiness", 0.0f);
                            mr.material.mainTexture = LocalTextures_default.instantiate.texture_default_ceiling;
                        }
                        if (hardelement is Pillar)
                        {
                            mr.material.mainTexture = LocalTextures_default.instantiate.texture_default_pillar;
                        }
                        if (hardelement is Wallpaper)
                        {
                            mr.material.mainTexture = LocalTextures_default.instantiate.texture_default_wallpaper;
                        }
                        break;
                    case UrlType.LocalUnityResources:
                        Debug.Log("加载本地资源 ");
                        // When the commodity is not found, the material stays an untextured
                        // Standard material.
                        LocalCommodity mpc = LocalInterface.GetCommodityByUrl<LocalCommodity>(hardelement.Material.DiffuseMap.UrlString);
                        if (mpc != null)
                        {
                            Debug.Log("加载本地资源 mpc=" + mpc);
                            mr.material.mainTexture = mpc.texture;
                        }
                        else
                        {

                        }
                        break;
                    case UrlType.LocalFile:
                        Debug.Log("加载本地文件 ");
                        break;
                    case UrlType.NetworkFile:
                        Debug.Log("加载网络文件 ");
                        // The download finishes in later frames. The coroutine writes to
                        // render.material at that moment, so the texture lands on whatever
                        // material the renderer has then.
                        StartCoroutine(_loadMainTexture(mr, hardelement.Material.DiffuseMap.UrlString));
                        break;
                    default:
                        break;
                }

            }
            if (element != null && this.element is HardElement)
            {
                Debug.Log("_LoadTextureOrDefault HardElement");
                HardElement hardelement = this.element as HardElement;
                // A null or empty normal-map URL ends the method here, and no normal-map work is
                // done.
                if (string.IsNullOrEmpty(hardelement.Material.NormalMap.UrlString))
                {
                    return;
                }
                Debug.Log("_LoadTextureOrDefault 手动赋值");

                // Only the NetworkFile case loads anything. The local-resource case looks up the
                // commodity and logs it without assigning a texture.
                switch (hardelement.Material.DiffuseMap.Type)
                {
                    case UrlType.None:

                        break;
                    case UrlType.LocalUnityResources:
                        Debug.Log("加载本地资源 ");
                        LocalCommodity mpc = LocalInterface.GetCommodityByUrl<LocalCommodity>(hardelement.Material.NormalMap.UrlString);
                        if (mpc != null)
                        {
                            Debug.Log("加载本地资源 mpc=" + mpc);
                        }
                        else
                        {

                        }
                        break;
                    case UrlType.LocalFile:
                        Debug.Log("加载本地文件 ");
                        break;
                    case UrlType.NetworkFile:
                        Debug.Log("加载网络文件  bump");
                        StartCoroutine(_loadNormalMapTexture(mr, hardelement.Material.NormalMap.UrlString));
                        break;
                    default:
                        break;
                }

            }

        }
        /// <summary>
        /// Yielding the WWW object suspends the coroutine until the download ends. The texture is
        /// applied only when there is no error; failures leave the material unchanged without
        /// logging.
        /// </summary>
        IEnumerator _loadMainTexture(Renderer render, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.isDone && www.error == null)
            {
                render.material.mainTexture = www.texture;
            }

        }
        IEnumerator _loadNormalMapTexture(Renderer render, string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.isDone && www.error == null)
            {
                // _BumpMap is the Standard shader's normal-map slot.
                render.material.SetTexture("_BumpMap", www.texture);
            }
        }
        /// <summary>
        /// Asynchronous version of _LoadMesh. After a 0.1 s delay the geometry is built on a
        /// thread-pool worker while this coroutine checks a flag once per frame. LoadGeometry3d
        /// then runs back on the main thread. It also handles CurveWall, and it uses ApplyUV_repeat
        /// for ceilings, where _LoadMesh uses the debug variant.
        /// </summary>
        IEnumerator _AsyncLoadMeshHardElement()
        {
            yield return new WaitForSeconds(0.1f);
            if (element != null && this.element is HardElement)
            {
                HardElement hardelement = this.element as HardElement;
                PolygonGeometry3d geo = null;
                // This captured local is shared by the worker and the WaitWhile predicate. The
                // worker clears it as its last step, after geo has been assigned.
                bool isbuilding = true;
                System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                {
                    DateTime _start = DateTime.Now;

                    #region  构建Mesh
                    if (this.element is Wallpaper)
                    {
                        Wallpaper wallpaper = this.element as Wallpaper;
                        geo = wallpaper.GetMeshGeometry3d_HoleCutRemove();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1f), 0,
                             (wallpaper.WallRight - wallpaper.WallLeft).normalized, Vector3d.down, Vector3d.zero);
                    }
                    if (this.element is Ceiling)
                    {
                        Ceiling ceiling = this.element as Ceiling;
                        geo = ceiling.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                            (ceiling.Shape.Points[1] - ceiling.Shape.Points[0]).normalized,
                            (ceiling.Shape.Points[2] - ceiling.Shape.Points[1]).normalized, Vector3d.zero);
                    }

                    if (this.element is Floor)
                    {
                        Floor floor = this.element as Floor;
                        geo = floor.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1.0), 0,
                        Vector3d.forward,
                        Vector3d.right, Vector3d.zero);
                    }
                    if (this.element is CurveWall)
                    {
                        CurveWall wall = this.element as CurveWall;
                        // CurveWall geometry gets no UV call, and a CurveWall that is also a
                        // SingleWall would be overwritten by the next block.
                        geo = wall.GetMeshGeometry3d();
                    }

                    if (this.element is SingleWall)
                    {
                        SingleWall singleWall = this.element as SingleWall;
                        geo = singleWall.GetMeshGeometry3d_HoleCutRemoveFixFace();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                              (singleWall.Right - singleWall.Left).normalized, Vector3d.down, Vector3d.zero);
                    }


                    if (this.element is SkirtingLine)
                    {
                        SkirtingLine sl = this.element as SkirtingLine;
                        geo = sl.GetMeshGeometry3d_HoleCutRemove();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                            (sl.WallRight - sl.WallLeft).normalized, Vector3d.down, Vector3d.zero);

                    }
                    #endregion
                    isbuilding = false;
                });
                // WaitWhile re-evaluates the predicate once per frame, so the mesh is applied on
                // the first frame after the worker finishes.
                yield return new WaitWhile(() => { return isbuilding; });
                if (geo != null)
                {

                    this.LoadGeometry3d(geo);
                }
            }
        }
        /// <summary>
        /// Same worker-thread scheme as _AsyncLoadMeshHardElement. Wallpapers, single walls and
        /// skirting lines use plain GetMeshGeometry3d, so their hole-cut variants are not called.
        /// CurveWall is not handled, and ceilings use the debug UV call.
        /// </summary>
        IEnumerator _AsyncLoadMeshHardElement_NoHole()
        {
            yield return new WaitForSeconds(0.1f);
            if (element != null && this.element is HardElement)
            {
                HardElement hardelement = this.element as HardElement;
                PolygonGeometry3d geo = null;
                bool isbuilding = true;
                System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                {
                    #region  构建Mesh
                    if (this.element is Wallpaper)
                    {
                        Wallpaper wallpaper = this.element as Wallpaper;
                        geo = wallpaper.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1f), 0,
                             (wallpaper.WallRight - wallpaper.WallLeft).normalized, Vector3d.down, Vector3d.zero);
                    }
                    if (this.element is Ceiling)
                    {
                        Ceiling ceiling = this.element as Ceiling;
                        geo = ceiling.GetMeshGeometry3d();
                        geo.ApplyUV_repeat_debug(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                            (ceiling.Shape.Points[1] - ceiling.Shape.Points[0]).normalized,
                            (ceiling.Shape.Points[2] - ceiling.Shape.Points[1]).normalized, Vector3d.zero);
                    }

                    if (this.element is Floor)
                    {
                        Debug.Log("_RefreshHardElement  _LoadMesh   Floor");
                        Floor floor = this.element as Floor;
                        geo = floor.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(1.0, 1.0), 0,
                        Vector3d.forward,
                        Vector3d.right, Vector3d.zero);
                    }
                    if (this.element is SingleWall)
                    {
                        SingleWall singleWall = this.element as SingleWall;
                        geo = singleWall.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                              (singleWall.Right - singleWall.Left).normalized, Vector3d.down, Vector3d.zero);
                    }
                    if (this.element is SkirtingLine)
                    {
                        SkirtingLine sl = this.element as SkirtingLine;
                        geo = sl.GetMeshGeometry3d();
                        geo.ApplyUV_repeat(new Point2d(0, 0), new Vector2d(0.5f, 0.5f), 0,
                            (sl.WallRight - sl.WallLeft).normalized, Vector3d.down, Vector3d.zero);

                    }
                    #endregion
                    isbuilding = false;
                });
                yield return new WaitWhile(() => { return isbuilding; });
                if (geo != null)
                {

                    this.LoadGeometry3d(geo);
                }
            }
        }
        /// <summary>
        /// Runs the window/door/pillar placement on the main thread after a 0.1 s delay.
        /// </summary>
        IEnumerator _AsyncLoadMesh_NoBuild()
        {
            yield return new WaitForSeconds(0.1f);
            _LoadMesh_NoBuild();
        }


        /// <summary>
        /// Yielding StartCoroutine waits for the nested coroutine to finish. Hard elements
        /// therefore get their mesh, then their models, then texture and collider, strictly in that
        /// order. Light and soft refreshes run synchronously. The callback runs after all of this,
        /// but network textures started by _LoadTextureOrDefault may still be downloading.
        /// </summary>
        IEnumerator _AsyncRefresh(Action callback)
        {
            if (this.element is HardElement)
            {
                transform.position = transform.parent.TransformPoint(Vector3.zero);
                yield return StartCoroutine(_AsyncLoadMeshHardElement());
                yield return StartCoroutine(_AsyncLoadMesh_NoBuild());
                _LoadTextureOrDefault();
                gameObject.GetOrAddComponent<MeshCollider>();
            }
            if (this.element is LightSource)
            {
                _RefreshLightSource();
            }
            if (this.element is SoftElement)
            {
                _RefreshSoftElement();
            }
            // Runs for every element type, so the ancestor SampleHouseDocumentBehaviour must exist
            // even for lights and soft elements.
            SampleHouseDocumentBehaviour.RefushReflectionProbe();

            if (callback != null)
            {

                callback();
            }

        }
        /// <summary>
        /// Same sequence as _AsyncRefresh, but using the hole-free mesh builder; the print calls
        /// log Time.time between stages.
        /// </summary>
        IEnumerator _AsyncRefresh_NoHole(Action callback)
        {
            if (this.element is HardElement)
            {
                transform.position = transform.parent.TransformPoint(Vector3.zero);
                print("starting1:" + Time.time);
                yield return StartCoroutine(_AsyncLoadMeshHardElement_NoHole());
                print("starting2:" + Time.time);
                yield return StartCoroutine(_AsyncLoadMesh_NoBuild());
                print("starting3:" + Time.time);
                _LoadTextureOrDefault();
                gameObject.GetOrAddComponent<MeshCollider>();
            }
            if (this.element is LightSource)
            {
                _RefreshLightSource();
            }
            if (this.element is SoftElement)
            {
                _RefreshSoftElement();
            }
            SampleHouseDocumentBehaviour.RefushReflectionProbe();
            if (callback != null)
            {

                callback();
            }

        }

        #region 公开的函数
        /// <summary>
        /// Mesh and model placement only; it applies no texture and adds no collider, unlike
        /// Refresh.
        /// </summary>
        public void LoadMesh()
        {
            _LoadMesh();
            _LoadMesh_NoBuild();
        }
        public void LoadTextureOrDefault()
        {
            _LoadTextureOrDefault();

        }


        /// <summary>
        /// Each helper checks the element type itself, so calling all three is harmless for any
        /// element. Everything, including geometry building, runs on the main thread within this
        /// call.
        /// </summary>
        public virtual void Refresh()
        {
            _RefreshHardElement();
            _RefreshLightSource();
            _RefreshSoftElement();
            SampleHouseDocumentBehaviour.RefushReflectionProbe();
            Debug.Log("Refresh");
        }
        /// <summary>
        /// The callback runs only if the coroutine finishes. Unity stops coroutines when the
        /// GameObject is deactivated or the component destroyed, and OnDestroy also stops them
        /// explicitly.
        /// </summary>
        public virtual void AsyncRefresh( Action callback)
        {
            this.StartCoroutine(_AsyncRefresh(callback));

        }
        public virtual void AsyncRefresh_NoHole( Action callback)
        {
            this.StartCoroutine(_AsyncRefresh_NoHole(callback));

        }

        /// <summary>
        /// The base implementation has no outline and returns null, so callers must handle null
        /// unless a subclass overrides it.
        /// </summary>
        public virtual LineSegment3d[] GetOutLineLines()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Linear search of the registry comparing with ==. It returns the first registered
        /// instance bound to the element, or null if none is.
        /// </summary>
        public static ElementBehaviour FindElementBehaviour(EvteRex.Element element)
        {
            foreach(ElementBehaviour item in s_instances)
            {
                if(item.element== element)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
