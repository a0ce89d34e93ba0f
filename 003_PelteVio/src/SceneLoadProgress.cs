/*
 * Fills an image with a scene bundle's download progress until the bundle stops loading, then
 * hides its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElraNix.DataNotConfuser;
using ElraNix;

public class SceneLoadProgress : MonoBehaviour {

    [SerializeField]
    private Image mDownloadProgressImage;
    
    public void TrackLoadProgress(string _abs_url)
    {
        StartCoroutine(trackLoadingProgress(_abs_url));
    }

    public IEnumerator trackLoadingProgress(string _abs_url)
    {
        // If the state is not Loading after this 0.2 s wait and one more frame, the loop is
        // skipped and the object hides at once.
        yield return new WaitForSeconds(.2f);
        LoadingState m_LoadingState = LoadingState.NotStart;
        yield return null;
        while (HouseDesignManager.instance.IsSceneBundleAvaible(_abs_url) == LoadingState.Loading)
        {
            // Progress is sampled before the 0.05 s wait, so the fill shows a value about one
            // interval old.
            float progress = HouseDesignManager.instance.mModelManager.getDownloadProgress(_abs_url);
            yield return new WaitForSeconds(.05f);
            mDownloadProgressImage.fillAmount = progress;
        }
        m_LoadingState = HouseDesignManager.instance.IsSceneBundleAvaible(_abs_url);
        this.gameObject.SetActive(false);
    }
}
