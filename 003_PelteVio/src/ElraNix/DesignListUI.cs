/*
 * Singleton list of house designs. It supplies VirtualListUI2 with the design list URL and keeps
 * the most recently awakened instance in instance.
 */
using GalbeZo;
using MelviVex;
using ElraNix.DataNotConfuser;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    public class DesignListUI : VirtualListUI2<HouseListData>
    {
        public static DesignListUI instance;

        public void Awake()
        {
            instance = this;
        }

        public override string getLoadUrl()
        {
            return UrlManager.GetDesignListUrl();
        }
    }
}
