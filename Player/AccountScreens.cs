// The account area's screens that the program reaches. Prefabs: the about/my-info page "mui_myinfo" (MyInfoUI: its
// version text, close and mask buttons), which the plan editor's settings menu loads (PaintUIOperation, item 1),
// the notice "NoticePrefab" (GalbevelNotice with its text), which that menu's clear-cache item and
// GalbevelNotice.DisplayNotices load, and the menu's other two screens: the about-the-app page
// "mui_AboutRalvoVikApp_Info" (mui_AboutMiaoZaiMaiApp_Info with its back button) and the feedback page
// "FeedbackPrefab" (CloseFeedbackUI, which wires nothing). The plan editor's save toolbar, an object of the editor's
// scene ("PaintHouse3") that wires itself in Start: PaintUIOperation on the editor's toolbar, with its save,
// complete, back, overwrite and save-as-new buttons (the last two hidden until save offers them) and its settings
// drop-down.
using ElraNix;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Placeholders
    {
        static partial void RegisterAccountScreens()
        {
            GameObject info = ScreenAsset(PelteVio.PathConst.MyInfoUI);
            var page = info.AddComponent<MyInfoUI>();
            Set(page, "m_CloseButton", ImageButton("m_CloseButton", info));
            Set(page, "m_MaskButton", ImageButton("m_MaskButton", info));
            Set(page, "m_pVersionText", Node<Text>("m_pVersionText", info));
            Resources.Register("Prefabs/" + PelteVio.PathConst.MyInfoUI, info);

            GameObject notice = ScreenAsset(PelteVio.PathConst.NoticePrefab);
            Set(notice.AddComponent<GalbevelNotice>(), "m_pNoticeText", Node<Text>("m_pNoticeText", notice));
            Resources.Register("Prefabs/" + PelteVio.PathConst.NoticePrefab, notice);

            GameObject about = ScreenAsset(PelteVio.PathConst.AboutUsUI);
            about.AddComponent<mui_AboutMiaoZaiMaiApp_Info>().backButton = ImageButton("backButton", about);
            Resources.Register("Prefabs/" + PelteVio.PathConst.AboutUsUI, about);
            GameObject feedback = ScreenAsset(PelteVio.PathConst.FeedbackUIPrefab);
            feedback.AddComponent<CloseFeedbackUI>();
            Resources.Register("Prefabs/" + PelteVio.PathConst.FeedbackUIPrefab, feedback);
        }
    }

    public static partial class Scenes
    {
        /// <summary>The plan editor's save toolbar (PaintUIOperation), on the editor's toolbar.</summary>
        static void SaveToolbar(Transform toolbarCanvas)
        {
            GameObject bar = Node("PaintUIOperation", toolbarCanvas);
            bar.SetActive(false);
            var toolbar = bar.AddComponent<PaintUIOperation>();
            foreach (string b in new[] { "SaveButton", "CompleteButton", "ReturnButton", "OverwriteSaveButton", "SaveAsNewButton" })
            {
                Button button = Add<Button>(b, bar.transform);
                button.gameObject.AddComponent<Image>();
                button.gameObject.SetActive(b == "SaveButton" || !b.EndsWith("SaveButton"));
                Placeholders.Set(toolbar, b, button);
            }
            Placeholders.Set(toolbar, "m_ConfigDropDown", Add<MaterialUI.MaterialDropdown>("m_ConfigDropDown", bar.transform));
            bar.SetActive(true);
        }
    }
}
