/*
 * Shows the detail panel for one house record and prepares its design scene download. loadDataById
 * records the id and type, plays the panel's open tween and starts a coroutine that posts the
 * user's id and token with the house id. A reply with code 1001 is parsed and, if the id still
 * matches the panel's current house, passed through setUIData to setHouseDetailsData. That method
 * fills the description and cover image, then builds or patches a HouseDesignContent from the
 * house message and hands it, with the type and id, to the download state widget. Closing reverses
 * the tween and then hides the background button.
 */
using System;
using ElraNix.DataNotConfuser;
using PelteVio;
using BestHTTP;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

namespace ElraNix
{
	[RequireComponent(typeof(OnViewModeChange))]
	public class HouseDetailPanel2 : UIInterface
	{
		/// 声明对象
		public static HouseDetailPanel2 instance;
		/// <summary>
		/// 展示轮播图的第一张图片对象
		/// </summary>
		public Image displayImage;
		/// <summary>
		/// Button文本
		/// </summary>
		public Text tileText;
		/// <summary>
		/// 文本信息
		/// </summary>
		public Text mDescriptionText;
		/// <summary>
		/// 关闭按钮
		/// </summary>
		public Button mCloseButton;
		/// <summary>
		/// 点击界面以外区域关闭页面响应
		/// </summary>
		public Button mBGImage;
		/// <summary>
		/// 户型ID
		/// </summary>
		public string m_HouseID;
		/// <summary>
		/// 请求回来的数据
		/// </summary>
		private HouseDetailsData2 m_HouseDetailsData2;
		/// <summary>
		/// 户型场景下载状态
		/// </summary>
		[SerializeField]
		private HouseDesignDownloadState mHouseDesignDownloadState;
		/// <summary>
		/// 点击页面以外区域关闭页面UI动画
		/// </summary>
		[SerializeField]
		private DOTweenAnimation mDoTweenAnimation;
		/// <summary>
		/// 户型相关信息，当前场景信息
		/// </summary>
		private HouseDesignContent m_HouseDesignContent;
		/// <summary>
		/// 图片Id
		/// </summary>
		public string m_DisplayImageId;
		/// <summary>
		/// 展示图片的Url;
		/// </summary>
		private string m_DisplayImageUrl;
		/// <summary>
		/// 当前系统的类型
		/// </summary>
		public int m_Type = 1;

		public HouseInfoType m_HouseInfoType = HouseInfoType.House;


		/// <summary>
		/// Awake this instance.
		/// </summary>
		public void Awake()
		{
			// The static instance points at the last panel to run Awake.
			instance = this;
		}
		/// <summary>
		/// 点击推荐区的物理引擎，传递ID
		/// </summary>
		public override void loadDataById(string _id, int _type = 1)
		{
			gameObject.SetActive (true);
			m_HouseID = _id;
			// Types map as 1 to House, 3 or 6 to Design, and 5 to Work; any other value logs an
			// error, keeps the previous info type and still loads.
			if (_type == 1)
			{
				m_HouseInfoType = HouseInfoType.House;
			}
			else if(_type == 3 || _type == 6)
			{
				m_HouseInfoType = HouseInfoType.Design;
			}
			else if(_type == 5)
			{
				m_HouseInfoType = HouseInfoType.Work;
			}
			else
			{
				Debuger.LogError ("请设置正确的信息类型！");
			}
			gameObject.SetActive (true);
			mBGImage.gameObject.SetActive (true);
			mDoTweenAnimation.DOPlayForward ();
			m_Type = _type;
			// Clearing the content means resetDownloadState does nothing until the new reply has
			// arrived.
			m_HouseDesignContent = null;
			/// 加载主入口数据
			StartCoroutine (loadHouseDetailsDataThread (_id));
		}

		public IEnumerator ClosePanel()
		{
			mDoTweenAnimation.DOPlayBackwards ();
			// The background is hidden only after the backwards tween has had its full duration to
			// play.
			yield return new WaitForSeconds(mDoTweenAnimation.duration);
			mBGImage.gameObject.SetActive (false);
		}

