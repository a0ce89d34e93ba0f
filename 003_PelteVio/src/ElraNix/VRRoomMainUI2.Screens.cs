using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The main screen's part that opens the other screens (missing from the tree; written from its callers): the
    /// cards open the house details panel (m_HomeDetailsUI) and the product details panel (m_ProductDetailsUI)
    /// through it, a floor-plan card the search of the sample rooms made from that plan
    /// (SearchSampleHouseByHouseId), and the settings menu signs the user out (QuitLogin).
    /// </summary>
    public partial class VRRoomMainUI2
    {
        public HouseDetailPanel2 m_HomeDetailsUI;

        public ProductDetailsUI2 m_ProductDetailsUI;

        /// <summary>Opens the panel of the sample rooms made from the floor plan house_id (mui_FamilySearch_Panel)
        /// under the main screen's prefab holder, and fills it for that plan.</summary>
        public void SearchSampleHouseByHouseId(string _house_id)
        {
            Transform holder = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.MainUI).transform;
            GameObject panel = PelteVio.GalbevelUIManager.Instance.LoadUI(PelteVio.PathConst.SearchSampleHouseByIdPrefab, holder);
            panel.SetActive(true);
            MCtrlSearchSampleFromHouse search = panel.GetComponent<MCtrlSearchSampleFromHouse>();
            if (search == null)
            {
                search = panel.AddComponent<MCtrlSearchSampleFromHouse>();
            }
            search.InitdataWithHouseId(_house_id);
        }

        /// <summary>Ends the session (the app's sign-in and the REST client's user) and shows the sign-in page.</summary>
        public void QuitLogin()
        {
            LoginUI.userData = null;
            MelviVex.AutoInterface.Logout();
            if (UIManager.instance != null && UIManager.instance.LogInPage != null)
            {
                UIManager.instance.LogInPage.SetActive(true);
            }
        }
    }
}
