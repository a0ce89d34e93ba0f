/*
 * Makes a guide marker blink while its object is active, and lets buttons show or hide it. Hiding
 * the object also stops the blink, since Unity stops a behaviour's coroutines when its object is
 * deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
namespace PelteVio.UserGuide.HouserCreate.Add
{
    public class UserGuidePaintUI_Child : MonoBehaviour
    {
        [SerializeField]
        Image m_pFlashingImage;

        void OnEnable()
        {
            // The scale is reset to visible first, because the last blink may have stopped in the
            // hidden phase with the scale still at zero.
            m_pFlashingImage.transform.localScale = Vector3.one;
            StartCoroutine(IEFlashingImage(m_pFlashingImage.gameObject, 0.8f));
        }

        IEnumerator IEFlashingImage(GameObject obj, float time)
        {
            // Each phase lasts half the period, so 0.8 gives 0.4 s hidden and then 0.4 s shown.
            time *= 0.5f;
            while (true)
            {
                yield return new WaitForSeconds(time);
                obj.transform.localScale = Vector3.zero;
                yield return new WaitForSeconds(time);
                obj.transform.localScale = Vector3.one;
            }
        }

        public void Click_ShowSelf()
        {
            gameObject.SetActive(true);
        }

        public void Click_3DButton()
        {
            gameObject.SetActive(false);
        }
    }
}
