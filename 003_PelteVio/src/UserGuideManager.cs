/*
 * Shows the current guide step as a UI object loaded by name and keeps only one named step on
 * screen at a time. Guide buttons call DisplayGuideUi with the name of the next step. The quit
 * events, registered in Start and removed in OnDestroy, destroy the step and its parent and store
 * the current app version under a key for that guide. The static Need methods compare that key
 * with the current version, so each guide appears again after a version change.
 */
using UnityEngine;
using System.Collections;
using System;
public class UserGuideManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start or later; a second instance
    /// overwrites it.
    /// </summary>
    public static UserGuideManager instance = null;

    /// <summary>
    /// Name of the step now shown, used to destroy it before the next step loads. It is not cleared
    /// after a guide ends.
    /// </summary>
    string currentUiName;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        PelteVio.PelteVio.RegisterEvent("UseGuide_QuitViewUI", ReceiveCompleteUserGuide_ViewUI);
        PelteVio.PelteVio.RegisterEvent("UseGuide_QuitDesignUI", ReceiveCompleteUserGuide_DesignUI);
        PelteVio.PelteVio.RegisterEvent("UseGuide_QuitPaintUI", ReceiveCompleteUserGuide_PaintUI);
    }

    public void OnDestroy()
    {
        PelteVio.PelteVio.UnregisterEvent("UseGuide_QuitViewUI", ReceiveCompleteUserGuide_ViewUI);
        PelteVio.PelteVio.UnregisterEvent("UseGuide_QuitDesignUI", ReceiveCompleteUserGuide_DesignUI);
        PelteVio.PelteVio.UnregisterEvent("UseGuide_QuitPaintUI", ReceiveCompleteUserGuide_PaintUI);
    }

    /// <summary>
    /// Calls that pass a literal null reach this overload, because C# prefers RectTransform over
    /// its base type Transform.
    /// </summary>
    public void DisplayGuideUi(string _name, RectTransform _transform)
    {
        StartCoroutine(IEDisplayGuideUi(_name, _transform));
    }

    IEnumerator IEDisplayGuideUi(string _name, RectTransform _transform)
    {
        // The step loads 0.05 s later, not in the same frame as the click that asked for it.
        yield return new WaitForSeconds(0.05f);
        if (currentUiName != null)
        {
            PelteVio.GalbevelUIManager.Instance.DestoryUI(currentUiName);
        }
        currentUiName = _name;
        GameObject _parent = PelteVio.GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", PelteVio.CanvasType.normalUICanvas);
        GameObject _obj = PelteVio.GalbevelUIManager.Instance.LoadUI(currentUiName, _parent.transform);
        if (_transform != null)
        {
            // Without a target, the step keeps the position set in its prefab.
            _obj.GetComponent<RectTransform>().position = _transform.position;
        }
        _obj.SetActive(true);
    }

    /// <summary>
    /// Places the step over a target object. The target's world position is turned into a screen
    /// point with no camera, then mapped into the guide parent's local space with Camera.current.
    /// _transform must be non-null, because its name and position are read.
    /// </summary>
    public void DisplayGuideUi(string _name, Transform _transform)
    {

        if (currentUiName != null)
        {
            PelteVio.GalbevelUIManager.Instance.DestoryUI(currentUiName);
        }
        currentUiName = _name;
        GameObject _obj = PelteVio.GalbevelUIManager.Instance.LoadUI(currentUiName, _transform);
        _obj.SetActive(true);

        Debug.LogError("父节点的名称： " + _transform.gameObject.name);

        Vector2 _globalPoint = RectTransformUtility.WorldToScreenPoint(null, _transform.position);
        Debug.LogError("获取点在屏幕上的坐标： " + _globalPoint.ToString());

        // With worldPositionStays false, the step keeps its local values when it moves under the
        // guide parent. Its anchoredPosition is then set from the mapped point.
        _obj.transform.SetParent(PelteVio.GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", PelteVio.CanvasType.normalUICanvas).transform, false);

        Vector2 _localPoint;
        RectTransform _pRectTransform = _obj.transform.GetComponent<RectTransform>();
        RectTransform _pRectParentTransform = PelteVio.GalbevelUIManager.Instance.LoadUI("UserGuideParent_ViewUI", PelteVio.CanvasType.normalUICanvas).transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_pRectParentTransform, _globalPoint, Camera.current, out _localPoint);
        _pRectTransform.anchoredPosition = _localPoint;
    }

    #region View Find UserGuide

    void ReceiveCompleteUserGuide_ViewUI(object _obj)
    {
        // Storing the version makes NeedUserGuide_ViewUI return false until the version number
        // changes.
        PlayerPrefs.SetString("UseGuide_ViewUI", ElraNix.UpdateVersionUI.m_CurVerNum);

        if (currentUiName != null)
        {
            PelteVio.GalbevelUIManager.Instance.DestoryUI(currentUiName);
        }
        PelteVio.GalbevelUIManager.Instance.DestoryUI("UserGuideParent_ViewUI");
    }

    /// <summary>
    /// Returns true when the key is missing or when the stored version differs from the current
    /// one, for example a value saved by an earlier version. Only an exact match returns false.
    /// </summary>
    public static bool NeedUserGuide_ViewUI()
    {
        if (PlayerPrefs.HasKey("UseGuide_ViewUI"))
        {
            string _localVersion = PlayerPrefs.GetString("UseGuide_ViewUI", null);
            if (_localVersion == null)
            {
                return true;
            }
            else
            {
                if (_localVersion.Equals(ElraNix.UpdateVersionUI.m_CurVerNum))
                {
                    return false;
                }
                return true;
            }
        }
        return true;
    }
    #endregion

    #region Design3D UserGuide 

    /// <summary>
    /// Same rule as NeedUserGuide_ViewUI, applied to the design guide key.
    /// </summary>
    public static bool NeedUserGuide_3DDesign()
    {
        if (PlayerPrefs.HasKey("UseGuide_DesignUI"))
        {
            string _localVersion = PlayerPrefs.GetString("UseGuide_DesignUI", null);
            if (_localVersion == null)
            {
                return true;
            }
            else
            {
                if (_localVersion.Equals(ElraNix.UpdateVersionUI.m_CurVerNum))
                {
                    return false;
                }
                return true;
            }
        }
        return true;
    }

    /// <summary>
    /// Same steps as the view guide handler, under the design key, including tearing down the
    /// shared view parent.
    /// </summary>
    void ReceiveCompleteUserGuide_DesignUI(object _obj)
    {
        Debug.Log("ReceiveCompleteUserGuide_DesignUI : Finish 3D Design UserGuide!");
        PlayerPrefs.SetString("UseGuide_DesignUI", ElraNix.UpdateVersionUI.m_CurVerNum);

        if (currentUiName != null)
        {
            PelteVio.GalbevelUIManager.Instance.DestoryUI(currentUiName);
        }
        PelteVio.GalbevelUIManager.Instance.DestoryUI("UserGuideParent_ViewUI");
    }

    #endregion

    #region PaintUI UserGuide

    /// <summary>
    /// Same rule as NeedUserGuide_ViewUI, applied to the paint guide key.
    /// </summary>
    public static bool NeedUserGuide_PaintUI()
    {
        if (PlayerPrefs.HasKey("UseGuide_PaintUI"))
        {
            string _localVersion = PlayerPrefs.GetString("UseGuide_PaintUI", null);
            if (_localVersion == null)
            {
                return true;
            }
            else
            {
                if (_localVersion.Equals(ElraNix.UpdateVersionUI.m_CurVerNum))
                {
                    return false;
                }
                return true;
            }
        }
        return true;
    }

    void ReceiveCompleteUserGuide_PaintUI(object _obj)
    {
        PlayerPrefs.SetString("UseGuide_PaintUI", ElraNix.UpdateVersionUI.m_CurVerNum);

        if (currentUiName != null)
        {
            PelteVio.GalbevelUIManager.Instance.DestoryUI(currentUiName);
        }
        PelteVio.GalbevelUIManager.Instance.DestoryUI("UserGuideParent_ViewUI");
    }

    public void DisplayUserGuide_PaintUI()
    {
        Debug.LogError("Load PaintUI UserGuide Canvas: UserGuidePaintUI_Canvas");
        // Unlike DisplayGuideUi, this does not destroy the previous step; it only replaces the
        // stored name.
        currentUiName = "UserGuidePaintUI_Canvas";
        GameObject _obj = PelteVio.GalbevelUIManager.Instance.LoadUI(currentUiName, null);
        _obj.SetActive(true);
    }
    #endregion
}
