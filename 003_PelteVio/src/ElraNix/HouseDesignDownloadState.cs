/*
 * Drives the download widget for one house design scene. SetDownloadData takes the house content,
 * and setDownloadaAddress asks HouseDesignManager whether the bundle at the asset URL is missing,
 * downloading or ready. SetLoadingStateUI then turns that state into one of three button layouts.
 * A click on the download button requests the bundle and starts a coroutine that polls the manager
 * every 0.05 seconds, filling the progress image until the state leaves Loading and then
 * re-applying the final state. Once the bundle is loaded or cached, a click on the container
 * enters the design scene through the manager. The layout methods are virtual so a subclass can
 * replace them while keeping this flow.
 */
using System;
using UnityEngine;
using System.Collections;
using ElraNix.DataNotConfuser;
using PelteVio;
using UnityEngine.UI;

namespace ElraNix
{
	/// <summary>
	/// 户型场景下载状态管理器
	/// </summary>
	public class HouseDesignDownloadState : VirtualLoadingStateManager
	{
		//记录当前下载状态
		protected LoadingState m_LoadingState;
		//房源的相关信息
		protected HouseDesignContent m_HouseDesignContent;
		//记录房源编码编号
		protected int m_Type = -1;
		//房源UID
		protected string id = "-1";
		//场景的下载地址
		protected string m_Abs_Url;
		//场景的名称
		protected string m_SceneName;
		//是否加载完成
		public bool m_IsLoadScene;
		//开始下载按钮
		public GameObject m_DownloadButton;
		//场景已加载完成UI容器
		public GameObject mDownloadContainter;
		//场景下载进度条
		public GameObject m_DownloadProgressObj;
		//设计户型按钮
		public GameObject m_DesignButton;
		//场景下载进度的Image
		public Image mDownloadProgressImage;

		public override void SetLoadingStateUI(LoadingState _state)
		{
			Debug.Log ("SetLoadingStateUI!");
			m_LoadingState = _state;
			// Five states map to three layouts: a cached bundle counts as loaded, and a failed
			// download shows the start button again so the user can retry.
			switch (_state)
			{
			case DataNotConfuser.LoadingState.NotStart:
				NotStartStateFunc ();
				break;
			case DataNotConfuser.LoadingState.Loading:
				LoadingStateFunc ();
				break;
			case DataNotConfuser.LoadingState.Loaded:
				LoadedStateFunc ();
				break;
			case DataNotConfuser.LoadingState.NotLoadButCached:
				LoadedStateFunc ();
				break;
			case DataNotConfuser.LoadingState.LoadWithError:
				NotStartStateFunc ();
				break;
			}
		}
			
		public void SetDownloadData(HouseDesignContent _content,int _type,string _id)
		{
			m_HouseDesignContent = _content;
			id = _id;
			m_Type = _type;
			Debug.Log ("m_Type is " + m_Type + " name : " + m_HouseDesignContent.housemessage.name);
			//判断资源是否存在
			if (m_HouseDesignContent.housemessage.asset_win == null)
			{
				// A null asset_win leaves the URL and scene name unset and shows the start layout.
				Debug.Log ("HouseMessage = null!");
				m_LoadingState = LoadingState.NotStart;
				SetLoadingStateUI (m_LoadingState);
				return;
			}
			// win_name becomes the scene name handed to DownloadSceneBundle, and asset_win becomes
			// the URL that keys every later state query.
			setDownloadaAddress (m_HouseDesignContent.housemessage.win_name,m_HouseDesignContent.housemessage.asset_win);
		}
			
		public override void setDownloadaAddress(string _code, string _abs_url)
		{
			m_Abs_Url = _abs_url;
			m_SceneName = _code;
			//根据URL判断是否下载
			Debug.Log("Set download url : " + _abs_url);
			// An empty or whitespace-only URL is treated like a missing asset: the start layout is
			// shown without asking the manager.
			if (_abs_url == null || _abs_url.Trim().Equals(string.Empty))
			{
				m_LoadingState = DataNotConfuser.LoadingState.NotStart;
				SetLoadingStateUI(m_LoadingState);
				return;
			}
			if (HouseDesignManager.instance != null)
			{
				// The state comes from the manager, keyed by the URL, and every later refresh
				// re-queries it the same way.
				m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(m_Abs_Url);
				SetLoadingStateUI(m_LoadingState);
                Debug.Log("m_LoadingState: " + m_LoadingState.ToString());
            }
			else
			{
				Debug.LogError("HouseDesignManager.instance is null！");
				m_LoadingState = DataNotConfuser.LoadingState.NotStart;
				SetLoadingStateUI(m_LoadingState);
			}
		}
		#region LoadState 对应函数
		#region NotStartStateFunc
		public virtual void NotStartStateFunc()
		{
			//1. 开始下载按钮可见
			m_DownloadButton.SetActive (true);
			//2. 场景已加载完成UI不可见
			mDownloadContainter.SetActive (false);
			//3. 设计户型按钮不可见
			m_DesignButton.SetActive (false);
			//4. 场景下载进度条不可见
			m_DownloadProgressObj.SetActive (false);
			//5. 添加开始加载事件
			Button button = m_DownloadButton.GetComponent<Button> ();
			// Listeners are cleared first so that repeated state changes leave one handler instead
			// of stacking several per click.
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (onClickDownloadSceneData);
			m_IsLoadScene = false;
		}
		#endregion

