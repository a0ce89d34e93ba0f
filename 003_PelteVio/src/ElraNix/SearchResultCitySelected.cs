namespace ElraNix
{
    /// <summary>
    /// The search result screen's city choice (missing from the tree; written from its caller): the city drop-down's
    /// ProvinceCityDropdownListLoader hands the chosen city's name to the OnSelectedFromDropdown on its object, and this
    /// one searches that city with the keyword searched last, as the search screen hands a city over. The city the
    /// result screen searches already (it sets the drop-down to it) is not searched again.
    /// </summary>
    public class SearchResultCitySelected : OnSelectedFromDropdown
    {
        public override void OnSelectedString(string _str)
        {
            if (_str == HouseSearchResultManager.search_area_name) return;
            HouseSearchUIManager.Instance.ChangeSearchKeyword(_str, AppRunData.SearchKeyword);
        }
    }
}
