using MelviVex._jsonData;

namespace MelviVex
{
    /// <summary>
    /// The "my designs" requests of the REST client (missing from the tree; written from its callers): the user's
    /// floor plans and sample rooms by id, their copies, edits and deletion, and the pages of the user's designs, of the
    /// published ones and of the bought ones (search hits of value_type 2 plan / 3 sample room). Each call blocks
    /// until the server answers and returns its RequestState, the results in its out parameters.
    /// </summary>
    public static class MyDesignInterface
    {
        public static RequestState GetHouseById(out JsonHouseType housetype, JsonToken token, string id)
        {
            return HouseTypeInterface.query(out housetype, token, id);
        }

        public static RequestState GetSampleHouseById(out JsonSampleHouse samplehouse, JsonToken token, string id)
        {
            return SampleHouseInterface.query(out samplehouse, token, id);
        }

        public static RequestState AddHouse(out string id, JsonToken token, JsonHouseType housetype)
        {
            return HouseTypeInterface.add(out id, token, housetype);
        }

        public static RequestState AddSampleHouse(out string id, JsonToken token, JsonSampleHouse samplehouse)
        {
            return SampleHouseInterface.add(out id, token, samplehouse);
        }

        public static RequestState UpdateHouse(JsonToken token, string id, JsonHouseType housetype)
        {
            return HouseTypeInterface.update(token, id, housetype);
        }

        public static RequestState UpdateSampleHouse(JsonToken token, string id, JsonSampleHouse samplehouse)
        {
            return SampleHouseInterface.update(token, id, samplehouse);
        }

        public static RequestState DeleteHouse(JsonToken token, string id)
        {
            return HouseTypeInterface.delete(token, id);
        }

        public static RequestState DeleteSampleHouse(JsonToken token, string id)
        {
            return SampleHouseInterface.delete(token, id);
        }

        public static RequestState GetMyDesignList(out int allcount, out JsonSearchInfo[] infos, JsonToken token, int _startindex, int _lenth)
        {
            return SearchInterface.SearchDesign(out allcount, out infos, token, _startindex, _lenth, string.Empty);
        }

        public static RequestState GetMyPublishList(out int allcount, out JsonSearchInfo[] infos, JsonToken token, int _startindex, int _lenth)
        {
            return SearchInterface.SearchPublish(out allcount, out infos, token, _startindex, _lenth, string.Empty);
        }

        public static RequestState GetMyShopList(out int allcount, out JsonSearchInfo[] infos, JsonToken token, int _startindex, int _lenth)
        {
            return SearchInterface.SearchBuy(out allcount, out infos, token, _startindex, _lenth, string.Empty);
        }
    }
}
