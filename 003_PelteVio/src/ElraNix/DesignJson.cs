/*
 * Builds LitJson strings from the live scene: order payloads that list goods ids with quantities,
 * and a design-save document. Order items come from one product id, from a caller's
 * ProductInstanceList list, or from HouseDesignManager.instance.data_obj_list_dict, which maps
 * each data key to the scene objects placed for it. Active preset furniture from
 * PreSceneManager.instance.productList is appended to scene-based orders. The design document
 * stores the first-person pose, every placed object grouped by its key, and a state entry per
 * preset object built by GetPreProductInfo. The scene-based generators read these singletons
 * directly and return null when HouseDesignManager.instance is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO.Compression;
using System.Security.Cryptography;
using ElraNix.Pack;
using ElraNix.DataNotConfuser;
using GalbeZo;

namespace ElraNix
{
    public class DesignJson
    {

        private List<GameObject> objs;

        public int parseVersion = 1;


        public DesignJson()
        { 
        
        }

        /// <summary>
        /// 从返回的Json数据返回一个Dictionary 包含产品的ID 数据(model)
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, List<ProductInstanceList>> GenerateDesignFromJson(string _json)
        {
            return null;
        }

        public static Dictionary<string, List<ProductInstanceInfo>> generateDesignFromJson(JsonData _json_data)
        {
            return null;
        }

        /// <summary>
        /// 生成订单Json.
        /// </summary>
        /// <returns>The one product order string.</returns>
        public static string GenerateOneProductOrderString(string _product_id, int _num = 1)
        {
            OneKeyOrderData oneKeyOrderData = new OneKeyOrderData();
            // The list is created here if the constructor left it null, so the Add calls below
            // never hit a null list.
            if (oneKeyOrderData.order == null)
            {
                oneKeyOrderData.order = new List<SingleOrderData>();

            }

            SingleOrderData singleOrderData = new SingleOrderData();
            singleOrderData.goods_id = _product_id;
            // Quantity is serialized as a string, so a call with the default gives num "1" and a
            // call with 3 gives "3".
            singleOrderData.num = _num.ToString();

            oneKeyOrderData.order.Add(singleOrderData);

            string orderJsonData = JsonMapper.ToJson(oneKeyOrderData);

            return orderJsonData;
        }

        /// <summary>
        /// 生成订单Json.
        /// 添加 预设家居 的数据
        /// 
        /// 修改 Json格式 
        /// </summary>
        /// <returns>The one key order string.</returns>
        public static string GenerateOneKeyOrderString()
        {
            if (HouseDesignManager.instance == null)
            {
                return null;
            }

            OneKeyOrderData oneKeyOrderData = new OneKeyOrderData();
            if (oneKeyOrderData.order == null)
            {
                oneKeyOrderData.order = new List<SingleOrderData>();

            }

            // Keys that are not ProductBaseData are skipped, so only product keys become order
            // lines.
            foreach (var kv in HouseDesignManager.instance.data_obj_list_dict)
            {

                ProductBaseData data = kv.Key as ProductBaseData;
                if (data == null)
                {
                    continue;
                }

                SingleOrderData singleOrderData = new SingleOrderData();
                singleOrderData.goods_id = data.goods_id;
                // One line per product key with its placed-object count as quantity; three placed
                // copies of one product give num "3", and a key with no objects left is not added.
                singleOrderData.num = kv.Value.Count.ToString();
                if (kv.Value.Count > 0)
                {
                    oneKeyOrderData.order.Add(singleOrderData);
                }
            }

            //在产品订单中添加 预设家居
            AddPresetFurnitureToKeyOrderData(oneKeyOrderData);

            //将订单的 样板房ID 修改为PreSample样板房的ID
            if (HouseDesignManager.instance != null && HouseDesignManager.instance.PreSampleHouseId != null)
            {
                // The house id is replaced only when PreSampleHouseId is set; otherwise it keeps
                // whatever the new OneKeyOrderData held.
                oneKeyOrderData.house_id = HouseDesignManager.instance.PreSampleHouseId;
            }

            // Serialized after the preset step, so preset lines follow the product lines in the
            // order array.
            string orderJsonData = JsonMapper.ToJson(oneKeyOrderData);

            return orderJsonData;
        }

        /// <summary>
        /// 在产品订单中添加 预设的家居
        /// ///NOTE5.0 预设package中的家居 信息
        /// </summary>
        private static void AddPresetFurnitureToKeyOrderData(OneKeyOrderData _data)
        {
            // Each missing precondition returns silently, leaving the order unchanged.
            if (_data == null)
            {
                return;
            }
            if (_data.order == null)
            {
                return;
            }
            if (PreSceneManager.instance == null)
            {
                return;
            }
            if (PreSceneManager.instance.productList != null)
            {
                int count = PreSceneManager.instance.productList.Count;
                if (count == 0)
                {
                    return;
                }
                for (int i = 0; i < count; i++)
                {
                    // Only active preset objects are ordered, so a hidden preset adds no line.
                    if (PreSceneManager.instance.productList[i].activeSelf)
                    {
                        GameObject temp = PreSceneManager.instance.productList[i];
                        PresetProductBehaviour preProd = temp.GetComponent<PresetProductBehaviour>();
                        if (preProd == null)
                        {
                            continue;
                        }
                        else
                        {
                            // Presets with a null, empty or whitespace-only id are skipped rather
                            // than sent with a blank goods id.
                            if (preProd.id == null)
                            {
                                continue;
                            }
                            if (preProd.id.Trim().Equals(string.Empty))
                            {
                                continue;
                            }
                            SingleOrderData singleOrderData = new SingleOrderData();
                            singleOrderData.goods_id = preProd.id;
                            // Each preset adds its own line with num "1"; two presets sharing an
                            // id give two lines, not one with "2".
                            singleOrderData.num = 1.ToString();
                            _data.order.Add(singleOrderData);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// 根据结构生成One Key Order String
        /// </summary>
        /// <returns>The one key order string with product instance list.</returns>
        /// <param name="_productinstancelist">Productinstancelist.</param>
        public static string GenerateOneKeyOrderStringWithProductInstanceList(List<ProductInstanceList> _productinstancelist, string house_id = null)
        {
            // Returns null when the manager singleton is absent, even though the items come from
            // the argument.
            if (HouseDesignManager.instance == null)
            {
                return null;
            }

            OneKeyOrderData oneKeyOrderData = new OneKeyOrderData();
            if (oneKeyOrderData.order == null)
            {
                oneKeyOrderData.order = new List<SingleOrderData>();

            }

            // A null list argument, or an entry whose objinstance is null, throws here.
            foreach (var pil in _productinstancelist)
            {
                SingleOrderData singleOrderData = new SingleOrderData();
                singleOrderData.goods_id = pil.productid;
                singleOrderData.num = pil.objinstance.Count.ToString();
                // Instance count becomes the quantity and entries with no instances are left out.
                if (pil.objinstance.Count > 0)
                {
                    oneKeyOrderData.order.Add(singleOrderData);
                }
            }

            // A null or empty house_id leaves the order's house id at its default.
            if (!String.IsNullOrEmpty(house_id))
                oneKeyOrderData.house_id = house_id;

            string orderJsonData = JsonMapper.ToJson(oneKeyOrderData);

            return orderJsonData;
        }

        /// <summary>
        /// 生成Json字符串，方便保存设计文件
        /// </summary>
        /// <returns>The house design content.</returns>
        public static string GenerateHouseDesignContent()
        {
            if (HouseDesignManager.instance == null)
            {
                return null;
            }
            string jsonString = string.Empty;

            HouseDesignContent houseDesignContent = new HouseDesignContent();
            houseDesignContent.firstpersondata = new FirstPersonData();            

            //fpsController Position,缩放
            houseDesignContent.firstpersondata.position = StaticFunction.convertVector3toArray(HouseDesignManager.instance.firstPersonPrefab.transform.position);
            // Position is world-space but scale is the local scale; rotation comes from the main
            // camera, not the player prefab.
            houseDesignContent.firstpersondata.scale = StaticFunction.convertVector3toArray(HouseDesignManager.instance.firstPersonPrefab.transform.localScale);
            //MainCamera Rotation
            houseDesignContent.firstpersondata.rotation = StaticFunction.convertQuaterniontoArray(HouseDesignManager.instance.mainCameraObject.transform.rotation);

            houseDesignContent.productinstancelist = new List<ProductInstanceList>();
            int dataObjListDict_count = HouseDesignManager.instance.data_obj_list_dict.Count;
            if (dataObjListDict_count != 0)
            {
                // Keys are copied into a list so they can be indexed alongside the count; their
                // order follows the dictionary's enumeration.
                List<UIData> productDataKeys = new List<UIData>(HouseDesignManager.instance.data_obj_list_dict.Keys);
                //NOTE5.0设计文件中的 产品数据存储 
                for (int i = 0; i < dataObjListDict_count; i++)
                {
                    ProductInstanceList pil = new ProductInstanceList();
                    // datatype codes: 0 HouseMessage, 1 ProductBaseData, 2 PictureData, -1
                    // anything else; only type 1 records model name and goods id.
                    if (productDataKeys[i] is HouseMessage)
                    {
                        pil.datatype = 0;
                    }
                    else if (productDataKeys[i] is ProductBaseData)
                    {
                        pil.datatype = 1;
                        pil.modelname = (productDataKeys[i] as ProductBaseData).model_name;
                        pil.productid = (productDataKeys[i] as ProductBaseData).goods_id;

                    }
                    else if (productDataKeys[i] is PictureData)
                    {
                        pil.datatype = 2;  //图片
                    }
                    else
                    {
                        pil.datatype = -1;//非法数据类型
                    }

                    //Instantiate的object的 list
                    List<GameObject> gameObjectList = HouseDesignManager.instance.data_obj_list_dict[productDataKeys[i]]; //每一种产品的所有放入场景的物体list
                    // Every key's object list is saved, so an empty list still produces an entry
                    // with no instances.
                    int objs_count = gameObjectList.Count;//每一种产品场景物体的个数 公式：count
                    // pil is new, so this always creates the list before instances are added.
                    if (pil.objinstance == null)
                    {
                        pil.objinstance = new List<ProductInstanceInfo>();
                    }
                    for (int j = 0; j < objs_count; j++)
                    {
                        //获取每个 产品物体对象的 初始信息 数据存储 
                        pil.objinstance.Add(StaticFunction.convertGameObjectToProductInstanceInfo(gameObjectList[j]));

                        Debuger.Log("StaticFunction.convertGameObjectToProductInstanceInfo");
                    }
                    if (houseDesignContent.productinstancelist == null)
                    {
                        houseDesignContent.productinstancelist = new List<ProductInstanceList>();
                    }
                    houseDesignContent.productinstancelist.Add(pil);
                }
            }

            //NOTE5.0 新增，设计文件中的预设家居数据
            List<PreProductInfo> preProductInfoList = new List<PreProductInfo>();
            // Without PreSceneManager or its list, the document gets an empty preset list, not
            // null.
            if (PreSceneManager.instance != null)
            {
                if (PreSceneManager.instance.productList != null)
                {
                    int preProdListCount = PreSceneManager.instance.productList.Count;
                    for (int i = 0; i < preProdListCount; i++)
                    {
                        // Every slot is added, including null or hidden objects, which come back
                        // marked removed, so entries match productList index for index.
                        preProductInfoList.Add(GetPreProductInfo(PreSceneManager.instance.productList[i]));
                    }
                }
            }

            houseDesignContent.preProductInfoList = preProductInfoList;

            // Serialized only after both product and preset sections are filled.
            jsonString = JsonMapper.ToJson(houseDesignContent);
            Debuger.Log("ss:　" + jsonString);

            return jsonString;
        }

        /// <summary>
        /// NOTE5.0 get Preset Product info
        /// </summary>
        /// <returns>The pre product info.</returns>
        /// <param name="_obj">Object.</param>
        public static PreProductInfo GetPreProductInfo(GameObject _obj)
        {
            PreProductInfo preProductInfo = new PreProductInfo();
            // A null object yields isremove 1 with no name or transform.
            if (_obj == null)
            {
                preProductInfo.isremove = 1;//空
                return preProductInfo;
            }
            // Hidden presets are also reported as removed, matching how the order step ignores
            // inactive presets.
            if (!_obj.activeSelf)
            {
                preProductInfo.isremove = 1;//隐藏
                return preProductInfo;
            }
            // Active presets are saved with name, world position and rotation, and local scale.
            preProductInfo.isremove = 0;
            preProductInfo.name = _obj.name; //尽量不要直接使用物体的name 
            preProductInfo.position = StaticFunction.convertVector3toArray(_obj.transform.position);
            preProductInfo.rotation = StaticFunction.convertQuaterniontoArray(_obj.transform.rotation);
            preProductInfo.scale = StaticFunction.convertVector3toArray(_obj.transform.localScale);

            return preProductInfo;
        }
    }
}
