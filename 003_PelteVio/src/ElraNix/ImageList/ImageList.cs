/*
 * Shows the effect images of the current design in a vertical list panel. The list is rebuilt from
 * HouseDesignManager's JsonImageList on enable, on start and after a removal, and the panel and
 * list heights are set from the image count. While the panel is enabled it listens for the
 * AddNewEffectImage event and appends each new image. Removing an image raises RemoveEffectImage
 * and rebuilds the list from the manager after 0.1 seconds. The list view fetches each displayed
 * row's entry through its item display event, and the open, close, mask and page buttons are wired
 * in Start.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.GalbevelUI.GalbevelUIComponents;
using Assets.Update_mivivia.Modules.GalbevelMinMap.Scripts;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System.Collections;
using BestHTTP;
using PelteVio;
using LitJson;
using ElraNix;
using ElraNix.DataNotConfuser;
using MelviVex._jsonData;
using UnityEngine.UI;
using DG.Tweening;

namespace ElraNix.ImageList
{
	/// <summary>
	/// 右侧的EffectImage，用于显示相关的图片信息
	/// </summary>
	public class ImageList : MonoBehaviour,IEnhancedScrollerDelegate
	{
		/// <summary>
		/// 数据
		/// </summary>
		private SmallList<BaseImageData> _data;
		/// <summary>
		/// ListView预置件
		/// </summary>

		public GalbevelUIListview_Vertical listview;
		/// <summary>
		/// 右侧的显示图片
		/// </summary>
		public EnhancedScrollerCellView RightImageViewPrefab;
		private bool isStart = false;

		public static ImageList Instance;

		private void Awake()
		{
			// The static Instance points at the last list to run Awake.
			Instance = this;
		}

		void Start()
		{
			isStart = true;
			mOpenButton.onClick.AddListener (OnClickOpenButton);
			mCloseButton.onClick.AddListener (OnClickCloseButton);
			mMaskButton.onClick.AddListener (OnClickCloseButton);
			m_NextPageButton.onClick.AddListener (OnClickNextPageButton);
			m_PreviousPageButton.onClick.AddListener (OnClickPreviousPageButton);
			// The list view is re-read from this object in Start, replacing whatever was assigned
			// in the Inspector.
			listview = gameObject.GetComponent<GalbevelUIListview_Vertical>();
			listview.OnItemDisplayEvent += Listview_OnItemDisplayEvent;

			/// 请求图片数据信息
			GetEffectImageDataList();
		}

		private void OnDestroy()
		{
		}

		private void Listview_OnItemDisplayEvent(object sender, GalbevelUIListview_Vertical.DisplayItemArgs e)
		{
			RightImageView readitem = e.gameobj.GetComponentInChildren<RightImageView>();
			// Fills the row being displayed with the entry at its index in the current data.
			readitem.SetData(_data[e.index]);
		}

		void OnEnable()
		{
			// On first activation Unity runs OnEnable before Start, so this rebuild uses the
			// Inspector's list view, and Start rebuilds again.
			GetEffectImageDataList();
			listview.Reset();
			listview.RefushUI();
			// Registration is paired with OnDisable, so new-image events are handled only while
			// the panel is enabled.
			PelteVio.PelteVio.RegisterEvent (ConstEventName.AddNewEffectImage, OnAddNewImageJson);
		}

		void OnDisable()
		{
			PelteVio.PelteVio.UnregisterEvent (ConstEventName.AddNewEffectImage, OnAddNewImageJson);
		}

		#region 数据请求
		/// <summary>
		/// 获取Item列表
		/// </summary>
		public void GetEffectImageDataList()
		{
			if(_data != null)
			{
				// The existing list is cleared rather than replaced, so the same instance is kept
				// across rebuilds.
				_data.Clear();
			}
			else
			{
				_data = new SmallList<BaseImageData>();
			}

			if (HouseDesignManager.instance == null)
			{
				// Without the manager the list stays empty and the count below is set to 0.
				Debug.LogError ("HouseDesignManager is null !");
			}
			else
			{
				foreach (JsonImage _jsonImaged in HouseDesignManager.instance.JsonImageList)
				{
					Debuger.Log ("Add New RightEffectImageData");
					_data.Add (new RightEffectImageData{ url = _jsonImaged.image_big,id = _jsonImaged.id });
				}
				/// 当数量小于等于2隐藏图标件，隐藏滑动条
				if (HouseDesignManager.instance.JsonImageList.Count <= 2)
				{
					// The page buttons are shown only for three or more images.
					buttonRoom.gameObject.SetActive (false);
				}
				else
				{
					buttonRoom.gameObject.SetActive (true);
				}

				int countNumber = HouseDesignManager.instance.JsonImageList.Count;
				// For one or two images the root is 31 units taller than the list, for example 300
				// against 269 for two images; with no images the root is 40 and the list 270.
				if (countNumber <= 2)
				{
					switch (countNumber)
					{
					case 0:
						rootLayout.preferredHeight = 40;
						listview.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 270f);
						break;
					case 1:
						rootLayout.preferredHeight = 169f;
						listview.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 138f);
						break;
					case 2:
						rootLayout.preferredHeight = 300f;
						listview.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 269f);
						break;
					}
    
				}
				else
				{
					// With three or more images, the sizes are the same 300 and 269 as for two
					// images while the mini map is active, and 428.2 and 397 otherwise.
					if (GalbevelMiniMap2D.instence.isActiveAndEnabled)
					{
						rootLayout.preferredHeight = 300;
						listview.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 269f);
					}
					else
					{
						rootLayout.preferredHeight = 428.2f;
						listview.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 397f);
					}
				}
			}

			// The count is pushed to the list view after every rebuild so it shows no rows beyond
			// the data.
			listview.Count = _data.Count;
			listview.UpdateUI();
		}

		/// <summary>
		/// 移除列表中的Item数据
		/// </summary>
		/// <param name="_mdata">M data.</param>
		public void RemoveImageData(BaseImageData _mdata)
		{
			RightEffectImageData _data2 = _mdata as RightEffectImageData;
			print ("RemoveImageData2");
			_data.Remove (_mdata);
			Debug.Log ("Remove Image Dat : " + _data2.toString ());
			//发送移除事件
			PelteVio.PelteVio.SendEvent (ConstEventName.RemoveEffectImage, _data2.id);
			// After the removal event has gone out, the list is rebuilt from the manager 0.1
			// seconds later rather than relying on the local removal alone.
			StartCoroutine (removeimage ());
		}

		IEnumerator removeimage()
		{
			yield return new WaitForSeconds (0.1f);
			GetEffectImageDataList ();
		}
		#endregion


		#region Enhanced Implementation
		/// <summary>
		/// ListView显示数据
		/// </summary>
		/// <returns>The number of cells.</returns>
		/// <param name="scroller">Scroller.</param>
		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			if (_data == null) { return 0; }

			return _data.Count;
		}
		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// Every cell has a fixed height of 117.
			return 117;
		}
		/// <summary>
		/// ListView设置数据
		/// </summary>
		/// <returns>The cell view.</returns>
		/// <param name="scroller">Scroller.</param>
		/// <param name="dataIndex">Data index.</param>
		/// <param name="cellIndex">Cell index.</param>
		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			BaseImageView resultView = null;

			if (_data[dataIndex] is RightEffectImageData)
			{
				resultView = scroller.GetCellView (RightImageViewPrefab) as RightImageView;
			}
			else
			{
				resultView = scroller.GetCellView (RightImageViewPrefab) as RightImageView;
			}
			resultView.gameObject.SetActive(true);
			resultView.SetData(_data[dataIndex]);
			return resultView;
		}
		#endregion

		/// <summary>
		/// 添加新的图片到list中
		/// </summary>
		/// <param name="_obj">_obj.</param>
		public void OnAddNewImageJson(object _obj)
		{
			JsonImage jsonImage = (JsonImage)_obj;
			RightEffectImageData _rdata = new RightEffectImageData ();
			_rdata.id = jsonImage.id;
			_rdata.url = jsonImage.image_big;
			// Updates the data and the visible list count.
			_data.Add (_rdata);
			// Appending updates the row count but does not recompute the panel heights; those
			// change only on the next full rebuild.
			listview.Count = _data.Count;
			listview.UpdateUI();
		}
             

		#region 分页

		[SerializeField]
		private Button m_NextPageButton;
		[SerializeField]
		private Button m_PreviousPageButton;

		private void ListenPageButton()
		{
			m_NextPageButton.onClick.AddListener (OnClickNextPageButton);
			m_PreviousPageButton.onClick.AddListener (OnClickPreviousPageButton);
		}

		private void OnClickNextPageButton()
		{
			listview.Next ();
		}

		private void OnClickPreviousPageButton()
		{
			listview.Forward ();
		}
		#endregion

		public RectTransform buttonRoom;
		public LayoutElement rootLayout;

		[SerializeField]
		private Button mOpenButton;
		[SerializeField]
		private Button mCloseButton;
		[SerializeField]
		private DOTweenAnimation mAnimation;
		[SerializeField]
		private Button mMaskButton;

		private void OnClickOpenButton()
		{
			// Opening shows the mask, so a click outside the panel closes it through
			// OnClickCloseButton.
			mMaskButton.gameObject.SetActive (true);
			mAnimation.gameObject.SetActive (true);
			mAnimation.DOPlayForward ();
		}

		private void OnClickCloseButton()
		{
			mMaskButton.gameObject.SetActive (false);
			// Closing hides the mask at once and plays the panel tween backwards without
			// deactivating the panel object.
			mAnimation.DOPlayBackwards ();
		}

		#region GoodGUI

		void OnGUI()
		{
		}
		#endregion
	}
}
