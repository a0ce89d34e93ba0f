/*
 * Lets the user pick an image file through a native open dialog and shows it under the drawing.
 * InsertPicture starts IEInsertPicture, which loads the file with WWW and frees the previous
 * texture. It then sizes the rect at 1/100 of the pixel size, applies the stored alpha, opens the
 * alpha settings UI and fits the camera; on a load error it returns to editor mode. Later alpha
 * changes arrive through the ChangeCopyPictureAlpha event registered in Start.
 */
using System.Collections;
using System.Runtime.InteropServices;
using FrameWork.General.System;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
	/// <summary>
	/// Full-screen underlay for a reference picture loaded from disk; alpha is kept in sync with
	/// MiaoDraw2DConfig.CopyPictureAlpha.
	/// </summary>
	public class GalbevelDrawToolRulerPicture : MonoBehaviour
	{
	
		public static GalbevelDrawToolRulerPicture s_instance;

		[SerializeField]
		private float m_nLWhiteSpace;

		[SerializeField]
		private float m_nRWhiteSpace;

		[SerializeField]
		private float m_nTWhiteSpace;

		[SerializeField]
		private float m_nBWhiteSpace;

		[SerializeField]
		private  RawImage m_pRawImage;

		[SerializeField]
		private  RectTransform m_pRectTransfrom;

		private Texture m_pLoadedTexture;

		public static GalbevelDrawToolRulerPicture instance
		{
			get 
			{
				if (!s_instance)
				{
					Debuger.LogError("error: no find instance of GalbevelDrawToolInsertPicture");
					return null;
				}
				return s_instance;
			}
		}

		void Awake()
		{
			s_instance = this;
			// The image stays fully transparent until a picture has loaded and SetAlpha runs.
			m_pRawImage.color=new Color(1,1,1,0);
		}

		public void InsertPicture()
		{
			m_pRawImage.color=new Color(1,1,1,0);
			gameObject.SetActive(true);

            OpenFileName ofn = new OpenFileName();

            ofn.structSize = Marshal.SizeOf(ofn);
            ofn.filter = "All Files\0*.*\0\0";
            // The dialog writes the chosen path into this 256-character buffer and the name into
            // the 64-character one. maxFile and maxFileTitle must match those lengths.
            ofn.file = new string(new char[256]);
            ofn.maxFile = ofn.file.Length;
            ofn.fileTitle = new string(new char[64]);
            ofn.maxFileTitle = ofn.fileTitle.Length;
            ofn.initialDir = Application.dataPath;//默认路径
            ofn.title = "Open Project";
            ofn.defExt = "JPG";
            //注意 一下项目不一定要全选 但是0x00000008项不要缺少
            ofn.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;//OFN_EXPLORER|OFN_FILEMUSTEXIST|OFN_PATHMUSTEXIST| OFN_ALLOWMULTISELECT|OFN_NOCHANGEDIR

            if (DllTest.GetOpenFileName(ofn))
            {
                //打开并加载文件
				string path = "file://" + ofn.file;
				StartCoroutine (IEInsertPicture (path));
            }
       	}

		void Start()
		{
			PelteVio.RegisterEvent (ConstEventName.ChangeCopyPictureAlpha, OnSetAplpha);

		}

		private IEnumerator IEInsertPicture(string path)
		{
			WWW www = new WWW(path);
			yield return www;

			if (www.error != null)
			{
				Debuger.LogError("加载图片错误"+www.error);
				www.Dispose();
				GalbevelDraw2DManage.SetModeSum(ModeSum.editor);
				yield break;
			}

            Texture tex = www.texture;

            // The old texture is destroyed before it is replaced, so repeated inserts don't keep
            // earlier textures in memory.
            if (m_pLoadedTexture != null)
            {
                Destroy(m_pLoadedTexture);
            }
            m_pLoadedTexture = tex;
            m_pRawImage.texture = tex;
            // Example: a 1920 by 1080 image becomes 19.2 by 10.8 units.
            m_pRectTransfrom.sizeDelta = new Vector2(tex.width, tex.height) / 100;
 			m_pRectTransfrom.localScale = Vector3.one;
            GalbevelDraw2DManage.modeRuler = ModeReuler.copyok;

		    Debug.Log("GalbevelDraw2dconfig.alpha :" + MiaoDraw2DConfig.CopyPictureAlpha);
		    SetAlpha(MiaoDraw2DConfig.CopyPictureAlpha);
		    LoadAlphaSettingUI();

			AdaptCamerView ();
		}

		public void SetScale(Vector2 scale)
		{
			m_pRectTransfrom.localScale = scale;
		}

		public Vector2 GetScale()
		{
			return m_pRectTransfrom.localScale;
		}

		private void OnSetAplpha(object _obj)
		{
			// The payload must be a boxed float; any other type throws InvalidCastException.
			float a = (float)_obj;
			SetAlpha (a);
		}

		public void SetAlpha(float a)
		{
			m_pRawImage.color = new Color (1, 1, 1, a);
		    // Writing the value back to the config lets the next loaded picture reuse this alpha.
		    MiaoDraw2DConfig.CopyPictureAlpha = a;
		}

		public float GetAlpha()
		{
			return m_pRawImage.color.a;
		}

		public void DeleteCopyPicture()
		{
			m_pRawImage.texture = null;
			m_pRawImage.gameObject.SetActive (false);
		}

	    public void LoadAlphaSettingUI()
	    {
	        if (GalbevelUIManager.Instance.UICanvas_JsonCanvas == null)
	        {
	            GalbevelUIManager.Instance.UICanvas_JsonCanvas = GameObject.Find("UICanvas_Json");
	        }
	        GameObject temp = GalbevelUIManager.Instance.LoadUI("PictureAlphaSettingPrefab",GalbevelUIManager.Instance.UICanvas_JsonCanvas.transform);
	        CopyPictureAlphaSettingEditor tempCopyPictureAlphaSettingEditor = temp.GetComponent<CopyPictureAlphaSettingEditor>();
	        if (tempCopyPictureAlphaSettingEditor != null)
	        {
	            tempCopyPictureAlphaSettingEditor.m_pDisplayPicturePanel.SetActive(true);
	        }
	    }

		public void AdaptCamerView()
		{
			// The picture is fitted into the screen minus the four margins, then converted to a
			// half-height for the whole screen. The camera is shifted so the picture is centered
			// in the free area. Example: with a 1000 by 800 screen, a left margin of 200 and the
			// others 0, a 19.2 by 10.8 picture is wider than the 800 by 800 area. So picHeight =
			// 19.2, SetSize gets 9.6 and the position is (-2.4, 0).
			float picWidth = m_pRawImage.rectTransform.sizeDelta.x;
			float picHeight = m_pRawImage.rectTransform.sizeDelta.y;
			float camWidth = Screen.width - m_nLWhiteSpace - m_nRWhiteSpace;
			float camHeight = Screen.height - m_nTWhiteSpace - m_nBWhiteSpace;

			if (picWidth / picHeight > camWidth / camHeight)
			{
				picHeight = (picWidth * camHeight / camWidth);
			}
			
			picHeight /= (camHeight/ Screen.height);
			
			GalbevelDraw2DCameraManage.instance.SetSize (picHeight * 0.5f);
			Vector2 pos = -new Vector2 (m_nLWhiteSpace - m_nRWhiteSpace, m_nBWhiteSpace - m_nTWhiteSpace) * 0.5f * picHeight / Screen.height ;
			
			GalbevelDraw2DCameraManage.instance.SetPostion (pos);
		}
	
	}
}
