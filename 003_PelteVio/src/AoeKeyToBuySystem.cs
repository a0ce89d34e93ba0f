/*
 * Runs a two-step purchase with the logged-in user's stored credentials: first a check request
 * with user id and token, then, only if that succeeds, a buy request with user name, password and
 * the order. Both calls block the calling thread until a reply or a timeout, and any failure
 * returns false.
 */
using LitJson;
using BestHTTP;
using ElraNix;
using ElraNix.DataNotConfuser;
using System;
using UnityEngine;


public static class AoeKeyToBuySystem
{
    private static Uri checkUri = new Uri(ElraNix.UrlManager.GetUrl_Vroom_AoeKeyBuy_check());
    private static Uri buyUri = new Uri(ElraNix.UrlManager.GetUrl_Vroom_AoeKeyBuy_buy());
    public static bool DoBuy(ElraNix.DataNotConfuser.OneKeyOrderData orderData)
    {
        var userId = LoginUI.userData.data.user_id;
        var userName = LoginUI.userData.data.user_name;
        var token = LoginUI.userData.data.token;
        var password = LoginUI.userData.data.password;
        var checkResult = Vroom_AoeKeyBuyJsonRequest_check.DoRequestDatas(checkUri, userId, token);
        if (checkResult != null && checkResult.parsed && checkResult.requested)
        {
            var buyResult = Vroom_AoeKeyBuyJsonRequest_buy.DoRequestDatas(buyUri, userName, password, orderData);
            if (buyResult != null && buyResult.parsed && buyResult.requested)
            {
                return true;
            }
        }
        return false;
    }

}
