#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using MelviVex;
using MelviVex._jsonData;
using GalbeZo;
using PelteVio;
using TorlaDex;
using TorlaDex.Components;

public class mctrl_myfavorites : MonoBehaviour {

    public mui_myfavorites_view mui_myfavorites;
    public mctrl_myfavorites_samplehouse mctrl_samplehouse;
    public mctrl_myfavorites_furniture mctr_myfurniture;

	// Use this for initialization
	void Start ()
    {
        mui_myfavorites.btn_mysamplehouse.onClick.AddListener(() =>
            {
                mctrl_samplehouse.showView();
                mctr_myfurniture.hideView();
            });
        mui_myfavorites.btn_myfurniture.onClick.AddListener(() =>
            {
                mctr_myfurniture.showView();
                mctrl_samplehouse.hideView();
            });
        mctrl_samplehouse.showView();
        mctr_myfurniture.hideView();

	}

    public void Refresh()
    {
        mctrl_samplehouse.refreshui();
        mctr_myfurniture.refreshui();
    }

    public void OnDisable()
    {
        GalbevelRefreshManager.UnRegisterRefreshAction(Refresh);
    }

    public void OnEnable()
    {
        GalbevelRefreshManager.RegisterRefreshAction(Refresh);
    }
}
#endif