		void Start()
		{
			mCloseButton.onClick.AddListener (()=>
				{
					StartCoroutine(ClosePanel());
				});
			mBGImage.onClick.AddListener (()=>
				{
					StartCoroutine(ClosePanel());
				});
		}

		public override void resetUI()
		{
			try
			{
				// Repeats the full load for the stored id and type, logging instead of throwing on
				// failure.
				loadDataById (m_HouseID,m_Type);
			}
			catch (Exception error)
			{
				Debuger.LogError (error.ToString ());
			}
		}

		public void resetDownloadState()
		{
			if (mHouseDesignDownloadState != null && m_HouseDesignContent != null)
			{
				mHouseDesignDownloadState.SetDownloadData (m_HouseDesignContent,m_Type,m_HouseID);
			}
		}

		public override void setUIData(UIData _data)
		{
			if(_data is HouseDetailsData2)
			{
				setHouseDetailsData (_data as HouseDetailsData2);
			}
			else
			{
				Debuger.LogError ("这里输入的类型错误");
			}
		}

		/// <summary>
		/// 填充界面数据
		/// </summary>
		private void setHouseDetailsData(HouseDetailsData2 _data)
		{
			m_HouseDetailsData2 = _data;

			/// 文本信息展示
			try
			{
				// For example, an area of 89 with 3, 2 and 1 gives "89㎡ 3室2厅1卫," followed by the
				// name; any exception shows a dash placeholder instead.
				mDescriptionText.text = _data.house_mes.area +"㎡ " + _data.house_mes.shi_num + "室" + _data.house_mes.ting_num + "厅" + _data.house_mes.wei_num + "卫," + _data.house_mes.name;
			}
			catch (Exception error)
			{
				mDescriptionText.text = "-- -- -- -- -- --";
				Debuger.LogError (error.ToString ());
			}
				

			/// 设置展示大图的图片
			if(_data.house_img_effect.Count != 0)
			{
				// Only the first effect image is shown, along with its id.
				setDisplayImage (UrlManager.GetImageUrl(_data.house_img_effect [0].effect_img_big),_data.house_img_effect[0].effect_id);
			}
			// The asset URL is rewritten in place through UrlManager, so every record built below,
			// and the download widget, receives the processed URL.
			_data.house_mes.asset_win = UrlManager.GetImageUrl (_data.house_mes.asset_win);

			//户型数据，需要判断此数据是否有效
			if (_data.house_mes.house_json == null)
			{
				m_HouseDesignContent = new HouseDesignContent ();
				m_HouseDesignContent.housemessage =  _data.house_mes;
			}
			else
			{
				// The house JSON is parsed by the manager; a null result falls back to a fresh
				// content holding just the house message.
				m_HouseDesignContent =	HouseDesignManager.StaticGetHouseDesignContent (_data.house_mes.house_json);
				if (m_HouseDesignContent == null)
				{
					m_HouseDesignContent = new HouseDesignContent ();
					m_HouseDesignContent.housemessage =  _data.house_mes;
				}
				else if (m_HouseDesignContent.housemessage == null)
				{
					// a saved design's JSON holds no house message
					m_HouseDesignContent.housemessage = _data.house_mes;
				}
				else
				{
					// When the parsed JSON already has a house message, only these fields are
					// refreshed from the server reply; the rest keep their values from the JSON.
					m_HouseDesignContent.housemessage.style = _data.house_mes.style;
					m_HouseDesignContent.housemessage.shi_num = _data.house_mes.shi_num;
					m_HouseDesignContent.housemessage.ting_num = _data.house_mes.ting_num;
					m_HouseDesignContent.housemessage.wei_num = _data.house_mes.wei_num;
					m_HouseDesignContent.housemessage.chu_num = _data.house_mes.chu_num;
					m_HouseDesignContent.housemessage.area = _data.house_mes.area;
					m_HouseDesignContent.housemessage.qu_id = _data.house_mes.qu_id;
					m_HouseDesignContent.housemessage.asset_win = _data.house_mes.asset_win;
				}
			}
			// LoadScene builds the house from the plan and design records, which the house message holds here
			if (m_HouseDesignContent.jsonHouseType == null)
			{
				HouseMessage mes = _data.house_mes;
				m_HouseDesignContent.jsonHouseType = new MelviVex._jsonData.JsonHouseType { id = mes.house_id, name = mes.name, content = mes.content,
					area = mes.area, style = mes.style, outline = mes.outline, house_json = mes.house_json, house_2Djson = mes.house_2Djson,
					asset_win = mes.asset_win, win_name = mes.win_name, picture_front_cover = mes.picture_front_cover, update_time = mes.update_time };
			}
			// A sample house record is added only for design and work entries; plain house entries
			// leave it null.
			if (m_HouseDesignContent.jsonSampleHouse == null && m_HouseInfoType != HouseInfoType.House)
			{
				m_HouseDesignContent.jsonSampleHouse = new MelviVex._jsonData.JsonSampleHouse { id = _data.house_mes.house_id, name = _data.house_mes.name, house_json = _data.house_mes.house_json };
			}

			if (mHouseDesignDownloadState != null)
			{
				mHouseDesignDownloadState.SetDownloadData (m_HouseDesignContent,m_Type,m_HouseID);
			}
		}
		/// <summary>
		/// 使用Image_Utility加载图片
		/// </summary>
		/// <param name="url">图片Url.</param>
		public void setDisplayImage(string url,string display_image_id = null)
		{
			// The image id is kept when none is passed, but the URL is always replaced.
			if (display_image_id != null)
			{
				m_DisplayImageId = display_image_id;
			}
			m_DisplayImageUrl = url;
			ImageLoader imageLoader = displayImage.gameObject.GetComponent<ImageLoader> ();
			if (imageLoader != null)
			{
				// Loading happens only if the display image carries an ImageLoader; otherwise the
				// URL is just stored.
				imageLoader.loadImage (url);
			}
		}

