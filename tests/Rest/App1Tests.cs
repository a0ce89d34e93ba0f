// The screens' app1 and mall paths, posted as BestHTTP posts them and read with LitJson into the reply classes the
// screens parse: lists, details, category tree, effect images and panoramas, favourites; billing never succeeds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BestHTTP;
using ElraNix.DataNotConfuser;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class App1Tests : RestRun
    {
        public class City { public string area_id, area_name; }
        public class House { public string house_id, name, area, outline, address, img_house, if_collect, shi_num, ting_num, wei_num, chu_num; }
        public class Houses { public List<House> list; public string count, total_num; }
        public class Balance { public string balance, count; public List<CostData> list; }

        string Post(string path, string[] fields, params Tuple<string, byte[]>[] files)
        {
            var r = new HTTPRequest(new Uri(BaseUrl + path), HTTPMethods.Post);
            for (int i = 0; i < fields.Length; i += 2) r.AddField(fields[i], fields[i + 1]);
            foreach (var f in files) r.AddBinaryData(f.Item1, f.Item2, f.Item1 + ".png");
            r.Send();
            for (int i = 0; i < 1000 && r.State < HTTPRequestStates.Finished; i++) Thread.Sleep(5);
            return r.Response.DataAsText;
        }
        T Post<T>(string path, string[] fields, params Tuple<string, byte[]>[] files) { return JsonMapper.ToObject<T>(Post(path, fields, files)); }
        string[] Session(string user = "13000000001", string password = "house-one")
        {
            var login = Post<LoginData>("app1/index/login", new[] { "user_name", user, "password", password });
            Assert.Equal(password, login.data.password);
            return new[] { "user_id", login.data.user_id, "token", login.data.token };
        }
        static string[] With(string[] s, params string[] more) { return s.Concat(more).ToArray(); }

        [Fact]
        public void ListsDetailsAndCategoriesParseAsTheScreensReadThem()
        {
            var me = Session();
            Assert.Equal("上海", Post<JsonRequestData<List<City>>>("app1/house/city", me).data[1].area_name);
            Assert.Equal("北欧", Post<HouseStyleListData>("app1/house/house_style", me).data[1].style_name);
            Assert.Equal("1001", Post<PreUIData>("app1/index/version", With(me, "version_number", "1.0", "digit", "2")).code);
            var balance = Post<JsonRequestData<Balance>>("app1/order/balance_list", With(me, "page", "0", "page_num", "1")).data;
            Assert.Equal(("80.00", "2", "801"), (balance.balance, balance.count, balance.list.Single().con_id));

            var mine = Post<JsonRequestData<Houses>>("app1/virtual/virtual_list", With(me, "page", "0", "page_num", "20", "search_name", "两室", "search_style", "1")).data;
            Assert.Equal("1", mine.count);
            Assert.Equal(("101", "2", "北京", "0"), (mine.list[0].house_id, mine.list[0].shi_num, mine.list[0].address, mine.list[0].if_collect));
            Assert.Equal("1002", Post<PreUIData>("app1/virtual/virtual_list", With(me, "page", "0", "page_num", "20", "search_style", "2")).code);

            var detail = Post<HouseDetailsJson>("app1/house/house_detail", With(me, "house_id", "101")).data;
            Assert.Equal(("86", "placeholder/plan_11.assetBundle", "701"), (detail.house_mes.area, detail.house_mes.asset_win, detail.house_img_effect.Single().effect_id));

            var sofa = new ProductBaseData { goods_id = "502" };
            Post<ProductDetailsData2>("app1/furniture/furniture_detail", With(me, "goods_id", "502")).data[0].getProductBaseData(sofa);
            Assert.Equal(("sofa_502", "0"), (sofa.model_name, sofa.if_collect));

            var tree = Vroom_CategoryJsonRequest.DoRequestDatas(new Uri(ElraNix.UrlManager.GetFunitureCategoryUrl()), me[1], me[3]).data.data.list;
            Assert.Equal("沙发", tree[0].cat_id.Single(c => c.name == "客厅").cat_id[0].name);

            var png = new WWW(ElraNix.UrlManager.GetImageUrl(mine.list[0].img_house));
            for (int i = 0; i < 500 && !png.isDone; i++) Thread.Sleep(5);
            Assert.Equal(1, png.texture.width);
            Assert.Equal("1009", Post<PreUIData>("app1/house/city", new[] { "user_id", "1", "token", "made-up" }).code);
        }

        [Fact]
        public void WhatTheClientSendsShowsInTheNextReply()
        {
            var me = Session();
            var shot = Tuple.Create("img_effect", new byte[] { 1, 2, 3 });
            var effect = Post<SaveImageData>("app1/house/effect_add", With(me, "house_id", "101"), shot).data;
            Assert.Equal("1001", Post<PreUIData>("app1/virtual/cover_setup", With(me, "effect_id", effect.id, "house_id", "101")).code);
            var detail = Post<HouseDetailsJson>("app1/house/house_detail", With(me, "house_id", "101")).data;
            Assert.Equal(new[] { effect.id, "701" }, detail.house_img_effect.Select(e => e.effect_id));
            Assert.Equal("1003", Post<PreUIData>("app1/virtual/effect_del", With(me, "effect_id", effect.id)).code); // the cover stays
            Assert.Equal("1001", Post<PreUIData>("app1/virtual/effect_del", With(me, "effect_id", "701")).code);

            var pano = Post<SavePanoramImageData>("app1/house/panorama_add", With(me, "house_id", "11"), Tuple.Create("img_panorama", new byte[] { 4 }), Tuple.Create("img_panorama_soure", new byte[] { 5 })).data;
            var www = new WWW(pano.panorama_img);
            for (int i = 0; i < 500 && !www.isDone; i++) Thread.Sleep(5);
            Assert.Equal(new byte[] { 4 }, www.bytes);

            Assert.Equal("1001", Post<PreUIData>("App1/collection/collect_add", With(me, "type", "3", "id", "101")).code);
            Assert.Equal("1001", Post<PreUIData>("App1/collection/collect_add", With(me, "type", "2", "id", "502")).code);
            Assert.Equal("1", Post<JsonRequestData<Houses>>("app1/virtual/virtual_list", me).data.list[0].if_collect);
            Assert.Equal("1", Post<ProductDetailsData2>("app1/furniture/furniture_detail", With(me, "goods_id", "502")).data[0].if_collect);
            Assert.Equal("1002", Post<PreUIData>("App1/collection/collect_add", With(me, "type", "2", "id", "999")).code);

            Assert.Equal("1002", Post<PreUIData>("app1/virtual/virtual_more_del", With(Session("13000000002", "house-two"), "house_ids", "101")).code);
            Assert.Equal("1001", Post<PreUIData>("app1/virtual/virtual_more_del", With(me, "house_ids", "101")).code);
            Assert.Equal("1002", Post<PreUIData>("app1/virtual/virtual_list", me).code);
        }

        [Fact]
        public void OrdersAndPaymentsNeverSucceed()
        {
            var me = Session();
            Assert.Equal("unpaid", Post<PayOrderResult>("app1/order/order_status", With(me, "order_number", "1")).data.status);
            var order = new OneKeyOrderData { order = new List<SingleOrderData> { new SingleOrderData { goods_id = "502", num = "1" } }, house_id = "101" };
            Assert.Null(Vroom_AoeKeyBuyJsonRequest_buy.DoRequestDatas(new Uri(ElraNix.UrlManager.GetUrl_Vroom_AoeKeyBuy_buy()), "13000000001", "house-one", order, 300));
            var mall = Post<OrderUsernamePassword>("vroom_order.php", new[] { "user_name", "13000000001", "password", "house-one", "order_data", JsonMapper.ToJson(order) });
            Assert.Equal("1003", mall.code); // handed to the mall's site, unpaid
            Assert.False(string.IsNullOrEmpty(mall.data.url_code));
            Assert.Equal("1002", Post<PreUIData>("vroom_order.php", new[] { "user_name", "13000000001", "password", "wrong", "order_data", "{}" }).code);
        }
    }
}
