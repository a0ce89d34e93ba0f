using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using GalbeZo;
using MaterialUI;
using ElraNix;
using MelviVex;
using MelviVex._jsonData;
using TorlaDex;
using UnityEngine.Networking;
#endif

namespace DraveVex
{
    public static class ButtonEx
    {
        public static void SetButtonProgress(this Button button, float progress,Image.FillMethod fillmethod = Image.FillMethod.Horizontal)
        {
            button.image.type = Image.Type.Filled;
            button.image.fillMethod = fillmethod;
            button.image.fillOrigin = 0;
            button.image.fillAmount = progress;
        }
    }

#if UNITY_EDITOR || UNITY_STANDALONE_WIN
    public class mctrl_SearchSampleFromHouse_details : MonoBehaviour
    {
        public Button decorationButton;
        DownloadProgressBar m_pDownloadProgressBar;
        MCtrlDownloadScene m_pMCtrlDownloadScene;

        JsonHouseType house;
        JsonSampleHouse samplehouse;

        void Init()
        {

            m_pDownloadProgressBar = MonoBehaviourExtension.GetAddComponent<DownloadProgressBar>(decorationButton);
            m_pMCtrlDownloadScene = MonoBehaviourExtension.GetAddComponent<MCtrlDownloadScene>(decorationButton);
        }

        IEnumerator Load_AssetbandleScene(string asseturl, string jsonhouse = null)
        {

            yield return null;
            decorationButton.SetButtonProgress(0);

            if (asseturl.StartsWith("http://") == false)
                asseturl = GalbevelRoomConfig.runurl_domainName_vroom + asseturl;

            WWW www = WWW.LoadFromCacheOrDownload(asseturl, 0);

            while (www.isDone == false)
            {
                yield return new WaitForSeconds(0.1f);
                decorationButton.SetButtonProgress(www.progress);

                if (www.error != null)
                {
                    Debug.LogError("www 加载assetbandle 出错 assetrul=" + asseturl);
                    yield break;
                }
            }

            decorationButton.SetButtonProgress(1);
        }

        void LoadAssetbundleScene()
        {
            if (HouseDesignManager.instance != null)
            {
            }
        }

        IEnumerator Load_Json2DScene(string json2d, string jsonhouse = null)
        {
            yield return null;
            decorationButton.SetButtonProgress(0);
            decorationButton.SetButtonProgress(1);
        }

        IEnumerator Load_Json3DScene(string json3d, string jsonhouse = null)
        {
            yield return null;
            decorationButton.SetButtonProgress(0);
            decorationButton.SetButtonProgress(1);
        }

        public void SetHouseData(JsonHouseType house, JsonSampleHouse samplehouse = null)
        {
            this.house = house;
            this.samplehouse = samplehouse;

            ElraNix.DataNotConfuser.HouseDesignContent content = ElraNix.DataNotConfuser.HouseDesignContent.GetHouseDesignContent(house, samplehouse);
            m_pMCtrlDownloadScene.setDownloadData(content,true);
        }

        // Check if real 3D house design files present and other house design details
        bool can_quzhuangxiu()
        {
            if (samplehouse != null)
            {
                if (!string.IsNullOrEmpty(samplehouse.samplehouse_3DJson))
                {
                    return true;
                }
                else
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.WindowsPlayer:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                return true;
                            break;
                        case RuntimePlatform.WindowsEditor:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                return true;
                            break;

                        case RuntimePlatform.IPhonePlayer:
                            if (!string.IsNullOrEmpty(house.asset_ios))
                                return true;
                            break;

                        case RuntimePlatform.Android:
                            if (!string.IsNullOrEmpty(house.asset_android))
                                return true;
                            break;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(house.house_2Djson))
                {
                    return true;
                }
                else
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.WindowsPlayer:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                return true;
                            break;
                        case RuntimePlatform.WindowsEditor:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                return true;
                            break;

                        case RuntimePlatform.IPhonePlayer:
                            if (!string.IsNullOrEmpty(house.asset_ios))
                                return true;
                            break;

                        case RuntimePlatform.Android:
                            if (!string.IsNullOrEmpty(house.asset_android))
                                return true;
                            break;
                    }
                }
            }
            return false;
        }
        void try_load_scenes()
        {
            if (samplehouse != null)
            {
                if (!string.IsNullOrEmpty(samplehouse.samplehouse_3DJson))
                {
                    StartCoroutine(Load_Json3DScene(samplehouse.samplehouse_3DJson));
                }
                else
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.WindowsPlayer:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                StartCoroutine(Load_AssetbandleScene(house.asset_win));
                            break;
                        case RuntimePlatform.WindowsEditor:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                StartCoroutine(Load_AssetbandleScene(house.asset_win));
                            break;

                        case RuntimePlatform.IPhonePlayer:
                            if (!string.IsNullOrEmpty(house.asset_ios))
                                StartCoroutine(Load_AssetbandleScene(house.asset_ios));
                            break;

                        case RuntimePlatform.Android:
                            if (!string.IsNullOrEmpty(house.asset_android))
                                StartCoroutine(Load_AssetbandleScene(house.asset_android));
                            break;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(house.house_2Djson))
                {
                    StartCoroutine(Load_Json2DScene(house.house_2Djson));
                }
                else
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.WindowsPlayer:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                StartCoroutine(Load_AssetbandleScene(house.asset_win));
                            break;
                        case RuntimePlatform.WindowsEditor:
                            if (!string.IsNullOrEmpty(house.asset_win))
                                StartCoroutine(Load_AssetbandleScene(house.asset_win));
                            break;

                        case RuntimePlatform.IPhonePlayer:
                            if (!string.IsNullOrEmpty(house.asset_ios))
                                StartCoroutine(Load_AssetbandleScene(house.asset_ios));
                            break;

                        case RuntimePlatform.Android:
                            if (!string.IsNullOrEmpty(house.asset_android))
                                StartCoroutine(Load_AssetbandleScene(house.asset_android));
                            break;
                    }
                }

                Debug.Log("没有可以下载   萌舍户型");
            }
        }

        void Start()
        {
            Init();
        }
    }
#endif
}
