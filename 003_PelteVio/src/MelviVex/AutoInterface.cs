using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MelviVex;
using MelviVex._jsonData;
using BestHTTP;

namespace MelviVex
{
    public static class AutoInterface
    {
        public static bool IsDebuging = true;

        private static string username = null;
        private static string password = null;
        public static JsonToken token = null;
        public static JsonUser user = null;

        #region 申请登陆
        /// <summary>
        /// 获取令牌
        /// </summary>
        /// <returns></returns>
        public static JsonToken GetToken()
        {

            // The log is only a warning. Execution goes on and asks for a token with whatever
            // credentials are stored, null included.
            if (username == null || password == null)
            {
                Debug.Log("无法申请令牌   请先登录");
            }
            // The token is requested at most once and then cached, until Login or Logout clears it.
            if (token == null)
            {
                AccountInterface.ClaimToken(out token, username, password);
            }
            return token;
        }
        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public static JsonUser GetUser()
        {
            if (username == null || password == null)
            {
                Debug.Log("无法获取用户信息   请先登录   当前正");
            }
            // The user is fetched lazily and cached. Login and Logout overwrite or clear this
            // cache.
            if (user == null)
            {
                AccountInterface.Login(out user, username, password);
            }
            return user;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="_username"></param>
        /// <param name="_password"></param>
        /// <returns></returns>
		public static bool Login(string _username, string _password)
        {
            username = _username;
            password = _password;
            token = null;
            var state = AccountInterface.Login(out user, _username, _password);
            if (state.Equals(RequestState.Successful))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 退出
        /// </summary>
        public static void Logout()
        {
            token = null;
            user = null;
            username = null;
            password = null;
        }


		#endregion

		#region 获取所有商品的品牌分类
		/// <summary>
		/// 获取所有商品的品牌分类
		/// </summary>
		/// <param name="key_brands">Key brands.</param>
		/// <param name="key_price_regions">Key price regions.</param>
        /// <param name="catalog"></param>
		public static void GetAllCommodityPropertyPartition(out string[] key_brands, out string[] key_price_regions, string catalog)
        {
            // The request state is discarded. On failure the out arrays hold whatever the
            // interface assigned.
            var resultState = CommodityInterface.queryall_propertypartition_bycatalog(out key_brands, out key_price_regions, GetToken(), catalog);
        }

        #endregion
        public static string[] GetAllCommodityCatalog()
        {
            int out_allcount;
            string[] out_catalogs;
			// Catalogs are fetched in a single page from index 0 with length 200. On failure an
			// empty array is returned, never null.
			RequestState requestState = CommodityInterface.queryall_catalog(out out_allcount, out out_catalogs, GetToken(), 0, 200);
            if (requestState == RequestState.Successful)
            {
                return out_catalogs;
            }
            return new string[0];
        }

        #region 用户收藏
        /// <summary>
        /// 设置商品收藏
        /// </summary>
        /// <param name="id"></param>
        /// <param name="state"></param>
        public static void SetCommodityFavoriteState(string id, bool state)
        {
            // Adding passes id as the out parameter, so the id argument is overwritten with the
            // returned value once the call returns.
            if (state)
            {
                FavoritesInterface.add(out id, GetToken(), new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.commodity, value_id = id });
            }
            else
            {
                string ui;
                int allCount;
                JsonFavoritesItem[] valueItems;
                // Removal searches this user's records by type and value id, up to 1000 entries
                // from index 0, and deletes every match found.
                FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 1000, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.commodity, value_id = id });
                foreach (var valueItem in valueItems)
                {
                    FavoritesInterface.delete(GetToken(), valueItem.id);
                }
            }
        }
        /// <summary>
        /// 获取商品的收藏状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool GetCommodityFavoriteState(string id)
        {
            string ui;
            int allCount;
            JsonFavoritesItem[] valueItems;
            // A page length of 0 is passed, so only the total count is used here. The item is
            // counted as a favourite when at least one record matches this user, type and id.
            FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 0, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.commodity, value_id = id });
            if (allCount > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 商品查询相关
        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static JsonCommodity GetCommodityInfo(string id)
        {
            JsonCommodity commodity;
            var resultState = CommodityInterface.query(out commodity, GetToken(), id);
            if (resultState == RequestState.Successful)
            {
                return commodity;
            }
            return null;
        }
        /// <summary>
        /// 通过关键字  类型   品牌   价格区间  搜索
        /// </summary>
        /// <param name="allCount">总数量</param>
        /// <param name="start">开始索引</param>
        /// <param name="lenth">每次数量</param>
        /// <param name="keyword">搜索关键字</param>
        /// <param name="catalog">限定类型</param>
        /// <param name="brand">限定品牌</param>
        /// <param name="price_region">价格区间</param>
        /// <returns></returns>
        public static JsonCommodity[] GetCommodityInfoByKeyword(out int allCount, int start, int lenth, string keyword = "", string catalog = "", string brand = null, string price_region = null)
        {
            JsonCommodity[] commodities;
            CommodityInterface.querymultiple_bykeyword(out allCount, out commodities, GetToken(), start, lenth, keyword, catalog, brand, price_region, null, null);
            return commodities;
        }


        /// <summary>
        /// Maps a page of the user's commodity favourites to their embedded commodity data. Entries
        /// keep their order and are not checked for null.
        /// </summary>
        public static JsonCommodity[] GetCommodityInfoFavorityIsTrue(out int allCount, int start, int lenth)
        {
            JsonFavoritesItem[] FavoritesItems;
            JsonFavoritesItem item = new JsonFavoritesItem()
            {
                user_id = GetUser().user_id,
                Value_Type = JsonFavoritesItem.ValueType.commodity
            };
            FavoritesInterface.querymultiple(out allCount, out FavoritesItems, GetToken(), start, lenth, item);
            List<JsonCommodity> commodities = new List<JsonCommodity>();
            foreach (var Favorite in FavoritesItems)
            {
                commodities.Add(Favorite.value_data_commodity);
            }
            return (commodities.ToArray());

        }
        /// <summary>
        /// 获取商品id
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <returns></returns>
        public static string[] GetCommodityIdInfoFavorityIsTrue(out int allCount, int start, int lenth)
        {
            JsonFavoritesItem[] FavoritesItems;
            JsonFavoritesItem item = new JsonFavoritesItem()
            {
                user_id = GetUser().user_id,
                Value_Type = JsonFavoritesItem.ValueType.commodity
            };
            FavoritesInterface.querymultiple(out allCount, out FavoritesItems, GetToken(), start, lenth, item);
            List<string> commodities = new List<string>();
            foreach (var Favorite in FavoritesItems)
            {
                commodities.Add(Favorite.value_id);
            }
            return (commodities.ToArray());

        }
        #endregion

        #region 查询产品安装信息

        #region 查询产品安装
        /// <summary>
        /// 通过id查询产品安装信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static JsonHouseType GetHouseTypeInfo(string id)
        {
            JsonHouseType houseType;
            HouseTypeInterface.query(out houseType, GetToken(), id);
            return houseType;
        }
        public static JsonHouseType GetHouseTypeInfo(JsonSampleHouse samplehouse)
        {
            JsonHouseType houseType;
            // This looks up the house type that a design was derived from, using from_id.
            var resultState = HouseTypeInterface.query(out houseType, GetToken(), samplehouse.from_id);
            return houseType;
        }
        #endregion

        #region 查询多个产品安装
        /// <summary>
        /// 通过对象匹配 查找安装
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static JsonHouseType[] GetHouseTypeInfoByMatch(out int allCount, int start, int lenth, JsonHouseType match)
        {
            JsonHouseType[] houseTypes;
            HouseTypeInterface.querymultiple(out allCount, out houseTypes, GetToken(), match, start, lenth);
            return houseTypes;
        }
        /// <summary>
        /// 通过关键字和城市匹配 查找安装
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="_keyword"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static JsonHouseType[] GetHouseTypeInfoByKeywordAndCity(out int allCount, int start, int lenth, string _keyword, JsonHouseType match)
        {
            // The province "全国" is treated as no province filter and cleared to null. This changes
            // the caller's match object in place.
            if (match.region_province != null && match.region_province.Trim().Equals("全国"))
            {
                match.region_province = null;
            }
            JsonHouseType[] houseTypes;
            HouseTypeInterface.querymultipleWithKeyword(out allCount, out houseTypes, GetToken(), start, lenth, _keyword, match, null, null, null, null);
            return houseTypes;
        }
        /// <summary>
        /// 通过关键字查找安装
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static JsonHouseType[] GetHouseTypeInfoByKeyword(out int allCount, int start, int lenth, string keyword = "")
        {
            JsonHouseType[] houseTypes;
            HouseTypeInterface.querymultiple_bykeyword(out allCount, out houseTypes, GetToken(), start, lenth, keyword);
            return houseTypes;
        }
        /// <summary>
        /// 通过关键字和对象匹配查找安装
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="_keyword"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static JsonHouseType[] GetHouseTypeInfoByKeyword(out int allCount, int start, int lenth, string _keyword, JsonHouseType match)
        {
            // This clears "全国" to null in the caller's object, the same as the keyword-and-city
            // search.
            if (match.region_province != null && match.region_province.Trim().Equals("全国"))
            {
                match.region_province = null;
            }
            JsonHouseType[] houseTypes;
            HouseTypeInterface.querymultipleWithKeyword(out allCount, out houseTypes, GetToken(), start, lenth, _keyword, match, null, null, null, null);
            return houseTypes;
        }
        /// <summary>
        /// Parameters are passed through as strings, with an empty string meaning unset. The region
        /// default is "全国", unlike the overloads above, which clear it.
        /// </summary>
        public static JsonHouseType[] GetHouseTypeInfoByKeyword_ui2(out int allCount, int _startindex, int _lenth,
            string keywords = "", string region = "全国", string street = "", string housing_estate = "",
            string area_min = "", string area_max = "",
            string room_count_min = "", string room_count_max = ""
            )
        {
            JsonHouseType[] houseTypes;
            HouseTypeInterface.querymultiple_bykeyword_ui2(out allCount, out houseTypes, GetToken(), _startindex, _lenth, keywords, region, street, housing_estate, area_min, area_max, room_count_min, room_count_max);
            return houseTypes;
        }
        #endregion

        #region 修改添加删除
        /// <summary>
        /// 添加产品安装
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string AddHouseType(JsonHouseType data)
        {
            // The record is stamped with the token's user id as owner before sending, which
            // overwrites any belong_user the caller set.
            JsonToken token = GetToken();
            data.belong_user = token.user_id;
            string id;
            var resultState = HouseTypeInterface.add(out id, GetToken(), data);
            if (resultState == RequestState.Successful)
            {
                return id;
            }
            return null;
        }
        /// <summary>
        /// 修改产品安装
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string UpdateJsonHouseType(string id, JsonHouseType data)
        {
            // Ownership is reset to the current token's user on every update.
            JsonToken token = GetToken();
            data.belong_user = token.user_id;
            var resultState = HouseTypeInterface.update(GetToken(), id, data);
            if (resultState == RequestState.Successful)
            {

                return id;
            }
            return null;
        }
        /// <summary>
        /// 删除产品安装
        /// </summary>
        /// <param name="id"></param>
        public static void DeleteHouseType(string id)
        {
            JsonToken token = GetToken();
            var resultState = HouseTypeInterface.delete(token, id);
        }
        #endregion

        #region 用户收藏
        /// <summary>
        /// 设置产品安装的收藏状态
        /// </summary>
        /// <param name="id">产品安装ID</param>
        /// <param name="state"></param>
        public static void SetHouseFavorState(string id, bool state)
        {
            if (state)
            {
                FavoritesInterface.add(out id, GetToken(), new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.housetype, value_id = id });
            }
            else
            {
                string ui;
                int allCount;
                JsonFavoritesItem[] valueItems;
                // Removal searches this user's records and deletes up to 1000 matching ones, the
                // same as commodity favourites.
                FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 1000, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.housetype, value_id = id });
                foreach (var valueItem in valueItems)
                {
                    FavoritesInterface.delete(GetToken(), valueItem.id);
                }
            }
        }
        /// <summary>
        /// 获取产品安装的收藏状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool GetHouseFavorState(string id, bool state)
        {
            string ui;
            int allCount;
            JsonFavoritesItem[] valueItems;
            // With a page length of 0, only allCount matters here.
            FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 0, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.housetype, value_id = id });
            if (allCount > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 产品安装图片相关
        /// <summary>
        /// 添加产品安装图片
        /// </summary>
        /// <param name="houseid"></param>
        /// <param name="jsonimage"></param>
        public static void AddHousePhoto(string houseid, JsonImage jsonimage)
        {
            string outid;
            HouseTypeInterface.PhotoAlbum.add(out outid, GetToken(), houseid, jsonimage);
        }
        /// <summary>
        /// 删除产品安装相册
        /// </summary>
        /// <param name="houseid"></param>
        /// <param name="jsonimage"></param>
        public static void DeleteHousePhoto(string houseid, JsonImage jsonimage)
        {
            // Deletion uses only the image id. houseid is not sent.
            HouseTypeInterface.PhotoAlbum.delete(GetToken(), jsonimage.id);
            string ui;

        }
        #endregion

        #endregion

        #region 设计图相关

        /// <summary>
        /// 获取 设计图信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static JsonSampleHouse GetSampleHouseInfo(string id)
        {
            JsonSampleHouse samplehouse;
            SampleHouseInterface.query(out samplehouse, GetToken(), id);
            return samplehouse;
        }
        /// <summary>
        /// 修改设计图主体文件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string UpdateJsonSampleHouse(string id, JsonSampleHouse data)
        {
            JsonToken token = GetToken();
            data.belong_user = token.user_id;
            data.designer_id = token.user_id;
            data.designer_name = GetUser().user_name;

			var resultState = SampleHouseInterface.update(GetToken(), id, data);
            if (resultState == RequestState.Successful)
            {
                return id;
            }
            return null;

        }

        #region 查询设计图
        /// <summary>
        /// 查询设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static JsonSampleHouse[] GetSampleHouseInfoByMatch(out int allCount, int start, int lenth, JsonSampleHouse match)
        {
            JsonSampleHouse[] samplehouses;
            SampleHouseInterface.querymultiple(out allCount, out samplehouses, GetToken(), match, start, lenth);
            return samplehouses;
        }
        /// <summary>
        /// 通过关键词搜索设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static JsonSampleHouse[] GetSampleHouseInfoByKeyword(out int allCount, int start, int lenth, string keyword = "")
        {
            JsonSampleHouse[] samplehouses;
            SampleHouseInterface.querymultiple_bykeyword(out allCount, out samplehouses, GetToken(), start, lenth, keyword);
            // Results whose from_id is empty take house_id instead, so callers can always use
            // from_id to find the source house type.
            foreach (var samplehouse in samplehouses)
            {
                if (string.IsNullOrEmpty(samplehouse.from_id))
                {
                    samplehouse.from_id = samplehouse.house_id;
                }
            }
            return samplehouses;
        }
        /// <summary>
        /// 通过产品安装ID查询设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="houseid"></param>
        /// <returns></returns>
        public static JsonSampleHouse[] GetSampleHouseInfoByHouseID(out int allCount, int start, int lenth, string houseid = "")
        {
            // The match object sets only from_id. Its other fields stay unset, so matching relies
            // on the interface ignoring them.
            JsonSampleHouse _samplehouse = new JsonSampleHouse();
            _samplehouse.from_id = houseid;

            JsonSampleHouse[] samplehouses;
            SampleHouseInterface.querymultiple(out allCount, out samplehouses, GetToken(), _samplehouse, start, lenth);

            return samplehouses;
        }
        /// <summary>
        /// 通过关键词搜索热门设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static JsonSampleHouse[] GetHotSampleHouseByKeyword(out int allCount, int start, int lenth, string keyword = "")
        {
            JsonSampleHouse[] samplehouses;
            var resultState = HotSampleHouseInterface.querymultiple_bykeyword(out allCount, out samplehouses, GetToken(), start, lenth, keyword);
            if (resultState == RequestState.Successful)
            {
                // from_id falls back to house_id only on success. On failure this returns null
                // instead of the array.
                foreach (var samplehouse in samplehouses)
                {
                    if (string.IsNullOrEmpty(samplehouse.from_id))
                    {
                        samplehouse.from_id = samplehouse.house_id;
                    }
                }
                return samplehouses;
            }
            return null;
        }
        #endregion

        #region 设计图的收藏
        /// <summary>
        /// 设置设计图收藏状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="state"></param>
        public static void SetSampleHouseFavoriteState(string id, bool state)
        {
            Debug.Log("state: " + state);
            if (state)
            {
                FavoritesInterface.add(out id, GetToken(), new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.simplehouse, value_id = id });
            }
            else
            {
                string ui;
                int allCount;
                JsonFavoritesItem[] valueItems;
                // Removal deletes every design favourite of this user with this value id, up to 1000.
                FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 1000, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.simplehouse, value_id = id });
                foreach (var valueItem in valueItems)
                {
                    FavoritesInterface.delete(GetToken(), valueItem.id);
                }
            }
        }
        /// <summary>
        /// 获取设计图的收藏状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool GetSampleHouseFavoriteState(string id)
        {
            string ui;
            int allCount;
            JsonFavoritesItem[] valueItems;
            // Only the count is read, so a page length of 0 is enough.
            FavoritesInterface.querymultiple(out allCount, out valueItems, GetToken(), 0, 0, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.simplehouse, value_id = id });
            if (allCount > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 添加删除 设计图
        /// <summary>
        /// 添加设计图
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string AddSampleHouseType(JsonSampleHouse data)
        {
            JsonToken token = GetToken();
            // Owner, designer id and designer name all come from the current session, overwriting
            // the caller's values.
            data.belong_user = token.user_id;
            data.designer_id = token.user_id;
            data.designer_name = GetUser().user_name;
            string id;
            var resultState = SampleHouseInterface.add(out id, GetToken(), data);
            if (resultState == RequestState.Successful)
            {
                return id;
            }
            return null;
        }
        /// <summary>
        /// 删除设计图
        /// </summary>
        /// <param name="id"></param>
        public static void DeleteSampleHouseType(string id)
        {
            JsonToken token = GetToken();
            var resultState = SampleHouseInterface.delete(token, id);
        }
        #endregion

        #region 设计图图片 创建删除
        /// <summary>
        /// 添加图片到相册
        /// </summary>
        /// <param name="samplehouseid"></param>
        /// <param name="jsonimage"></param>
        public static void AddSampleHousePhoto(string samplehouseid, JsonImage jsonimage)
        {
            string outid;
            SampleHouseInterface.PhotoAlbum.add(out outid, GetToken(), samplehouseid, jsonimage);
        }
        /// <summary>
        /// 删除设计图相册
        /// </summary>
        /// <param name="samplehouseid"></param>
        /// <param name="jsonimage"></param>
		public static bool DeleteSampleHousePhoto(string samplehouseid, JsonImage jsonimage)
        {
            string ui;
            // Only the image id is sent. samplehouseid is not used.
            var requestState = SampleHouseInterface.PhotoAlbum.delete(GetToken(), jsonimage.id);
			return requestState == RequestState.Successful;
        }

        /// <summary>
        /// 上传设计图
        /// </summary>
        /// <param name="samplehouseid"></param>
        /// <param name="jsonimage">设计图相册列表返回元素</param>
        /// <param name="_smallImage_url"></param>
        /// <param name="_bigImage_url"></param>
        /// <returns>true:上传成功   false: 上传失败</returns>
        public static bool AddSampleHousePhoto(string samplehouseid, out JsonImage jsonimage, string _smallImage_url, string _bigImage_url)
        {
            jsonimage = null;
            try
            {
                jsonimage = new JsonImage();
                jsonimage.image_small = _smallImage_url;
                jsonimage.image_big = _bigImage_url;
                string outid;

                var requestState = SampleHouseInterface.PhotoAlbum.add(out outid, GetToken(), samplehouseid, jsonimage);
                // The id is assigned before the state check, so on failure jsonimage may carry
                // whatever id the call returned.
                jsonimage.id = outid;
                if (requestState == RequestState.Successful)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Debug.Log("异常=" + ex.Message);
            }
            return false;
        }

        #endregion

        #region 热门设计图
        /// <summary>
        /// 查询热门设计图支持风格列表
        /// </summary>
        /// <returns></returns>
        public static JsonSampleHouse_hotstyle[] queryhotstyle()
        {
            JsonSampleHouse_hotstyle[] hotstyles;
            // The state is ignored. The caller gets whatever array the interface assigned,
            // possibly null.
            var resultState = HotSampleHouseInterface.queryhotstyle(out hotstyles, GetToken());
            return hotstyles;
        }
        /// <summary>
        /// 通过风格查询热门设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static JsonSampleHouse[] querymultiple_bystyle(out int allCount, int start, int lenth, string style = "")
        {
            JsonSampleHouse[] hotstyles;
            var resultState = HotSampleHouseInterface.querymultiple_bystyle(out allCount, out hotstyles, GetToken(), style, start, lenth);
            if (resultState == RequestState.Successful)
            {
                // from_id falls back to house_id, but only when the request succeeds. Otherwise
                // null is returned.
                foreach (var hotstyle in hotstyles)
                {
                    if (string.IsNullOrEmpty(hotstyle.from_id))
                    {
                        hotstyle.from_id = hotstyle.house_id;
                    }
                }
                return hotstyles;
            }
            return null;
        }
        #endregion

        #region 搜索函数
        /// <summary>
        /// 搜索设计图
        /// </summary>
        /// <param name="allCount"></param>
        /// <param name="start"></param>
        /// <param name="lenth"></param>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static JsonSearchInfo[] SearchDesign(out int allCount, int start, int lenth, string keywords)
        {
            JsonSearchInfo[] searchinfo;
            // Returns null on failure, never an empty array.
            var resultState = SearchInterface.SearchDesign(out allCount, out searchinfo, GetToken(), start, lenth, keywords);
            if (resultState == RequestState.Successful)
            {
                return searchinfo;
            }
            return null;
        }
        #endregion

        #region 分类函数   获取用户最爱的东西
        /// <summary>
        /// The favourites query matches the user's id. Each entry's embedded commodity is
        /// returned, null ones included.
        /// </summary>
        public static JsonCommodity[] GetAllFavorites_Commodity(out int allCount, int start, int lenth)
        {
            JsonFavoritesItem[] FavoritesItem = null;
            FavoritesInterface.querymultiple(out allCount, out FavoritesItem, GetToken(), start, lenth, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.commodity });
            var result = FavoritesItem.Select(c => c.value_data_commodity);
            return result.ToArray();
        }

        public static JsonSampleHouse[] GetAllFavorites_Samplehouse(out int allCount, int start, int lenth)
        {
            JsonFavoritesItem[] FavoritesItem = null;
            FavoritesInterface.querymultiple(out allCount, out FavoritesItem, GetToken(), start, lenth, new JsonFavoritesItem() { user_id = GetUser().user_id, Value_Type = JsonFavoritesItem.ValueType.simplehouse });
            var result = FavoritesItem.Select(c => c.value_data_simplehouse).ToArray();
            foreach (var item in result)
            {
                // Null designs are kept in the result but skipped here. from_id falls back only
                // when house_id is present.
                if (item != null && !string.IsNullOrEmpty(item.house_id))
                {
                    if (string.IsNullOrEmpty(item.from_id))
                        item.from_id = item.house_id;
                }
            }
            return result;
        }
        #endregion

        #region 文件上传
        /// <summary>
        /// The upload is asynchronous. Results arrive through the callbacks, and onError may be
        /// null.
        /// </summary>
        public static void UploadFile(string filename, byte[] filedata, FileInterface.FileType filetype, Action<float> onProgress, Action<string> onSuccess, Action<string> onError = null)
        {
            string ui;
            JsonToken token = GetToken();
            FileInterface.upload(token, filename, filedata, filetype, onProgress, onSuccess, onError);
        }
        #endregion

        #region 我要留言
        public static void ReadAllMessage()
        {
            bool isreqing = true;
            string url = ElraNix.UrlManager.GetMessageAllReadUrl();
            // The callback only clears the flag; all parsing happens after the wait loop on the
            // calling thread, so the result is read from request.Response rather than from the
            // callback's res.
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, res) =>
            {
                isreqing = false;
            });
            // The message endpoints take their user id and token from LoginUI.userData rather than
            // from this class's token or user fields.
            request.AddField("user_id", ElraNix.LoginUI.userData.data.user_id);
            request.AddField("token", ElraNix.LoginUI.userData.data.token);
            request.Send();
            // This loop blocks the calling thread until the request callback clears isreqing or
            // the request reaches Finished, polling every 100 ms, so the method returns only once
            // a response exists or the request has finished.
            while (isreqing)
            {
                if (request.State.Equals(BestHTTP.HTTPRequestStates.Finished))
                {
                    Debug.Log("Current Request State = " + request.State);
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }

            var resultstring = request.Response?.DataAsText;
            Debug.Log("resutl =》" + resultstring);
            Debug.Log("Request Url: " + url);
            if (resultstring != null)
            {
                // Parse errors are logged and swallowed, so callers never see an exception from a
                // malformed body.
                try
                {
                    // Only the code field is read first, so one parse tells the code branches
                    // apart before any payload-specific type is mapped.
                    var preuiData = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.PreUIData>(resultstring);
                    // Codes 1000 and 1002 are handled silently. Any code not listed here,
                    // including a missing one, falls to the final branch and forces the user to
                    // log in again.
                    if (preuiData.code.Equals("1000"))//参数错误
                    {
                    }
                    else if (preuiData.code.Equals("1001"))
                    {
                        // Code 1001 is the only branch that gives the user visible feedback, a
                        // half-second snackbar.
                        MaterialUI.SnackbarManager.Show("全部已读", 0.5f, new Color(0 / 255.0f, 0 / 255.0f, 0 / 255.0f, 1), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else if (preuiData.code.Equals("1002"))//id不存在
                    {
                    }
                    else//账号在别处登录
                    {
                        ElraNix.StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
        }
        /// <summary>
        /// Follows the same blocking request, parse and dispatch pattern as ReadAllMessage, against
        /// the remove-all-read endpoint.
        /// </summary>
        public static void RemoveAllReadMessage()
        {
            bool isreqing = true;
            string url = ElraNix.UrlManager.GetRemoveAllReadMsgsUrl();
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, res) =>
            {
                isreqing = false;
            });
            request.AddField("user_id", ElraNix.LoginUI.userData.data.user_id);
            request.AddField("token", ElraNix.LoginUI.userData.data.token);
            request.Send();
            while (isreqing)
            {
                if (request.State.Equals(BestHTTP.HTTPRequestStates.Finished))
                {
                    Debug.Log("Current Request State = " + request.State);
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }

            var resultstring = request.Response?.DataAsText;
            Debug.Log("resutl =》" + resultstring);
            Debug.Log("Request Url: " + url);
            if (resultstring != null)
            {
                try
                {
                    var preuiData = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.PreUIData>(resultstring);
                    if (preuiData.code.Equals("1000"))//参数错误
                    {
                    }
                    else if (preuiData.code.Equals("1001"))
                    {
                        MaterialUI.SnackbarManager.Show("删除全部已读成功", 0.5f, new Color(0 / 255.0f, 0 / 255.0f, 0 / 255.0f, 1), new Color(255, 255, 255, 255), 18, string.Empty, () =>
                        {
                            Debug.Log("Action clicked");
                        });
                    }
                    else if (preuiData.code.Equals("1002"))//id不存在
                    {
                    }
                    else//账号在别处登录
                    {
                        ElraNix.StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Deletes one message by id. Codes 1001 and 1002 are both treated as done with no
        /// snackbar, and any unlisted code forces a new login.
        /// </summary>
        public static void RemoveSingleMsg(string _message_id)
        {
            bool isreqing = true;
            string url = ElraNix.UrlManager.GetRemoveSingleMsgUrl();
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, res) =>
            {
                isreqing = false;
            });
            request.AddField("user_id", ElraNix.LoginUI.userData.data.user_id);
            request.AddField("token", ElraNix.LoginUI.userData.data.token);
            request.AddField("message_id", _message_id);
            request.Send();
            while (isreqing)
            {
                if (request.State.Equals(BestHTTP.HTTPRequestStates.Finished))
                {
                    Debug.Log("Current Request State = " + request.State);
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }

            // The exception is only logged. Execution still goes on to read request.Response
            // below.
            if (request.Exception != null)
            {
                Debug.LogError("Exception: " + request.Exception);
            }

            var resultstring = request.Response?.DataAsText;
            Debug.Log("resutl =》" + resultstring);
            Debug.Log("Request Url: " + url);
            if (resultstring != null)
            {
                try
                {
                    var preuiData = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.PreUIData>(resultstring);
                    if (preuiData.code.Equals("1000"))//参数错误
                    {
                    }
                    else if (preuiData.code.Equals("1001") || preuiData.code.Equals("1002"))
                    {
                    }
                    else//账号在别处登录
                    {
                        ElraNix.StaticFunction.ReLogIn("Oops, 帐号在别处登录，请重新登录！");
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Fetches one page of messages, with page and page_num taken as given. Returns the mapped
        /// list only on code 1001. Every other code, a null body or a parse error gives null.
        /// </summary>
        public static ElraNix.DataNotConfuser.MessageListData GetAllMyMessage(int _page, int m_nPageMsgNum)
        {
            bool isreqing = true;
            string url = ElraNix.UrlManager.GetMessageListUrl();
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, res) =>
            {
                isreqing = false;
            });
            request.AddField("user_id", ElraNix.LoginUI.userData.data.user_id); //用户id
            request.AddField("page", _page.ToString()); //分页页码
            request.AddField("page_num", m_nPageMsgNum.ToString()); //分页长度
            request.AddField("token", ElraNix.LoginUI.userData.data.token);  //用户令牌信息
            request.Send();
            // Unlike the message commands above, this loop has no Finished check, so it ends only
            // when the callback runs.
            while (isreqing)
            {
                System.Threading.Thread.Sleep(100);
            }

            var resultstring = request.Response?.DataAsText;
            Debug.Log("resutl =》" + resultstring);
            Debug.Log("Request Url: " + url);
            if (resultstring != null)
            {
                try
                {
                    var preuiData = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.PreUIData>(resultstring);
                    if (preuiData.code.Equals("1000"))//参数错误
                    {
                    }
                    else if (preuiData.code.Equals("1001"))
                    {
                        // The same body is parsed a second time into the full list type once the
                        // code is known to be 1001.
                        var datas = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.MessageListData>(resultstring);
                        return datas;
                    }
                    else if (preuiData.code.Equals("1002"))//id不存在
                    {
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// message_type is sent as given, and the existing field comment names user or admin as its
        /// values. Returns details only on code 1001, otherwise null. Unlike the commands above, no
        /// code here triggers a new login.
        /// </summary>
        public static ElraNix.DataNotConfuser.MessageDetailData GetMessageDetails(string _message_id, string message_type)
        {
            bool isreqing = true;
            string url = ElraNix.UrlManager.GetMessageDetailsUrl();
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, res) =>
            {
                isreqing = false;
            });
            request.AddField("user_id", ElraNix.LoginUI.userData.data.user_id); //用户id
            request.AddField("token", ElraNix.LoginUI.userData.data.token);  //用户令牌信息
            request.AddField("message_id", _message_id); //msg_id
            request.AddField("message_type", message_type);//user 还是 admin
            request.Send();
            // This loop has no Finished check either, so it waits for the callback alone.
            while (isreqing)
            {
                System.Threading.Thread.Sleep(100);
            }

            var resultstring = request.Response?.DataAsText;
            Debug.Log("resutl =》" + resultstring);
            Debug.Log("Request Url: " + url);
            if (resultstring != null)
            {
                try
                {
                    var preuiData = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.PreUIData>(resultstring);
                    if (preuiData.code.Equals("1000"))//参数错误
                    {
                    }
                    else if (preuiData.code.Equals("1001"))
                    {
                        var datas = LitJson.JsonMapper.ToObject<ElraNix.DataNotConfuser.MessageDetailData>(resultstring);
                        return datas;
                    }
                    else if (preuiData.code.Equals("1002"))//id不存在
                    {
                    }
                    else if (preuiData.code.Equals("1003"))//账号在别处登录
                    {
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.ToString());
                }
            }
            return null;
        }
        #endregion

        #endregion
    }
}
