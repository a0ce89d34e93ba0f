/*
 * Runs sample calls against the request wrappers and prints their outcome to the console. Each
 * scenario method calls AccountInterface.ClaimToken with fixed credentials and passes the returned
 * JsonToken to one interface's calls. Many methods print HttpHelper.GetWantURL and GetLastData
 * right after a request. The add, delete, update and query steps share one id, the id that add
 * returned. Nothing in the class calls these methods: the constructor and main are empty.
 */
using System;
using MelviVex._jsonData;

namespace MelviVex
{
    /// <summary>
    /// Not public, and its scenario methods are private, so they can only be run from inside this
    /// class.
    /// </summary>
    class Demo
    {
        public Demo()
        {
        }
        /// <summary>
        /// Empty, so none of the scenario methods below runs unless a call to it is added.
        /// </summary>
        void main()
        {

        }
        /// <summary>
        /// Runs three independent calls in turn: login, tourist token and credentialed token; each
        /// failure only prints a message, so the later calls still run.
        /// </summary>
        void account()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";

            JsonUser user ;
            // Even on failure, user is a non-null, empty JsonUser, because Login presets it.
            var state1 = AccountInterface.Login(out user,username, password);
            if (state1 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法获取登录");
            }


            JsonToken token;
            // The tourist claim takes no credentials, only the out token.
            var state2 = AccountInterface.ClaimToken_Tourist( out token);
            if (state2 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法申请令牌");
            }

            string username2 = "13000000000";
            string password2 = "PASSWORD_PLACEHOLDER";
            JsonToken token2;
            // A separate credentialed claim; its token2 is independent of the tourist token above.
            var state3 = AccountInterface.ClaimToken(out token2, username2, password2);
            if (state3 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法申请令牌");
            }
        }

        void commodity()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token2;
            // A failed claim only prints and falls through, so the queries below then run with the
            // empty JsonToken that ClaimToken preset.
            var state3 = AccountInterface.ClaimToken(out token2, username, password);
            if (state3 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法申请令牌");
            }


            int allcount;
            string[] catlogs;
            // Uses the default paging, start 0 and length 200.
            var state = CommodityInterface.queryall_catalog(out allcount, out catlogs,token2);

