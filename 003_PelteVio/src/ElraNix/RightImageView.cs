/*
 * Shows one effect image in a side list. It loads the image from the data's url and reveals delete
 * and set-as-cover buttons with an outline while the pointer is over it. Delete removes the item
 * from the ImageList singleton; set-as-cover starts an APIConnection coroutine for the image id. A
 * separate coroutine calls the server delete and, depending on the returned code, shows a snackbar
 * and removes the item from ImageList and from HouseDesignManager's effect image dictionary.
 */
using UnityEngine;
using System.Collections;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;
using MaterialUI;
using UnityEngine.Events;

namespace ElraNix
{


    namespace ImageList
    {
        public class RightImageView : BaseImageView
        {

            [SerializeField]
            private Button mSetAsCoverImageButton;

            [SerializeField]
            private Button mDeleteButton;

            [SerializeField]
            private ImageLoader mImageLoader;

            [SerializeField]
            private string mImageId;

            [SerializeField]
            private Outline mOutLine;


            /// <summary>
            /// Set in SetData only for RightEffectImageData; both button handlers read its id, so
            /// they expect SetData to have received such data first.
            /// </summary>
            private RightEffectImageData mRightEffectImageData;

            // Use this for initialization
            void Start()
            {
                mDeleteButton.onClick.AddListener(OnClickRemoveImage);
                mSetAsCoverImageButton.onClick.AddListener(SetCoverImage);
            }

            /// <summary>
            /// Other BaseImageData types only reach the base class; the view's visibility and image
            /// stay as they were.
            /// </summary>
            public override void SetData(BaseImageData _data)
            {
                base.SetData(_data);

                if (_data is RightEffectImageData)
                {
                    mRightEffectImageData = _data as RightEffectImageData;
                    gameObject.SetActive(true);

                    if (mImageLoader == null)
                    {
                        // An ImageLoader is added to this GameObject when none is assigned, so a
                        // loader exists before loadImage is called.
                        mImageLoader = GameObjectExtension.GetAddComponent<ImageLoader>(gameObject);
                    }

                    mImageLoader.loadImage((_data as RightEffectImageData).url);

                    // Hover controls start hidden; OnPointerEnter and OnPointerExit toggle them.
                    mDeleteButton.gameObject.SetActive(false);
                    mSetAsCoverImageButton.gameObject.SetActive(false);
                    mOutLine.enabled = false;
                }

            }

            public void OnPointerExit()
            {
                mDeleteButton.gameObject.SetActive(false);
                mSetAsCoverImageButton.gameObject.SetActive(false);
                mOutLine.enabled = false;
            }

            public void OnPointerEnter()
            {
                mDeleteButton.gameObject.SetActive(true);
                mSetAsCoverImageButton.gameObject.SetActive(true);
                mOutLine.enabled = true;
            }

            private void OnClickRemoveImage()
            {
                RemoveEffectImage(mRightEffectImageData.id);
            }

            private void SetCoverImage()
            {
                // The coroutine runs on this component, so it stops if this GameObject is
                // deactivated or destroyed.
                StartCoroutine(APIConnection.instance.SetCoverImage(mRightEffectImageData.id));
            }

            //删除效果图
            public void RemoveEffectImage(string _effect_id)
            {
                // Only the local list entry is touched: the item removed is the stored data, and
                // _effect_id appears only in the log.
                if (ImageList.Instance != null)
                {
                    Debug.Log("删除 Effect Image id: " + _effect_id);
                    ImageList.Instance.RemoveImageData(mRightEffectImageData);
                }
            }

            //删除效果图
            private IEnumerator RemoveEffectImageThread(string _effect_id)
            {
                PreUIData _preUIData = new PreUIData();
                yield return StartCoroutine(APIConnection.instance.RemoveEffectImageThread(_effect_id, _preUIData));
                // Branches on the code string the API writes into PreUIData: "1001" removes the
                // item locally and from the dictionary, which is keyed by url; "1003" and any
                // other code only show a snackbar.
                if (_preUIData.code.Equals("1001"))
                {
                    SnackbarManager.Show("删除效果图成功", .5f, new Color(0, 0, 0, 1), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                    {
                        Debuger.Log("Action clicked");
                    });

                    if (ImageList.Instance != null)
                    {
                        ImageList.Instance.RemoveImageData(mRightEffectImageData);
                    }

                    if (HouseDesignManager.instance != null
                        && HouseDesignManager.instance.m_EffectImage_Dict != null
                        && HouseDesignManager.instance.m_EffectImage_Dict.Count != 0
                        && HouseDesignManager.instance.m_EffectImage_Dict.ContainsKey(mRightEffectImageData.url))
                    {
                        HouseDesignManager.instance.m_EffectImage_Dict.Remove(mRightEffectImageData.url);
                    }
                }
                else if (_preUIData.code.Equals("1003"))
                {
                    SnackbarManager.Show("Oops,封面图片不能删除哦！", .5f, new Color(0, 0, 0, 1), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                    {
                        Debuger.Log("Action clicked");
                    });
                }
                else
                {
                    SnackbarManager.Show("Oops,图片删除失败！", .5f, new Color(0, 0, 0, 1), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                    {
                        Debuger.Log("Action clicked");
                    });
                }
                yield return null;
            }
        }
    }
}
