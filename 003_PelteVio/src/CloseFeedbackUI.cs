/*
 * Names and registers the feedback screen for return navigation; no button is wired here.
 */
using UnityEngine;

    //意见反馈界面的
public class CloseFeedbackUI:CloseCurrentUI
{
    public override void InitUIName()
    {
        uiName = "FeedbackPrefab";
        PelteVio.MiaoUIReturnManager.AddUIName(uiName);

    }

}
