using System;
using System.Collections;
using System.Collections.Generic;
using NorreVia.EventSystems;
using NorreVia.UGUI.Effect;
using PelteVio.UI;
using TorlaDex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/* HTTP��ߺͼ���Э��ʵ�� U3D 5.4.0+ */
using BestHTTP;
using MaterialUI;

namespace TorsaNor.UI.itemview
{
	[ExecuteInEditMode]
	[AddComponentMenu("TorsaNor/UI/itemview/mui_itemview_commodity")]	// ��ק���˵�·�������������༭��������˵����У���Menu/Component/TorsaNor/UI/itemview/mui_itemview_commodity
	public class mui_itemview_commodity : GalbevelUIView
	{
		public int index;
		public Image iconview;
		public Button favoriteButton;
		public Button infoButton;

		public DragEffect dragEffect;

		public VectorImage icon_isfaved;
		public VectorImage icon_nofaved;

		private static float request_timeout = 60; // ���󳬳�ʱֵ - ��λ������
		private static float connect_timeout = 60; // �������ֵ - ��λ������
		private Sprite _loadedSprite;

		public IEnumerator _loadIcon (string _url)
		{
			yield return null;

			HTTPRequest request = new HTTPRequest (new Uri (_url));
			request.Timeout = TimeSpan.FromSeconds (request_timeout);
			request.ConnectTimeout = TimeSpan.FromSeconds (connect_timeout);
			request.DisableCache = false;
			request.Send();

			yield return StartCoroutine(request);

			HTTPResponse response = request.Response;

			switch (request.State)
			{
				// ��������Լ���ɹ�
				case HTTPRequestStates.Finished:
					if (response.IsSuccess)
					{
						Texture2D tex = response.DataAsTexture2D;

						// ͼ����Դ���Ƿ��ͼ
						if (tex == null)
						{
							iconview.sprite = Resources.Load<Sprite>("imageloaderror");
							iconview.preserveAspect = true;
							iconview.color = Color.gray;
						}
						else if (tex.width <= 8)
						{
							Destroy(tex);
							iconview.sprite = Resources.Load<Sprite>("imageloaderror");
							iconview.preserveAspect = true;
							iconview.color = Color.gray;
						}
						else
						{
							iconview.type = Image.Type.Simple;
							iconview.preserveAspect = false;
							iconview.sprite = _loadedSprite = Sprite.Create (tex, new Rect (0f, 0f, tex.width, tex.height), new Vector2 (0f, 0f));
							iconview.color = Color.white;
						}
						// �ͷŷ��ص���Դ
						response.Dispose();
					}
					else
					{
						Debuger.Log ("ImageLoader load with error!");
						iconview.sprite = Resources.Load<Sprite>("imageloaderror");
						iconview.sprite = null;
						iconview.preserveAspect = true;
						iconview.color = Color.white;
					}
					break;
				// ���������������
				case HTTPRequestStates.Error:
					Debuger.LogError("Request Finished with Error! " + request.Exception.ToString());
					break;
				// ����������ȡ��
				case HTTPRequestStates.Aborted:
					Debuger.LogWarning ("Request Aborted!, Load: " + _url);
					break;
				// ���ӳ�ʱ����
				case HTTPRequestStates.ConnectionTimedOut:
					Debuger.Log ("ImageLoader load with error!");
					iconview.sprite = Resources.Load<Sprite>("imageloaderror");
					iconview.preserveAspect = true;
					iconview.color = Color.gray;
					Debuger.LogError ("Connection Timed Out!, Load: " + _url);
					break;
				// ������ʱ����
				case HTTPRequestStates.TimedOut:
					iconview.sprite = Resources.Load<Sprite>("imageloaderror");
					iconview.preserveAspect = true;
					iconview.color = Color.gray;
					Debuger.LogError ("Processing the request Timed Out!, Load: " + _url);
					break;
			}

			request.Dispose();

			yield return null;
		}

		public void SetUIData(string iconurl, bool isFavorite=false)
		{
			SetUIData_isFavorite(isFavorite);
			StopAllCoroutines();
			Show();
			if (_loadedSprite != null)
			{
				Destroy(_loadedSprite.texture);
				Destroy(_loadedSprite);
			}
			iconview.sprite = null;
			StartCoroutine(_loadIcon(iconurl));
		}

		public void SetUIData_isFavorite(bool isFavorite=false)
		{
			icon_isfaved.gameObject.SetActive(isFavorite);
			icon_nofaved.gameObject.SetActive(!isFavorite);
		}

		public void SetUIEffect_DragerOutline(Color color)
		{
			Outline _outline = dragEffect.M_DraggingIcon.GetOrAddComponent<Outline>();
			_outline.effectColor = color;
		}

		public void SetUIEffect_Outline(Color color)
		{
			Outline _outline = gameObject.GetOrAddComponent<Outline>();
			_outline.effectColor = color;
		}

		public override void InitUI ()
		{
			base.InitUI ();

			dragEffect = iconview.gameObject.GetOrAddComponent<DragEffect>();
			// ��קЧ�����
			dragEffect.OnBeginDragEvent += (object send, UnityEventArgs<PointerEventData> args) => {
				OnBeginDrag(args);
			};
			dragEffect.OnDragEvent += (object send, UnityEventArgs<PointerEventData> args) => {
				OnDrag(args);
			};
			dragEffect.OnEndDragEvent += (object send, UnityEventArgs<PointerEventData> args) => {
				OnEndDrag(args);
			};

			// �����������ƶ��¼�
			// �ڸ�itemview�н��������ƶ��¼�
			this.OnPointerExitEvent += (object send, GalbevelUIEventArgs<PointerEventData> arges) => {
				UIFurnitureInfoPanel.Instance.Hide();
			};
		}

		// ��������Ч��
		public event EventHandler<UnityEventArgs<PointerEventData>> OnBeginDragEvent;
		public void OnBeginDrag(UnityEventArgs<PointerEventData> e)
		{
			if (OnBeginDragEvent != null)
			{
				OnBeginDragEvent(this, e);
			}
		}
		public void OnBeginDrag_Clear()
		{
			OnBeginDragEvent = null;
		}

		public event EventHandler<UnityEventArgs<PointerEventData>> OnDragEvent;
		public void OnDrag(UnityEventArgs<PointerEventData> e)
		{
			if (OnDragEvent != null)
			{
				OnDragEvent(this, e);
			}
		}
		public void OnDrag_Clear()
		{
			OnDragEvent = null;
		}

		public event EventHandler<UnityEventArgs<PointerEventData>> OnEndDragEvent;
		public void OnEndDrag(UnityEventArgs<PointerEventData> e)
		{
			if (OnEndDragEvent != null)
			{
				OnEndDragEvent(this, e);
			}
		}
		public void OnEndDrag_Clear()
		{
			OnEndDragEvent = null;
		}
	}
}
