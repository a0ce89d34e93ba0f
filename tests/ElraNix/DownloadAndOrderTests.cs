// ElraNix 1.1/1.2/1.5: the product detail panel's picture strip (ProductDetailsUI2 with ImageIconList), the
// decoration button's download control (MCtrlDownloadScene: which source a design opens from) and the one-key
// orders of a product, a design's products and a sample house's products (APIConnection), which stay unpaid, the
// design page's shop list, whose order button sends the one-key order, and the balance check before a one-key order,
// refused when the balance is short.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElraNix;
using ElraNix.DataNotConfuser;
using ElraNix.ImageList;
using EnhancedUI.EnhancedScroller;
using MelviVex;
using MelviVex._jsonData;
using Tests.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DownloadAndOrderTests : ElraNixRun
    {
        public DownloadAndOrderTests() { SignIn(); }

        [Fact]
        public void ProductDetailsShowTheProductsPicturesInTheStrip()
        {
            StartMain();
            UIManager.instance.gotoDesign();
            ProductDetailsUI2 details = DesignUI.instance.m_ProductDetailsUI2;
            details.loadDataById("502", 2);   // as the product card's details button asks
            RunUntil(() => details.m_NameText.text == "布艺三人沙发", "product details");
            Assert.Equal("￥ ￥5999.00", details.m_PriceText.text);
            ImageView shown = details.m_ImageIconList.GetComponentsInChildren<ImageView>().Single();
            RunUntil(() => shown.loader.loadState == LoadingState.Loaded, "picture");
            Assert.NotNull(shown.GetComponent<Image>().sprite);
            Assert.False(shown.m_OnHoverDeleteButton.gameObject.activeSelf);
        }

        /// <summary>The decoration button of the Player's main scene, as a plan card opens the panel of the sample
        /// rooms made from plan 12: its label, start button and download control.</summary>
        static (MCtrlDownloadScene, Text, Button) DecorationButton()
        {
            StartMain();
            Frames(1);
            VRRoomMainUI2.instance.SearchSampleHouseByHouseId("12");
            var panel = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.SearchSampleHouseByIdPrefab).GetComponent<Mui_FamilySearch>();
            var bar = panel.datas.DecorationButton.GetComponent<DownloadProgressBar>();
            return (bar.GetComponent<MCtrlDownloadScene>(), Get<Text>(bar, "m_pText"), bar.m_pStartDownloadBtn);
        }

        [Fact]
        public void DecorationButtonOpensFromThe3DJsonThePlanOrItsBundle()
        {
            var (down, label, button) = DecorationButton();

            down.setDownloadData(HouseDesignContent.GetHouseDesignContent(null), true);
            Assert.Equal("数据错误", label.text);
            down.setDownloadData(HouseDesignContent.GetHouseDesignContent(null, new JsonSampleHouse { id = "9", samplehouse_3DJson = "{}" }), true);
            Assert.Equal("3D装修", label.text);

            // a design without its 3D JSON opens from its plan's 2D JSON, fetched by the plan id
            string plan = AutoInterface.AddHouseType(new JsonHouseType { name = "绿城 一室", house_2Djson = "{\"walls\":[]}" });
            var content = HouseDesignContent.GetHouseDesignContent(null, new JsonSampleHouse { id = "9", from_id = plan });
            down.setDownloadData(content, true);
            Assert.Equal("3D装修", label.text);
            Assert.Equal("{\"walls\":[]}", content.jsonHouseType.house_2Djson);

            // a plan with neither opens from its scene bundle once downloaded; an address that is no bundle is an error
            down.setDownloadData(HouseDesignContent.GetHouseDesignContent(new JsonHouseType { id = "11", asset_win = BaseUrl + "placeholder/plan_11.txt" }), true);
            Assert.Equal("数据错误", label.text);
            down.setDownloadData(HouseDesignContent.GetHouseDesignContent(new JsonHouseType { id = "11", asset_win = BaseUrl + "placeholder/plan_11.assetBundle" }), true);
            Assert.Equal("下载", label.text);
            Click(button);
            RunUntil(() => label.text == "3D装修", "bundle download");
            Assert.True(Caching.IsVersionCached(BaseUrl + "placeholder/plan_11.assetBundle", 0));
        }

        /// <summary>Runs one of APIConnection's order coroutines to its end and gives what it logged.</summary>
        static string Logged(System.Collections.IEnumerator order)
        {
            bool done = false;
            return Logged(() =>
            {
                APIConnection.instance.StartCoroutine(Then(order, () => done = true));
                RunUntil(() => done, "order");
            });
        }

        /// <summary>Gives what the run logged.</summary>
        static string Logged(Action run)
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            bool logging = Debug.logger.logEnabled;
            Console.SetOut(log);
            Debug.logger.logEnabled = true;
            try
            {
                run();
            }
            finally
            {
                Console.SetOut(console);
                Debug.logger.logEnabled = logging;
            }
            return log.ToString();
        }

        /// <summary>The Player's main scene, its user signed in.</summary>
        static void MainScene(string user = "13000000001", string password = "house-one")
        {
            LoginUI.userData = null;   // the class's sign-in: this user signs in anew
            SignIn(user, password);
            StartMain();
            Frames(1);
        }

        const string Unpaid = "{\"code\":\"1003\",\"message\":\"订单未支付，请在商城登录后支付\"";

        [Fact]
        public void OrdersOfAProductADesignAndASampleHouseAreHandedToTheMallUnpaid()
        {
            MainScene();
            // one product (the cart's buy button)
            string text = Logged(APIConnection.instance.BuySingleProductThread("502"));
            Assert.Contains("BuySingleProductThread resutl =》" + Unpaid, text);

            // the design's placed products (the cart's one-key order): the balance check passes (80.00), the mall takes it unpaid
            var sofa = new ProductBaseData { goods_id = "502", model_name = "sofa_502" };
            HouseDesignManager.instance.saveGameObject2Dict(sofa, new GameObject("sofa_502"));
            text = Logged(APIConnection.instance.OneKeyConfirm());
            Assert.Contains("OneKeyConfirm resutl =》{\"code\":\"1001\"", text);
            Assert.Contains("OneKeyOrder resutl =》" + Unpaid, text);
            Assert.Contains("OpenURL: " + BaseUrl + "vroom_autologin.php?url_code=", text);

            // a sample house's products (the plan panel's shop button)
            var products = new List<ProductInstanceList> { new ProductInstanceList { datatype = 1, modelname = "sofa_502", productid = "502",
                objinstance = new List<ProductInstanceInfo> { new ProductInstanceInfo(), new ProductInstanceInfo() } } };
            text = Logged(APIConnection.instance.OneKeyOrderWithProductInstanceList(products, "101"));
            Assert.Contains("OneKeyOrder resutl =》" + Unpaid, text);
            Assert.Contains("OpenURL: " + BaseUrl + "vroom_autologin.php?url_code=", text);
            Assert.DoesNotContain("\"paid\"", text);
            Assert.NotNull(LoginUI.userData);
        }

        /// <summary>In design mode, the shop button opens the shop list (its close hides it); its order button,
        /// pressed by pointer, sends the design's one-key order, which the mall takes unpaid, and the list closes.</summary>
        [Fact]
        public void TheShopListsOrderButtonHandsTheDesignToTheMallUnpaidAndTheListCloses()
        {
            MainScene();
            UIManager.instance.gotoDesign();
            Frames(1);
            Button shop = Get<Button>(DesignUI.instance, "m_ShopButton");
            Ui.Press(shop);
            GameObject cart = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.CartPanelUI);
            Ui.Press(cart.transform.Find("closeButton").GetComponent<Button>());
            Assert.False(cart.activeSelf);
            Ui.Press(shop);
            Assert.True(cart.activeSelf);

            string text = Logged(() =>
            {
                Ui.Press(cart.transform.Find("Order").GetComponent<Button>());
                RunUntil(() => cart == null, "the shop list's close");
            });
            Assert.Contains("OneKeyConfirm resutl =》{\"code\":\"1001\"", text);
            Assert.Contains("OneKeyOrder resutl =》" + Unpaid, text);
            Assert.Contains("OpenURL: " + BaseUrl + "vroom_autologin.php?url_code=", text);
            Assert.Null(PelteVio.GalbevelUIManager.Instance.GetGameObjectByName(PelteVio.PathConst.CartPanelUI));
        }

        [Fact]
        public void ABalanceCheckIsRefusedWhenTheBalanceIsShortAndNothingIsOrdered()
        {
            MainScene("13000000002", "house-two");   // balance 0.00
            var sofa = new ProductBaseData { goods_id = "502", model_name = "sofa_502" };
            HouseDesignManager.instance.saveGameObject2Dict(sofa, new GameObject("sofa_502"));
            string text = Logged(APIConnection.instance.OneKeyConfirm());
            Assert.Contains("OneKeyConfirm resutl =》{\"code\":\"1000\",\"message\":\"余额不足\"", text);
            Assert.DoesNotContain("OneKeyOrder resutl", text);
            Assert.NotNull(LoginUI.userData);   // refused, not sent back to the sign-in
        }

        static System.Collections.IEnumerator Then(System.Collections.IEnumerator first, Action then)
        {
            yield return first;
            then();
        }
    }
}
