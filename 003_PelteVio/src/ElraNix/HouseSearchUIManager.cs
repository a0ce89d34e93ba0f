using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElraNix
{
    /// <summary>
    /// The floor-plan search screen (missing from the tree; written from its callers): it keeps the user's recent
    /// searches, "city/keyword" with the newest first, in the player preferences and shows them in its recent-search
    /// texts (one RecentSearchKeyWord each); a click on one searches it again through the result screen.
    /// </summary>
    public class HouseSearchUIManager : MonoBehaviour
    {
        public static HouseSearchUIManager Instance;

        private const string RecentKeywordsKey = "HouseSearchRecentKeywords";

        [SerializeField]
        private HouseSearchResultManager mSearchResultManager;
        [SerializeField]
        private GameObject mRecentKeywordsPanel;
        /// <summary>As many recent searches are kept as there are texts.</summary>
        [SerializeField]
        private List<Text> mRecentKeywordTexts = new List<Text>();

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            LoadRecentKeywords(true);
        }

        private static List<string> GetRecentKeywords()
        {
            List<string> keywords = new List<string>();
            foreach (string keyword in PlayerPrefs.GetString(RecentKeywordsKey).Split('\n'))
            {
                if (!string.IsNullOrEmpty(keyword))
                {
                    keywords.Add(keyword);
                }
            }
            return keywords;
        }

        /// <summary>Puts the search first among the recent ones (once), dropping the oldest beyond the number of
        /// texts.</summary>
        public void SaveRecentSearchKeyword(string _city, string _keyword)
        {
            string entry = _city + "/" + _keyword;
            List<string> keywords = GetRecentKeywords();
            keywords.Remove(entry);
            keywords.Insert(0, entry);
            while (keywords.Count > Mathf.Max(mRecentKeywordTexts.Count, 1))
            {
                keywords.RemoveAt(keywords.Count - 1);
            }
            PlayerPrefs.SetString(RecentKeywordsKey, string.Join("\n", keywords.ToArray()));
        }

        /// <summary>Fills the recent-search texts; _isDisplay shows them (a text without a search stays
        /// hidden).</summary>
        public void LoadRecentKeywords(bool _isDisplay)
        {
            List<string> keywords = GetRecentKeywords();
            for (int i = 0; i < mRecentKeywordTexts.Count; i++)
            {
                bool has = i < keywords.Count;
                mRecentKeywordTexts[i].text = has ? keywords[i] : string.Empty;
                mRecentKeywordTexts[i].gameObject.SetActive(_isDisplay && has);
            }
            if (mRecentKeywordsPanel != null)
            {
                mRecentKeywordsPanel.SetActive(_isDisplay && keywords.Count != 0);
            }
        }

        /// <summary>Searches the city and keyword (a recent search clicked) in the result screen.</summary>
        public void ChangeSearchKeyword(string _city, string _keyword)
        {
            string areaId = string.Empty;
            if (CityDropdownList.mCityStrDict != null && CityDropdownList.mCityStrDict.ContainsKey(_city))
            {
                areaId = CityDropdownList.mCityStrDict[_city];
            }
            if (mSearchResultManager != null)
            {
                mSearchResultManager.LoadSearchResultUI(_city, _keyword, areaId);
            }
        }
    }
}
