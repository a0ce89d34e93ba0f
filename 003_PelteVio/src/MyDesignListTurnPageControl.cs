/*
 * Turns a page request into a TurnPageDesignList event that carries the page number.
 */
using UnityEngine;
using MaterialUI;
using PelteVio;

public class MyDesignListTurnPageControl : UITurnPageControl2 {

    public override void TurnToPage(int _page)
    {
        PelteVio.PelteVio.SendEvent(ConstEventName.TurnPageDesignList, _page);
    }
}