            // Printed directly after the catalog request, before any other HttpHelper call, so
            // these lines show the values that request left behind.
            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state == RequestState.Successful)
            {
                // Prints the page length beside the server total; the two differ whenever the
                // total is larger than the page.
                Console.WriteLine(" catlog  请求到了数据 =" + (int)catlogs.Length + "总数据=" + allcount);

                foreach (var i in catlogs)
                    Console.WriteLine("item=" + i);
            }
            else
            {
                Console.WriteLine("无法正确请求到数据 code=" + state + "keyword=家具城-卧室-床");
            }

            JsonCommodity[] commoditys;
            // Start 0 and length 20, with a keyword and a catalog; brand, price_region, style and
            // color stay null, so they are left out of the request.
            state = CommodityInterface.querymultiple_bykeyword(out allcount, out commoditys,token2,0,20, "keyword(红色)", "家具城-卧室-床(分类目录)");
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法正确请求到数据 code=" + state + "keyword=家具城-卧室-床");
            }
            else
            {
                Console.WriteLine(" 关键字+catlog  请求到了数据 =" + (int)commoditys.Length + "总数据=" + allcount);
            }

            JsonCommodity commodity;
            // Looks up a single commodity by the string id "350"; the result is not used further.
            state = CommodityInterface.query(out commodity, token2, "350");
            if (state == RequestState.Successful)
            {
            }
        }


        /// <summary>
        /// Runs the favorites sequence with the id from add; failures only print, so every later
        /// step runs even when an earlier one failed.
        /// </summary>
        void favorites()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token2;
            var state3 = AccountInterface.ClaimToken(out token2, username, password);
            if (state3 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法申请令牌");
            }


            // An empty item is added; the id that add returns is what the delete, update, second
            // delete and query below act on.
            var newfavor = new JsonFavoritesItem();
            string id;
            state3 = FavoritesInterface.add(out id, token2, newfavor);
            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("无法添加收藏");
            }
            else
            {

            }

            Console.WriteLine("开始删除");
            // Deletes the item just added; the update and second delete that follow reuse the same
            // id.
            state3 = FavoritesInterface.delete(token2, id);
            // Printed right after the delete call, so these lines show that request.
            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("删除户型失败");
            }
            else
            {
                Console.WriteLine("删除户型成功");
            }
            // Sets the fields sent to update as plain strings, including value_type.
            var changeItem = new JsonFavoritesItem()
            {
                value_name = "demo_name",
                user_id = "3",
                value_type = "2",
                value_id = "400"
            };

            // Updates by the same id that was just deleted above.
            state3 = FavoritesInterface.update(token2, id, changeItem);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("更新收藏失败");
            }
            else
            {
                Console.WriteLine("更新收藏成功");
            }

            // A second delete on the same id.
            state3 = FavoritesInterface.delete(token2, id);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("删除收藏失败");
            }
            else
            {
                Console.WriteLine("删除收藏成功");
            }

            var item = new JsonFavoritesItem();

            // The fourth argument is a comma-separated list of names; item, preset just above, is
            // replaced by the out value.
            state3 = FavoritesInterface.query(out item, token2, id, "name,value_type,value_id");

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(单个)失败");
            }
            else
            {
                Console.WriteLine("查询收藏(单个)成功");
            }

            int allcount;
            JsonFavoritesItem[] items;
            // The condition item sets only Value_Type, to the commodity member of its enum; paging
            // is start 0, length 10.
            var query_condition = new JsonFavoritesItem()
            {
                Value_Type = JsonFavoritesItem.ValueType.commodity
            };
            state3 = FavoritesInterface.querymultiple(out allcount, out items, token2, 0, 10, query_condition);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(多个)失败");
            }
            else
            {
                foreach (var i in items)
                {
                }
                Console.WriteLine("查询收藏(多个)成功");
            }

            int allcount1;
            JsonFavoritesItem[] items1;
            // Keyword search over favorites with start 0 and length 10, using its own count and
            // result variables.
            state3 = FavoritesInterface.querymultiple_bykeywords(out allcount1, out items1, token2, 0, 10, "keywords");

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(多个)失败");
            }
            else
            {
                foreach (var i in items1)
                {

                }
                Console.WriteLine("查询收藏(多个)成功");
            }
        }



        /// <summary>
        /// Runs the same sequence as favorites against HotInterface, but each failure from the
        /// claim through the single-item query returns at once, so each of those steps runs only if
        /// every earlier one succeeded.
        /// </summary>
        void hots()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token2;
            var state3 = AccountInterface.ClaimToken(out token2, username, password);
            if (state3 == RequestState.Successful)
            {

            }
            else
            {
                Console.WriteLine("无法申请令牌");
                return;
            }


            var newfavor = new JsonHotItem();
            string id;
            // An empty JsonHotItem is added; its returned id drives every later step.
            state3 = HotInterface.add(out id, token2, newfavor);
            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("无法添加收藏");
                return;
            }

            Console.WriteLine("开始删除");
            // Deletes the new item before the update and the second delete that reuse its id.
            state3 = HotInterface.delete(token2, id);
            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("删除户型失败");
                return;
            }

            Console.WriteLine("删除户型成功");
            var changeItem = new JsonHotItem()
            {
                value_name = "demo_name",
                user_id = "3",
                value_type = "2",
                value_id = "400"
            };

            // Updates by the id deleted just above, using the string fields set on changeItem.
            state3 = HotInterface.update(token2, id, changeItem);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("更新收藏失败");
                return;
            }

            Console.WriteLine("更新收藏成功");

            state3 = HotInterface.delete(token2, id);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("删除收藏失败");
                return;
            }

            Console.WriteLine("删除收藏成功");

            var item = new JsonHotItem();

            // item is an out argument, so the JsonHotItem created just above is replaced by
            // whatever query assigns.
            state3 = HotInterface.query(out item, token2, id);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(单个)失败");
                return;
            }

            Console.WriteLine("查询收藏(单个)成功");

            int allcount;
            JsonHotItem[] items;
            var query_condition = new JsonHotItem()
            {
                Value_Type = JsonHotItem.ValueType.commodity
            };
            // A failure here only prints and does not return, so the keyword search below still
            // runs.
            state3 = HotInterface.querymultiple(out allcount, out items, token2, 0, 10, query_condition);

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(多个)失败");
            }
            else
            {
                foreach (var i in items)
                {
                }
                Console.WriteLine("查询收藏(多个)成功");
            }

            int allcount1;
            JsonHotItem[] items1;
            // Keyword search with start 0 and length 10 into separate count and result variables.
            state3 = HotInterface.querymultiple_bykeywords(out allcount1, out items1, token2, 0, 10, "keywords");

            if (state3 != RequestState.Successful)
            {
                Console.WriteLine("查询收藏(多个)失败");
            }
            else
            {
                foreach (var i in items1)
                {

                }
                Console.WriteLine("查询收藏(多个)成功");
            }
        }


        /// <summary>
        /// Claims a token, then fetches one house image by the string id "36", returning early if
        /// either call fails.
        /// </summary>
        void houseimage()
        {

            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token;
            var state = AccountInterface.ClaimToken( out token, username, password);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法申请到令牌");
                return;
            }
            Console.WriteLine("请求到了令牌=" + token.token);

            JsonHouseImage houseimage;
            // The URL and data printed next come from this query, since no other request runs in
            // between.
            state = HouseImageInterface.query(out houseimage, token,"36");

            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法获取数据");
                return;
            }

            Console.WriteLine("请求到了获取数据");
        }


        /// <summary>
        /// Runs the house type steps and then the photo album steps, returning at the first step
        /// that fails.
        /// </summary>
        void housetype()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token;
            var state = AccountInterface.ClaimToken( out token, username, password);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法申请到令牌");
                return;
            }
            Console.WriteLine("请求到了令牌=" + token.token);


            var housetype = new JsonHouseType();
            string id;
            // An empty JsonHouseType is added; its id drives the delete, update and query below.
            state = HouseTypeInterface.add(out id, token, housetype);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法添加一个户型");
                return;
            }
            Console.WriteLine("添加一个户型");

            // Deletes the new house type before the update and query that follow reuse its id.
            state = HouseTypeInterface.delete(token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法删除一个户型");
                return;
            }
            Console.WriteLine("删除一个户型");

            // Only IsPublic and house_json are set on the object sent to update.
            var _housetype = new JsonHouseType()
            {
                IsPublic = false,
                house_json = "housejson"
            };

            state = HouseTypeInterface.update(token, id, _housetype);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");

            var __housetype = new JsonHouseType()
            {
                IsPublic = false,
                house_json = "housejson"
            };

            // __housetype is an out argument, so the object initialised just above is replaced by
            // query's result.
            state = HouseTypeInterface.query(out __housetype, token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");

            int allcount;
            JsonHouseType[] items;
            // Passes a keyword string with start 0 and length 10.
            state = HouseTypeInterface.querymultiple_bykeyword(out allcount,out items, token, 0 ,10, "keyword(上海 武汉)");
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法查找多个户型");
                return;
            }
            Console.WriteLine("查找多个户型");


            // Keeps the house type id in _id, because PhotoAlbum.add then overwrites id with the
            // new image's id.
            var _id = id;
            var _image = new JsonImage();
            // The album's delete, update and query below act on the image id that this add
            // returns, not on the house type id.
            state = HouseTypeInterface.PhotoAlbum.add(out id, token, _id, _image);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法添加一个户型");
                return;
            }
            Console.WriteLine("添加一个户型");

            state = HouseTypeInterface.PhotoAlbum.delete(token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法删除一个户型");
                return;
            }
            Console.WriteLine("删除一个户型");

            var __image = new JsonImage()
            {
                image_big = "image_big",
                image_small = "image_small"
            };
            // Sends only image_big and image_small for the image id.
            state = HouseTypeInterface.PhotoAlbum.update(token, id, __image);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");
            var _image_ = new JsonImage();
            // _image_ is replaced by the out value from query.
            state = HouseTypeInterface.PhotoAlbum.query(out _image_,token,  id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");
        }


        /// <summary>
        /// The same steps as housetype, run against SampleHouseInterface with JsonSampleHouse; this
        /// one also returns at the first failure.
        /// </summary>
        void samplehouse()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token;
            var state = AccountInterface.ClaimToken(out token, username, password);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法申请到令牌");
                return;
            }
            Console.WriteLine("请求到了令牌=" + token.token);


            var housetype = new JsonSampleHouse();
            string id;
            // An empty JsonSampleHouse is added; its id drives the delete, update and query below.
            state = SampleHouseInterface.add(out id, token, housetype);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法添加一个户型");
                return;
            }
            Console.WriteLine("添加一个户型");

            state = SampleHouseInterface.delete(token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法删除一个户型");
                return;
            }
            Console.WriteLine("删除一个户型");

            var _housetype = new JsonSampleHouse()
            {
                IsPublic = false,
            };

            // The update sets only IsPublic on the object it sends.
            state = SampleHouseInterface.update(token, id, _housetype);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");

            var __housetype = new JsonSampleHouse()
            {
                IsPublic = false,
            };

            state = SampleHouseInterface.query(out __housetype, token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");

            int allcount;
            JsonSampleHouse[] items;
            // Keyword query with start 0 and length 10.
            state = SampleHouseInterface.querymultiple_bykeyword(out allcount, out items, token, 0, 10, "keyword(上海 武汉)");
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法查找多个户型");
                return;
            }
            Console.WriteLine("查找多个户型");


            // Keeps the sample house id before PhotoAlbum.add overwrites id with the image id used
            // by the album calls below.
            var _id = id;
            var _image = new JsonImage();
            state = SampleHouseInterface.PhotoAlbum.add(out id, token, _id, _image);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法添加一个户型");
                return;
            }
            Console.WriteLine("添加一个户型");

            state = SampleHouseInterface.PhotoAlbum.delete(token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法删除一个户型");
                return;
            }
            Console.WriteLine("删除一个户型");

            var __image = new JsonImage()
            {
                image_big = "image_big",
                image_small = "image_small"
            };
            state = SampleHouseInterface.PhotoAlbum.update(token, id, __image);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");
            var _image_ = new JsonImage();
            state = SampleHouseInterface.PhotoAlbum.query(out _image_, token, id);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法修改一个户型");
                return;
            }
            Console.WriteLine("修改一个户型");
        }

        /// <summary>
        /// Unlike most scenarios above, a failed claim or a failed search only prints, so execution
        /// continues; allcount and tmpJSon are shared by all three searches.
        /// </summary>
        void search()
        {
            string username = "13000000000";
            string password = "PASSWORD_PLACEHOLDER";
            JsonToken token;
            var state = AccountInterface.ClaimToken( out token, username, password);
            if (state != RequestState.Successful)
            {
                Console.WriteLine("无法申请到令牌");
            }
            // Runs even after a failed claim, printing the token field of the empty JsonToken that
            // ClaimToken preset.
            Console.WriteLine("请求到了令牌=" + token.token);


            int allcount;
            JsonSearchInfo[] tmpJSon;
            // Start 0 and length 10, with string.Empty as the last argument.
            state = SearchInterface.SearchHouseimage(out allcount, out tmpJSon, token, 0, 10, string.Empty);

            // Printed straight after the search, so these lines show this request.
            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state != RequestState.Successful)
            {
                Console.WriteLine("没有请求到数据");
            }

            // Printed whether or not the search succeeded, showing whatever the call set in
            // allcount.
            Console.WriteLine("请求到数据=" + allcount);

            foreach (var i in tmpJSon)
            {

            }

            // Same call shape with SearchPublish; its results overwrite allcount and tmpJSon from
            // the previous search.
            state = SearchInterface.SearchPublish(out allcount, out tmpJSon, token, 0, 10, string.Empty);

            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state != RequestState.Successful)
            {
                Console.WriteLine("没有请求到数据");
            }

            Console.WriteLine("请求到数据=" + allcount);

            foreach (var i in tmpJSon)
            {

            }

            // Same call shape with SearchDesign, again overwriting the shared count and result
            // variables.
            state = SearchInterface.SearchDesign(out allcount, out tmpJSon, token, 0, 10, string.Empty);

            Console.WriteLine("URL=" + HttpHelper.GetWantURL());
            Console.WriteLine("JSON=" + HttpHelper.GetLastData());

            if (state != RequestState.Successful)
            {
                Console.WriteLine("没有请求到数据");
            }

            Console.WriteLine("请求到数据=" + allcount);

            foreach (var i in tmpJSon)
            {

            }


        }
    }
}
