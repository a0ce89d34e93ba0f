/*
 * Gathers the client's scene and UI entry points into a static facade, Api, plus a BoundingBox
 * helper. A SampleHouseDocument is built into a behaviour in the scene. Its JSON is written into a
 * JsonSampleHouse record and sent through AutoInterface, or read back from one. At startup Api
 * subscribes to furniture selection events: selecting opens the control view kept in
 * currentControlView_furniturePut and outlines the object, and for furniture that is not preset it
 * also draws reference lines and a bounding box; deselecting undoes these. BoundingBox keeps a
 * static map from each collider to its box so Hide can find it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Plugins.GalbevelObjectPlacement.Scripts.Targets;
using SolraVik;
using PelteVio;
using DraveVex;
using EvteRex;
using EvteRex.Elements;
using EvteRex.Elements.Hard;
using TorsaNor;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using GalbeZo.UIView;

namespace GalbeZo
{
    using Miaoz = GalbeZo.Api;
    using Sample3d = EvteRex.SampleHouseDocument;
    using Sample3dBehav = TorsaNor.SampleHouseDocumentBehaviour;


	public static class Api
	{

		/// <summary>
		/// 构造 3d 样板房
		/// </summary>
		/// <returns>被缓存起来了</returns>
		public static Sample3dBehav SampleHouse3D_CreateNew(Sample3d sampleHouseDocument, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
		{		
			
			// The caller's onSuccess is wrapped so HouseDesignManager.instance.OnLoadScene runs
			// first when CreateNew reports success. SampleHouse3D_CreateNewByJsonStr passes
			// onSuccess straight through and skips that step.
			return Sample3dBehav.CreateNew(sampleHouseDocument, onProgress, () =>
				{
					ElraNix.HouseDesignManager.instance.OnLoadScene();
					if (onSuccess != null)
						onSuccess();
				}, onError);
		}
		/// <summary>
		/// 获取 最近创建的3D样板房
		/// </summary>
		public static Sample3dBehav SampleHouse3D_GetLastCreated()
		{
			// The selection handler below uses this to reach the current document when drawing
			// reference lines.
			return Sample3dBehav.GetLast();
		}

		/// <summary>
		/// 获取房子里面最大的房间的中心坐标
		/// </summary>
		/// <param name="house3d"></param>
		/// <returns></returns>
		public static Vector3 SampleHouse3D_GetTheMostBigRoomCenter(Sample3dBehav house3d)
		{
			return house3d.GetTheMostBigRoomCenter();

		}






		/// <summary>
		/// 更新墙面的贴图
		/// </summary>
		public static void UpdateWallTexture(SingleWall wall, URL texturl)
		{			
			wall.SetMaterial_DiffusMapUrl(texturl);
		}
		/// <summary>
		/// Walls and skirting lines share the overload name; each overload forwards the URL to the
		/// element's own SetMaterial_DiffusMapUrl.
		/// </summary>
		public static void UpdateWallTexture(SkirtingLine skirtingline, URL texturl)
		{			
			skirtingline.SetMaterial_DiffusMapUrl(texturl);
		}


		/// <summary>
		///Api 接口： 更新墙纸的贴图。
		/// </summary>
		public static void UpdateWallpaperTexture(Wallpaper wallpaper, URL texturl)
		{
			wallpaper.SetMaterial_DiffusMapUrl(texturl);
		}
		/// <summary>
		///Api 接口： 更新地面的贴图。
		/// </summary>
		public static void UpdateFloorTexture(Floor floor, URL texturl)
		{
			floor.SetMaterial_DiffusMapUrl(texturl);
		}






		/// <summary>
		/// 通过 JsonSampleHouse document 新建一个 空的  JsonSampleHouse ，并且把sampleHouseDocument 添加到里面
		/// </summary>
		/// <param name="dom">样板房 3打Json</param>
		/// <param name="srcjs">返回生成的Json 类，以便填写其他的属性</param>
		public static void SampleHouse3D_Network_CreateNew(Sample3d dom, JsonSampleHouse srcjs)
		{
			// srcjs is modified in place: its samplehouse_3DJson is overwritten with the
			// serialized document before the record goes to AutoInterface, so afterwards the
			// caller's object holds the JSON that was sent.
			srcjs.samplehouse_3DJson = dom.SaveToJsonString();
			AutoInterface.AddSampleHouseType(srcjs);
		}

		/// <summary>
		/// 把样板房的 Json 数据上传更新
		/// </summary>
		public static void SampleHouse3D_Network_Update(Sample3d dom, MelviVex._jsonData.JsonSampleHouse srcjs)
		{
			srcjs.samplehouse_3DJson = dom.SaveToJsonString();
			// Same serialization as creation, but the record is sent as an update keyed by
			// srcjs.id.
			AutoInterface.UpdateJsonSampleHouse(srcjs.id, srcjs);

		}

		/// <summary>
		/// 根据后台的SampleHouse Json 数据重新生成个新的 SampleHouseDocument
		/// </summary>
		public static Sample3d SampleHouse3D_Network_Load(JsonSampleHouse srcjs = null)
		{
			return Document.LoadFromJsonString<SampleHouseDocument>(srcjs.samplehouse_3DJson);

		}

		/// <summary>
		/// 删除所有的家内容
		/// </summary>
		public static void SampleHouse3D_ClearAll()
		{
			// Unity defers Destroy to the end of the frame, so the houses are still present, and
			// can still be found, by code running later in the same frame.
			foreach (var item in Sample3dBehav.GetAllSampleHouseDocumentBehaviour())
			{
				UnityEngine.GameObject.Destroy(item.gameObject);
			}		
		}

		public static ElementBehaviour SampleHouse3D_FindElementBehaviour(Element element)
		{
			return ElementBehaviour.FindElementBehaviour(element);
		}

		public static string SampleHouse3D_GetJsonstr(Sample3dBehav house3d)
		{		
			return house3d.SampleHouseDocument.SaveToJsonString();

		}

		public static Sample3dBehav SampleHouse3D_CreateNewByJsonStr(string jsonstr, Action<float> onProgress = null, Action onSuccess = null, Action<string> onError = null)
		{
			var doc = EvteRex.Document.LoadFromJsonString<Sample3d>(jsonstr);			
			return Sample3dBehav.CreateNew(doc, onProgress, onSuccess, onError);
		}







		/// <summary>
		/// Refresh UI <leftsidebar>从左上角栏目的滚动条目变化更新内容。
		/// </summary>
		public static void Refresh_UI_leftsidebar()
		{
			// FindObjectOfType returns an active instance only; with none in the scene the refresh
			// is skipped silently.
			var lisbar = GameObject.FindObjectOfType<mctrl_leftsidebar>();
			if (lisbar != null)
			{
				lisbar.refush();
			}
		}

		/// <summary>
		/// Refresh UI <myfavorites>  ，更新我的收藏夹
		/// </summary>
		public static void Refresh_UI_myfavorites()
		{
			var myfavor = GameObject.FindObjectOfType<mctrl_myfavorites>();
			if (myfavor != null)
			{
				myfavor.Refresh();
			}
		}










	








		/// <summary>
		/// 家具"选中"时用到的Demo
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		static void _furniture_selectinit()
		{
			
			// RuntimeInitializeOnLoadMethod makes Unity call this once at startup, so these
			// handlers stay subscribed for the whole run. Any open control view is closed before a
			// new one is shown, so currentControlView_furniturePut holds at most one view.
			Target_UnityBoxCollider.OnAnySelectedEvent += delegate(object send,
			                                                       Target_UnityBoxCollider.SelecteEventArgs e)
			{
				if (currentControlView_furniturePut != null)
				{
					ControlView_furniturePut_Close(currentControlView_furniturePut);
					currentControlView_furniturePut = null;
				}
				
				currentControlView_furniturePut = ControlView_furniturePut_Show(e.selected.transform, Camera.main);


				// Objects tagged PreSetFurniture get only the control view and outline; every
				// other selection also gets reference lines and a bounding box.
				if (!e.selected.gameObject.tag.Equals(ObjectTag.PreSetFurniture))
				{
					Debug.Log("选中的是自己添加的家具。");
					// Reference line errors are logged and swallowed, so the bounding box and
					// outline below are still applied.
					try
					{
						if (SampleHouse3D_GetLastCreated().SampleHouseDocument != null)
						{

							//给选中的家具绘制参考线
							GarlaRia.ReferenceLine.MeasureGameObject(e.selected.gameObject,
							                                                      SampleHouse3D_GetLastCreated().SampleHouseDocument);
						}
					}
					catch (Exception ex)
					{
						Debug.LogError(ex.ToString());
					}

					BoundingBox.Show(e.selected.GetComponent<BoxCollider>());
				}
				else
				{
					Debug.Log("选中的是预设的家具");
				}
				EffectManager.AddOutLineEffect(e.selected.gameObject, Color.yellow);

				Debug.Log("AddOutLineEffect");
			};


		
			Target_UnityBoxCollider.OnAnyDeSelectedEvent += delegate(object send,
			                                                         Target_UnityBoxCollider.SelecteEventArgs e)
			{
				// Closing the view also clears every selection through
				// ControlView_furniturePut_Close.
				ControlView_furniturePut_Close(currentControlView_furniturePut);
				currentControlView_furniturePut = null;
				// Clear is attempted even for preset furniture, which never drew lines; a failure
				// only logs a message.
				try
				{
					//给选中的家具绘制删除参考线
					GarlaRia.ReferenceLine.Clear();
				}
                catch (Exception)
                {
                    Debug.Log("取消参考线");
                }

                


				EffectManager.RemoveOutLineEffect(e.selected.gameObject);
				// Preset furniture has no box, and Hide does nothing when the collider has no
				// entry.
				BoundingBox.Hide(e.selected.GetComponent<BoxCollider>());
				Debug.Log("RemoveOutLineEffect");
			};

			// This event closes the view, and with it the selections, but does not itself remove
			// outlines or bounding boxes.
			PelteVio.PelteVio.RegisterEvent(ConstEventName.UnSelectProduct, delegate(object arg)
				{
					
					if (currentControlView_furniturePut != null)
					{
						ControlView_furniturePut_Close(currentControlView_furniturePut);
						currentControlView_furniturePut = null;
					}
				});
		
		}



		/// <summary>
		/// Shared by the three handlers above; null whenever no control view is open.
		/// </summary>
		static ControlView_furniturePut currentControlView_furniturePut = null;
		/// <summary>
		/// 显示 家具控制器 的 view，然后他会自己将自己移动到 目标物体 的上端
		/// </summary>
		public static ControlView_furniturePut ControlView_furniturePut_Show(Transform target, Camera looker)
		{
		
			Debug.Log("GameObject is Selected: " + target.gameObject.name);
        
            var cvfp = UIView.ControlView_furniturePut.Show(target, looker);
			return cvfp;
		} 

		public static void ControlView_furniturePut_Close(ControlView_furniturePut view)
		{
			// A null view is ignored, so callers may pass the field even when nothing is open; in
			// that case selections are not cleared either.
			if (view == null)
			{
				return;
			}
			// Each step has its own try, so a failure destroying the view still lets the selection
			// be cleared; exceptions from both steps are discarded.
			try
			{
				UnityEngine.GameObject.Destroy(view.gameObject);
			}
			catch (Exception)
			{
			}
			try
			{
				Target_UnityBoxCollider.ClearAllSelected();
		
			}
			catch (Exception)
			{
			}


		}


		#region MessageBox

		/// <summary>
		/// 显示一个有标题的消息弹窗，如果当前的 mainCanvas 不是 excited 状态，那么这个弹窗会自动消失
		/// <code>
		/// Api.MessageBox_Show("hello", "提示",   
		///                delegate { UnityEngine.MonoBehaviour.print("ok");}, 
		///                delegate { UnityEngine.MonoBehaviour.print("cancel");}, 
		///                delegate { UnityEngine.MonoBehaviour.print("close");} );
		/// </code>
		/// </summary>
		/// <param name="message"></param>
		/// <param name="title"></param>
		/// <param name="onOK"></param>
		/// <param name="onCancel"></param>
		/// <param name="onClose"></param>
		/// <returns></returns>
		public static MessageBoxView MessageBox_Show(string message, string title = "提示", Action onOK = null, Action onCancel = null, Action onClose = null )
		{
            // A missing EventSystem is only logged; the box is still created and returned.
            if (UnityEngine.EventSystems.EventSystem.current == null)
            {
                
                Debug.Log(("当前场景没有  EventSystem,   MessageBoxView  将无法正常工作"));
            }

			var mb =  MessageBoxView.Show(message, title, onOK, onCancel, onClose);
			return mb;
		}

		/// <summary>
		/// 同上，只不过阻止了玩家和后面的  canvas  交互，只能交互当前的 canvas
		/// </summary>
		public static MessageBoxView MessageBox_ShowModal(string message, string title = "提示", Action onOK = null, Action onCancel = null, Action onClose = null)
		{
            if (UnityEngine.EventSystems.EventSystem.current == null)
            {

                Debug.Log(("当前场景没有  EventSystem,   MessageBoxView  将无法正常工作"));
            }


			var mb = MessageBoxView.ShowModal(message, title, onOK, onCancel, onClose);
			return mb ;
		} 
		#endregion



		/// <summary>
		/// 显示一个仅有消息提示的视图   ex:	Api.PromptBoxView_Show( "你好呀");
		/// </summary>
		public static PromptBoxView PromptBoxView_Show(string message, float lifetime = 2f, RectTransform rectTransform = null)
		{		 
			var mb = UIView.PromptBoxView.Show(message, lifetime , rectTransform);
		
			return mb;
		}


		#region mui_furniture_infoview 家具信息固定在 ui 上面，而不能再世界坐标系里面，这样不论在场景内部移动家具，该 UI 都不会移动
		/// <summary>
		/// 提示一个信息在屏幕左边的某个地方，取决于你传的坐标。
		/// </summary>
		/// <param name="pos">Position.</param>
		public static mui_furniture_infoview mui_furniture_infoview_show_leftdown(Vector2 pos)
		{		
			return mui_furniture_infoview.ShowLeftDown(pos);
		}

		/// <summary>
		/// 提示一个信息在屏幕右边的某个地方，取决于你传的坐标。
		/// </summary>
		public static mui_furniture_infoview mui_furniture_infoview_show_rightdown(Vector2 pos)
		{			
			return mui_furniture_infoview.ShowRightDown(pos);
		}

		public static mui_furniture_infoview mui_furniture_infoview_show_rightup(Vector2 pos)
		{			
			return mui_furniture_infoview.ShowRightUp(pos);
		}
		#endregion





		#region SnapShot


		/// <summary>
		/// 截屏并保存到设备中。
		/// </summary>
		/// <param name="_onFinished">完成回调</param>
		/// <param name="_onCancel"> 取消按钮回调 </param>
		/// 
		public static void SnapShot(Action _onFinished = null, Action _onCancel = null)
		{
			// The panel is loaded under NormalUICanvas and activated before its manager receives
			// the callbacks.
			GameObject obj = GalbevelUIManager.Instance.LoadUI("SaveImagePanel", GalbevelUIManager.Instance.NormalUICanvas.transform);
			obj.SetActive(true);
			SaveImagePanelManager sipm = obj.GetComponent<SaveImagePanelManager>();
			sipm.EnableSaveImageUI(_onFinished, _onCancel);
		}
		#endregion



	}



}





public class BoundingBox : MonoBehaviour
{

    /// <summary>
    /// One box per collider: Show adds the entry, and Hide or the box's own OnDestroy removes it.
    /// </summary>
    static Dictionary<BoxCollider ,BoundingBox> dictInstance = new Dictionary<BoxCollider, BoundingBox>();
    public static BoundingBox Show(BoxCollider target)
    {
        // The prefab is loaded from Resources on every call rather than kept between calls.
        var prefab=Resources.Load<BoundingBox>("BoundingBox/BoundingBox");
        var instance = Instantiate(prefab);

        instance.name = "BoundingBox-" + target.name;
        instance.transform.SetParent(target.transform);
        // Parenting first makes scale and position local to the collider. A collider of size (1,
        // 2, 1) gives a box scaled (1, 2, 1) at local (0, 1, 0), half its height above the
        // collider object's origin; the collider's center offset is not used.
        instance.transform.localScale = target.size;
        instance.transform.localPosition=new Vector3(0,target.size.y/2);
        instance.transform.localRotation=Quaternion.identity;

        // Dictionary.Add throws if this collider already has an entry, so Hide must run before the
        // same collider is shown again.
        dictInstance.Add(target,instance);
        return instance;
    }



    public static void Hide(BoxCollider target)
    {
        if (dictInstance.ContainsKey(target))
        {
            // The entry is removed at once while Destroy takes effect at the end of the frame, so
            // the box's OnDestroy later finds nothing to remove.
            Destroy(dictInstance[target].gameObject);
            dictInstance.Remove(target);
        }
        
        
    }


    void OnDestroy()
    {
        BoxCollider boxc=null;
        // Searches by value because the box does not store its collider. This covers boxes
        // destroyed with their parent collider object rather than through Hide.
        foreach (var kv in dictInstance)
        {
            if (kv.Value == this)
            {
                boxc = kv.Key;
            }
        }
        if (boxc != null)
        {
            // Removal waits until after the loop because changing a Dictionary while enumerating
            // it throws.
            dictInstance.Remove(boxc);
        }       
    }
}
