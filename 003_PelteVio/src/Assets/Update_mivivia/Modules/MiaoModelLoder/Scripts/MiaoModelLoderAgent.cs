/*
 * Spawns a placeholder box for a product, grows an inner cube as the product's model downloads,
 * then lets the user drag the box over scene surfaces and hands the finished model to the house
 * design manager. CreateOne instantiates the prefab and calls Init, which sizes the cubes and
 * collider and starts the download coroutine. Once loaded, the model is parented under the box and
 * follows its rotation until the StartFirstDrag coroutine ends on mouse release and sets
 * stoptFirstDrag. The model is then detached and the box destroyed.
 */
using UnityEngine;
using System.Collections;
using ElraNix;

namespace Assets.Update_mivivia.Modules.MiaoModelLoder.Scripts
{
    public class MiaoModelLoderAgent : MonoBehaviour
    {
        public GameObject cube_in;
        public GameObject cube_out;
        ElraNix.DataNotConfuser.ProductBaseData productData;
        Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider myTarget_UnityBoxCollider;
        private Coroutine coroutineStartDownLoading;
        private Coroutine coroutineStartDraging;
        /// <summary>
        /// Set by StartDraging when the left button is released.
        /// </summary>
        private bool stoptFirstDrag;
        /// <summary>
        /// The prefab named MiaoModelLoderAgent under a Resources folder must carry this component
        /// with cube_in and cube_out assigned.
        /// </summary>
        public static MiaoModelLoderAgent CreateOne(Vector3 size, ElraNix.DataNotConfuser.ProductBaseData productData)
        {
            MiaoModelLoderAgent tempPrefab = Resources.Load<MiaoModelLoderAgent>("MiaoModelLoderAgent");
            MiaoModelLoderAgent result = Instantiate<MiaoModelLoderAgent>(tempPrefab);
            result.transform.rotation = Quaternion.Euler(0f, 0, 0);
            result.Init(size, productData);
            return result;
        }

        public void Init(Vector3 size, ElraNix.DataNotConfuser.ProductBaseData productData)
        {
            // E.g. size (2, 3, 4): cube_in gets scale (2, 0, 4) at the origin, and cube_out gets
            // (2, 3, 4) raised by 1.5 so its base sits on the box's pivot.
            Vector3 vector1_1 = size;
            vector1_1.y = 0;
            cube_in.transform.localScale = vector1_1;
            cube_out.transform.localScale = size;
            cube_out.transform.localPosition = new Vector3(0, size.y / 2, 0);
            cube_in.transform.localPosition = new Vector3(0, 0, 0);
            this.productData = productData;
            var main = Camera.main;
            // Pointer events on 3D colliders such as the BoxCollider added below need a
            // PhysicsRaycaster on the camera; one is added only if missing.
            if (main.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>() == null)
            {
                main.gameObject.AddComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
            }
            var box = this.gameObject.AddComponent<BoxCollider>();
            box.size = size;
            box.center = new Vector3(0, size.y / 2, 0);
            myTarget_UnityBoxCollider = this.gameObject.AddComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>();
            StartCoroutine(StartDownLoading());
        }

        /// <summary>
        /// Keeps the inner cube's base on the pivot while it grows: with outer height 3 and
        /// progress 0.5, its height becomes 1.5 and its centre 0.75.
        /// </summary>
        void UpdateProgress(float progress)
        {
            var scale_in = cube_in.transform.localScale;
            var scale_out = cube_out.transform.localScale;
            scale_in.y = scale_out.y * progress;
            cube_in.transform.localScale = scale_in;
            cube_in.transform.localPosition = new Vector3(0, scale_in.y / 2, 0);
        }

