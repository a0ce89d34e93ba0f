/*
 * Replaces the base layouts with one button and one text label. The label shows a start caption, a
 * live percentage during the download, or an enter caption once the bundle is ready, and the same
 * button switches between starting the download and loading the scene. The base SetLoadingStateUI
 * calls these overrides, so the base download flow stays unchanged.
 */
using UnityEngine;
using System.Collections;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;

namespace ElraNix
{
	public class HouseDesignDownloadState2 : HouseDesignDownloadState
	{
		[SerializeField]
		private Text mDownloadStateText;
		[SerializeField]
		private Button mDownloadButton;

		public override void NotStartStateFunc()
		{
			// The progress image is hidden and reset so a retry after a failed download starts
			// from an empty bar.
			mDownloadProgressImage.gameObject.SetActive (false);
			mDownloadProgressImage.fillAmount = 0;
			mDownloadStateText.text = "下载户型";
			//添加开始加载事件
			mDownloadButton.onClick.RemoveAllListeners ();
			mDownloadButton.onClick.AddListener (onClickDownloadSceneData);
			m_IsLoadScene = false;
		}

		public override void LoadingStateFunc()
		{
			//1. 下载按钮可见
			mDownloadButton.gameObject.SetActive (true);
			//2. 移除按钮单击事件
			mDownloadButton.onClick.RemoveAllListeners ();
			//3. 场景进度条显示
			mDownloadProgressImage.fillAmount = 0;
			// The label starts at 0% and is overwritten by the tracking coroutine on each poll,
			// while the button has no listener during the download.
			mDownloadStateText.text = "0%";
			mDownloadProgressImage.gameObject.SetActive (true);
			//4. 更新下载  更新进度条
			StartCoroutine (trackLoadingProgress (m_Abs_Url));
			m_IsLoadScene = false;
		}

		public override void LoadedStateFunc()
		{
			//场景下载进度条可见并填满
			mDownloadProgressImage.gameObject.SetActive (true);
			mDownloadProgressImage.fillAmount = 1;
			mDownloadStateText.text = "进入设计";
			//场景载入按钮添加单击事件
			mDownloadButton.onClick.RemoveAllListeners ();
			mDownloadButton.onClick.AddListener (onClickLoadScene);
			m_IsLoadScene =true;
		}

		public override IEnumerator trackLoadingProgress(string _abs_url)
		{
			yield return null;
			while (HouseDesignManager.instance.IsSceneBundleAvaible (_abs_url) == LoadingState.Loading)
			{
				//获取进度
				float progress = HouseDesignManager.instance.mModelManager.getDownloadProgress (_abs_url);
				// "P" formats the fraction as a percentage in the current culture, so 0.5 shows as
				// fifty percent with two decimals.
				mDownloadStateText.text = progress.ToString ("P");
				yield return new WaitForSeconds (0.05f);
				//设置进度条数值
				mDownloadProgressImage.fillAmount = progress;
			}
			m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(m_Abs_Url);
			SetLoadingStateUI (m_LoadingState);
		}

		public void HideDownloadButton()
		{
			// The button stays visible while the bundle is downloading so the progress text
			// remains on screen; with no URL set, it is hidden without asking the manager.
			if (m_Abs_Url != null && HouseDesignManager.instance.IsSceneBundleAvaible (m_Abs_Url) == LoadingState.Loading)
			{
				return;
			}
			mDownloadButton.gameObject.SetActive (false);
		}

		public void DisplayDownloadButton()
		{
			mDownloadButton.gameObject.SetActive (true);
		}
	}
}
