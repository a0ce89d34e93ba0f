/*
 * Bottom bar that shows floor area and house height and drives the 2D camera size from a slider.
 * Area refreshes on the RefRoom and CreateBlue events, and height on CreateBlue and when the user
 * enters a value. The slider follows the camera on CameraViewAdapt. OnDestroy removes the same
 * four subscriptions that Init makes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.UI
{
    public class UIGalbevelDraw2DBottom : MonoBehaviour
    {
        [SerializeField] 		Text 				        m_pAreaText;
        [SerializeField] 		Text 				        m_pHouseHightText;
        [SerializeField] 		InputField 			        m_pInputHouseHight;

        [SerializeField]        Slider                      m_pSliderView;

        void Start()
        {
            Init();
        }

        private void OnDestroy()
        {
            PelteVio.UnregisterEvent(ConstEventName.RefRoom, RefArea);
            PelteVio.UnregisterEvent("CreateBlue", RefArea);
            PelteVio.UnregisterEvent("CreateBlue", RefHouseHeight);
            PelteVio.UnregisterEvent(ConstEventName.CameraViewAdapt, AdaptCameraView);
        }

        private void Init()
        {
            m_pAreaText.text = "0.00 ㎡";
            // The initial height text is fixed at 2.80 m and does not read s_fHouseHeight.
            m_pHouseHightText.text = 2.8f.ToString("F2") + " m";

            m_pSliderView.minValue = 0.8f;
            m_pSliderView.maxValue = 12;
            m_pSliderView.value = 3f;

            PelteVio.RegisterEvent(ConstEventName.RefRoom, RefArea);
            PelteVio.RegisterEvent("CreateBlue", RefArea);
            PelteVio.RegisterEvent("CreateBlue", RefHouseHeight);
            PelteVio.RegisterEvent(ConstEventName.CameraViewAdapt, AdaptCameraView);
        }

        private void RefHouseHeight(object obj)
        {
            m_pHouseHightText.text = GalbevelDraw2DManage.s_fHouseHeight.ToString("F2") + " m";
        }

        private void RefArea(object obj)
        {
            m_pAreaText.text = GalbevelDraw2DManage.GetArea().ToString("F2") + " ㎡";
        }

        public void Click_ChagHouseHight(string hight)
        {
            // float.Parse throws on empty or non-numeric text, leaving the height unchanged. The
            // parsed value becomes the global house height, which the wall panel uses as its
            // height slider maximum.
            GalbevelDraw2DManage.s_fHouseHeight = float.Parse(hight);
            m_pHouseHightText.text = GalbevelDraw2DManage.s_fHouseHeight.ToString("F2") + " m";
        }

        public void Click_ChagCameraView(float size)
        {
            GalbevelDraw2DCameraManage.instance.SetSize(size);
        }

        public void AdaptCameraView(object obj)
        {
            Debug.Log("==== adaptCameraView!!!!");
            // The slider clamps to its range of 0.8 to 12, so a camera size of 20 shows as 12.
            m_pSliderView.value = GalbevelDraw2DCameraManage.instance.GetSize();
        }
    }
}