        public IEnumerator StartDownLoading()
        {
            string model_name = productData.model_name;
            ElraNix.ModelManager.instance.addSingleProductModel(productData.model_name);
            var state = ElraNix.ModelManager.instance.getDownloadState(model_name);

            // Polls every 0.03 s, waiting before each check; the three listed states count as
            // still in progress, and any other state ends the loop.
            do
            {
                yield return new WaitForSeconds(.03f);
                state = ElraNix.ModelManager.instance.getDownloadState(model_name);
                var progress = ElraNix.ModelManager.instance.getDownloadProgress(productData.model_name);
                UpdateProgress(progress);
            } while (state == ElraNix.DataNotConfuser.LoadingState.Loading || state == ElraNix.DataNotConfuser.LoadingState.NotStart || state == ElraNix.DataNotConfuser.LoadingState.NotLoadButCached);

            switch (state)
            {
                case ElraNix.DataNotConfuser.LoadingState.Loaded:
                    print("下载完毕");
                    var model = ElraNix.ModelManager.instance.getModelInstance(productData.model_name);
                    model.transform.SetParent(this.transform);
                    model.transform.localPosition = Vector3.up * 0.001f;
                    model.transform.rotation = this.transform.rotation;
                    model.AddComponent<Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets.Target_UnityBoxCollider>();
                    model.AddComponent<ProductBaseDataBehaviour>().setData(productData);
                    // The callback destroys the Collider, if any, of each child transform the
                    // extension visits.
                    model.transform.ForEachOnlyChildren(item =>
                    {
                        var myCollider = item.GetComponent<Collider>();
                        Destroy(myCollider);
                    });
                    cube_out.SetActive(false);
                    cube_in.SetActive(false);


                    // If StartFirstDrag is never called, this loop keeps running and the box and
                    // model stay as they are.
                    do
                    {
                        yield return new WaitForSeconds(0.1f);
                        model.transform.rotation = this.transform.rotation;
                    } while (!stoptFirstDrag);

                    // Detaching first keeps the model alive when the box's GameObject is
                    // destroyed; Unity defers that destroy to the end of the frame, so the save
                    // call still runs.
                    model.transform.SetParent(null);
                    model.transform.rotation = this.transform.rotation;
                    Destroy(this.gameObject);
                    ElraNix.HouseDesignManager.instance.saveGameObject2Dict(productData, model);
                    break;
                // On error only a log is written; the box and both cubes stay in the scene.
                case ElraNix.DataNotConfuser.LoadingState.LoadWithError:
                    print("下载失败");
                    break;
                default:
                    break;
            }
        }

        public IEnumerator StartDraging()
        {
            print("开始第一次拖动 ");
            while (Input.GetMouseButton(0))
            {
                yield return new WaitForSeconds(.03f);

                Camera mainCamera = Camera.main;

                var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                var hits = Physics.RaycastAll(ray, 1000f);


                if (hits.Length < 0)
                {
                    yield break;
                }


                RaycastHit? targetHit = null;

                // Skips UI hits and hits on this box or on objects up to three levels below it,
                // then keeps the remaining hit nearest the camera.
                foreach (var hit in hits)
                {
                    if (hit.collider.GetComponent<RectTransform>() != null)
                    {
                        continue;
                    }
                    if (hit.collider.transform == this.transform)
                    {
                        continue;
                    }
                    if (hit.collider.transform.parent != null && hit.collider.transform.parent == this.transform)
                    {
                        continue;
                    }
                    if (hit.collider.transform.parent != null && hit.collider.transform.parent.parent != null && hit.collider.transform.parent.parent == this.transform)
                    {
                        continue;
                    }
                    if (hit.collider.transform.parent != null && hit.collider.transform.parent.parent != null && hit.collider.transform.parent.parent.parent != null && hit.collider.transform.parent.parent.parent == this.transform)
                    {
                        continue;
                    }
                    if (targetHit == null)
                    {
                        targetHit = hit;
                    }
                    if (Vector3.Distance(hit.point, mainCamera.transform.position) < Vector3.Distance(targetHit.Value.point, mainCamera.transform.position))
                    {
                        targetHit = hit;
                    }
                }
                // Nothing under the pointer: the box stays where it is until the pointer is over something again.
                if (targetHit == null)
                {
                    continue;
                }
                // The box is lifted 0.0001 along the surface normal so it sits just off the
                // surface.
                this.transform.position = targetHit.Value.point + targetHit.Value.normal * .0001f;
                var normal = targetHit.Value.normal;
                // When the box's up axis differs from the normal by more than 1 degree, its
                // rotation becomes the pure up-to-normal turn, so any yaw around the normal is
                // reset.
                if (Vector3.Angle(this.transform.TransformDirection(Vector3.up), normal) > 1)
                {
                    Quaternion qup = Quaternion.FromToRotation(Vector3.up, normal);
                    this.transform.rotation = qup;
                }
            }
            Debuger.Log("停止第一次拖动 ");
            stoptFirstDrag = true;
        }

        /// <summary>
        /// Call once the box exists; if the left button is already up, the drag ends at once.
        /// </summary>
        public void StartFirstDrag()
        {
            coroutineStartDraging = StartCoroutine(StartDraging());
        }
    }
}