		#region LoadingStateFunc
		/// <summary>
		/// Shown while the bundle downloads: only the container and progress bar are visible, and a
		/// polling coroutine is started here to move the bar.
		/// </summary>
		public virtual void LoadingStateFunc()
		{
			//1. 开始下载按钮不可见
			m_DownloadButton.SetActive (false);
			//2. 场景下载UI容器可见
			mDownloadContainter.SetActive (true);
			//3. 设计户型按钮不可见
			m_DesignButton.SetActive (false);
			//4. 场景进度条显示
			m_DownloadProgressObj.SetActive (true);
			//5. 更新下载  更新进度条
			StartCoroutine (trackLoadingProgress (m_Abs_Url));
			m_IsLoadScene = false;
		}
		#endregion

		#region LoadedStateFunc
		public virtual void LoadedStateFunc()
		{
			Debug.Log("LoadedStateFunc: 开始设置下载状态！");
			//1. 场景已加载完成UI可见
			mDownloadContainter.SetActive (true);
			//2. 设计户型按钮可见
			m_DesignButton.SetActive (true);
			//3. 开始下载按钮不可见
			m_DownloadButton.SetActive (false);
			//4. 场景下载进度条可见并填满
			m_DownloadProgressObj.SetActive (true);
			// The bar is forced full because a cached bundle reaches this layout without any
			// progress having been tracked.
			mDownloadProgressImage.fillAmount = 1;
			//5. 场景载入按钮添加单击事件
			Button but = mDownloadContainter.GetComponent<Button> ();
			but.onClick.RemoveAllListeners ();
			// The load-scene click goes on the container's own Button, not on the download button,
			// which this layout hides.
			but.onClick.AddListener (onClickLoadScene);
			m_IsLoadScene =true;
		}
		#endregion

		#region trackLoadingState
		public virtual IEnumerator trackLoadingProgress(string _abs_url)
		{
			// Skips one frame, so a download requested in the same frame as the coroutine start is
			// first polled on the next frame.
			yield return null;
			while (HouseDesignManager.instance.IsSceneBundleAvaible (_abs_url) == LoadingState.Loading)
			{
				//获取进度
				float progress = HouseDesignManager.instance.mModelManager.getDownloadProgress (_abs_url);
				// Progress is read before the wait and written to the bar after it, so the bar
				// trails the manager by one poll; a reading of 0.4 shows on the bar about 50 ms
				// later.
				yield return new WaitForSeconds (0.05f);
				//设置进度条数值
				mDownloadProgressImage.fillAmount = progress;
            }
            // After the loop the state is re-read and applied, which switches to the loaded layout
            // on success or back to the start layout on LoadWithError.
            m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(m_Abs_Url);
			SetLoadingStateUI (m_LoadingState);
		}
		#endregion
		#endregion
		#region Button EventListneers
		/// <summary>
		/// Ons the click download scene data.
		/// </summary>
		public void onClickDownloadSceneData()
		{
            Debug.Log("onClickDownloadSceneData!");
            // Without a URL the click does nothing, since there is no bundle to request.
            if (m_Abs_Url == null || m_Abs_Url.Trim().Equals(string.Empty))
			{
				return;
			}
			HouseDesignManager.instance.DownloadSceneBundle (m_SceneName,m_Abs_Url);
			StartCoroutine (trackLoadingProgress (m_Abs_Url));
			SetLoadingStateUI (LoadingState.Loading);
		}

		public void onClickLoadScene()
		{
			// The big house info view is destroyed before the state check, so it closes even when
			// the scene cannot be entered yet.
			GalbevelUIManager.Instance.DestoryUI ("BigHouseInfoView", 0f);
			m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible (m_Abs_Url);
			// The state is checked again at click time rather than trusting m_IsLoadScene; a
			// loaded or cached bundle enters the design scene with the stored content, type and
			// id.
			if (m_LoadingState == LoadingState.Loaded||m_LoadingState == LoadingState.NotLoadButCached)
			{
				if (m_HouseDesignContent != null)
				{
					Debug.Log ("进入到设计页面！");
					HouseDesignManager.instance.LoadScene(m_HouseDesignContent,m_Type,id);
				}
				return;
			}
			// Any other state only refreshes the layout, for example back to the start button on
			// NotStart.
			SetLoadingStateUI (m_LoadingState);
		}
		#endregion
		#region 测试的一些值
		/// <summary>
		/// Hides the buttons.
		/// </summary>
		public void HideButtons()
		{
			// Hides the download button, progress bar and container but leaves the design button
			// as it is.
			m_DownloadButton.SetActive (false);
			m_DownloadProgressObj.SetActive (false);
			mDownloadContainter.SetActive (false);
		}
			
		#endregion
	}
}
