// The login page of the first scene and the update screen's prefab: the page (UIManager.LogInPage) under the
// scene's canvas, on a canvas of its own drawn over every other, holding its script (LoginUI) with the user-name and
// password fields, the sign-in button and the message text it has wired, shown while no one is signed in; and
// "UpdateBG" (UpdateVersionUI), the screen the version check loads for an old client into UIManager's main canvas.
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void WireLogin()
        {
            Placeholders.RegisterLogin();
            UIManager ui = Object.FindObjectOfType<UIManager>();
            GameObject canvas = GameObject.Find("UICanvas");
            if (ui.m_pMainCanvas == null) ui.m_pMainCanvas = canvas;
            var page = new GameObject("LogInPage", typeof(RectTransform));
            page.transform.SetParent(canvas.transform, false);
            page.SetActive(LoginUI.userData == null);
            Fill(page.transform);
            // a canvas of its own drawn over every canvas (the details panels' one too), as it comes back over any screen
            var over = page.AddComponent<Canvas>();
            over.overrideSorting = true;
            over.sortingOrder = 100;
            LoginUI login = page.AddComponent<LoginUI>();
            // at the screen's centre, one below the other: the fields, the button, the message under them
            login.m_UserNameInput = Part<InputField>(page, "UserName");
            Place(login.m_UserNameInput.transform, new Vector2(0.5f, 0.5f), new Vector2(0, 90), new Vector2(300, 40));
            login.m_PasswordInput = Part<InputField>(page, "Password");
            Place(login.m_PasswordInput.transform, new Vector2(0.5f, 0.5f), new Vector2(0, 40), new Vector2(300, 40));
            foreach (InputField field in new[] { login.m_UserNameInput, login.m_PasswordInput }) field.gameObject.AddComponent<Image>();   // their backgrounds
            login.m_LoginButton = Part<Button>(page, "LoginButton");
            login.m_LoginButton.gameObject.AddComponent<Image>();
            Place(login.m_LoginButton.transform, new Vector2(0.5f, 0.5f), new Vector2(0, -10), new Vector2(160, 40));
            login.m_MessageText = Part<Text>(page, "Message");
            Place(login.m_MessageText.transform, new Vector2(0.5f, 0.5f), new Vector2(0, -60), new Vector2(300, 40));
            ui.LogInPage = page;
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }
    }

    public static partial class Placeholders
    {
        static bool s_loginDone;

        /// <summary>The update screen (GalbevelUIManager.LoadUI("UpdateBG")): its script, which reads the client's
        /// version only.</summary>
        public static void RegisterLogin()
        {
            if (s_loginDone) return;
            s_loginDone = true;
            GameObject update = Asset("UpdateBG");
            update.AddComponent<RectTransform>();
            update.AddComponent<UpdateVersionUI>();
            Resources.Register("Prefabs/UpdateBG", update);
        }
    }
}
