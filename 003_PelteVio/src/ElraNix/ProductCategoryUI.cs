using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// The furniture category part of the design screen (missing from the tree; written from its callers):
    /// LoadCatagoryData asks for the furniture category tree of the signed-in user (app1/furniture/category,
    /// through CategorySystem, which keeps it for the mall's category views).
    /// </summary>
    public class ProductCategoryUI : MonoBehaviour
    {
        public void LoadCatagoryData()
        {
            if (LoginUI.userData == null || LoginUI.userData.data == null)
            {
                Debuger.LogError("ProductCategoryUI: no one is signed in");
                return;
            }
            CategorySystem.Login(LoginUI.userData.data.user_id, LoginUI.userData.data.token);
        }
    }
}