		#region 数据传输
		/// <summary>
		/// 加载户型详情数据
		/// </summary>
		public IEnumerator loadHouseDetailsDataThread(string _id)
		{
			HTTPRequest request = new HTTPRequest(new Uri(UrlManager.GetHouseDetailsUrl()),HTTPMethods.Post);
			request.AddField ("user_id",LoginUI.userData.data.user_id);
			request.AddField ("token",LoginUI.userData.data.token);
			request.AddField ("house_id",_id);
			request.Send ();
			// The coroutine waits on the request until it finishes, then reads the body as text,
			// which is null when there is no response.
			yield return StartCoroutine (request);

			string result = request.Response != null ? request.Response.DataAsText : null;
			Debuger.Log ("resutl =》" + result);
			Debuger.Log ("Request: " + request.ToString ());
			if(result != null)
			{
				try
				{
					PreUIData predata = JsonMapper.ToObject<PreUIData> (result);

					// Every reply is first parsed as PreUIData to read its code before the full
					// parse.
					if (predata.code.Equals("1000"))
					{
						Debuger.LogError ("Error Info in HomeDetailsUI!");
					}
					else if(predata.code.Equals("1001"))
					{
						HouseDetailsJson houseListData = JsonMapper.ToObject<HouseDetailsJson>(result);
						// A reply for an older id is dropped, so a slow answer cannot overwrite a
						// panel that has since been opened for another house.
						if (_id == m_HouseID)
						{
							setUIData (houseListData.data);
						}
					}
					else if(predata.code.Equals("1002"))
					{
						
					}
					else if(predata.code.Equals("1003") || predata.code.Equals("1009"))
					{
						// Codes 1003 and 1009 send the user back to the login, while 1002 is
						// ignored.
						StaticFunction.ReLogIn ("Oops, 帐号在别处登录，请重新登录！");
					}
				}
				catch(Exception error)
				{
					// Parse failures are only logged and leave the panel as it was.
					Debuger.Log (error.ToString ());
				}
			}
			yield return null;
		}
		#endregion
		public override void refreshUI()
		{
			// Unlike resetUI, this reload has no exception guard.
			loadDataById (m_HouseID,m_Type);
		}
	}
}
