/*
 * Builds the address of each backend endpoint the client calls, as plain strings, by joining a
 * fixed path onto one of two configured hosts: base_url for the app API and base_mall_url for the
 * mall pages, both read from GalbevelRoomConfig on every access. A few methods add query
 * parameters taken from their arguments. GetSceneDataUrl, GetMallImageUrl and GetImageUrl turn
 * server-supplied paths into absolute addresses. Model bundles use a third configured host, and
 * the test region mostly returns fixed addresses. No member sends a request or keeps state;
 * callers hand the returned string to their own network code.
 */
using ElraNix;
using MelviVex;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// url
    /// </summary>
    public class UrlManager : MonoBehaviour
    {
        /// <summary>
        /// No value is cached: each read goes back to GalbevelRoomConfig.runurl_domainName_vroom,
        /// so a change to that setting shows in the next address built. Paths are appended with no
        /// separator, so a host value H gives H + "app1/index/login" from GetLoginUrl; the
        /// configured value is expected to end with a slash.
        /// </summary>
        public static string base_url
        {
            get
            {
                return GalbevelRoomConfig.runurl_domainName_vroom;
            }
        }
        /// <summary>
        /// Host for the mall's PHP pages (registration, password recovery, ordering, automatic
        /// login). It is read from GalbevelRoomConfig.runurl_domainName_mall on each access, in the
        /// same way as base_url.
        /// </summary>
        public static string base_mall_url
        {
            get
            {
                return GalbevelRoomConfig.runurl_domainName_mall;
            }
        }
        #region RegisterURL and ForgotPassword
        /// <summary>
        /// Registration and password recovery are pages on the mall host, not on the app API host,
        /// and take no parameters.
        /// </summary>
        public static string GetRegisterUrl()
        {
            return base_mall_url + "register.php";
        }
        public static string GetForgotPasswordUrl()
        {
            return base_mall_url + "findPwd.php";
        }
        #endregion
        #region 城市接口

        /// <summary>
        /// 获取城市列表
        /// </summary>
        /// <returns></returns>
        public static string GetCityListUrl()
        {
            // The app API paths from here on start with "app1/" or "App1/" and go on base_url.
            // Unless a method takes arguments, the returned string carries no query string.
            return base_url + "app1/house/city";
        }
        #endregion
        #region 户型接口
        /// <summary>
        /// 设计风格列表接口
        /// </summary>
        /// <returns></returns>
        public static string GetHouseStyleUrl()
        {
            return base_url + "app1/house/house_style";
        }
        #endregion
        #region 客户端强制更新接口
        /// <summary>
        /// 客户端强制更新接口
        /// </summary>
        /// <returns></returns>
        public static string GetVersionUpdateUrl()
        {
            return base_url + "app1/index/version";
        }
        #endregion
        #region 热门搜索

        /// <summary>
        /// 热门搜索接口
        /// </summary>
        /// <returns></returns>
        public static string GetHotKeywords()
        {
            return base_url + "app1/house/hot_keywords";
        }
        #endregion
        #region 户型详情接口
        /// <summary>  
        /// 出售的样板房的详情地址
        /// </summary>
        /// <returns></returns>
        public static string GetHouseDetailsUrl()
        {
            return base_url + "app1/house/house_detail";
        }

        #endregion
        #region 订单状态接口
        /// <summary>
        /// 订单状态接口
        /// </summary>
        /// <returns></returns>
        public static string GetOrderStatusUrl()
        {
            // Gives the same address as GetCheckOrderStatusUrl further down.
            return base_url + "app1/order/order_status";
        }
        #endregion
        #region 商品收藏列表接口
        /// <summary>
        /// 商品收藏列表接口
        /// </summary>
        /// <returns></returns>
        public static string GetFavorFurnitureListUrl()
        {
            return base_url + "/app1/furniture/my_collect";
        }
        #endregion
        #region 家具列表接口
        /// <summary>
        /// 家具列表接口
        /// </summary>
        /// <returns></returns>
        public static string GetFurnitureListUrl()
        {
            return base_url + "app1/furniture/furniture_list";
        }

        #endregion
        #region 移除我的作品列表

        public static string GetRemoveWorkUrl()
        {
            return base_url + "app1/design/design_more_del";
        }
        #endregion

        #region 获取二维码的地址

        /// <summary>
        /// 获取二维码的地址
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetQRCodeUrl(string _id, string type)
        {
            // _id and type are joined into the query as given, with no URL escaping. For example,
            // _id "12" and type "house" end the address with "?id=12&type=house". A null argument
            // adds nothing, since C# string concatenation treats null as empty.
            return base_url + "app1/qrcode/code_prduct?id=" + _id + "&type=" + type;
        }
        #endregion

        #region 获取房型列表
        /// <summary>
        /// 获取户型列表接口
        /// </summary>
        /// <returns></returns>
        public static string GetHouseListUrl()
        {
            return base_url + "app1/house/house_list";
        }
        #endregion

        #region 获取账户余额及返佣金额
        /// <summary>
        /// 获取账户余额及返佣金额
        /// </summary>
        /// <returns></returns>
        public static string GetMemberInfoUrl()
        {
            return base_url + "app1/order/user_account_mes";
        }
        #endregion

        #region 获取样板房列表
        /// <summary>
        /// 获取样板房列表
        /// </summary>
        /// <returns></returns>
        public static string GetDesignListUrl()
        {
            return base_url + "app1/virtual/virtual_list";
        }
        #endregion

        public static string GetChangeDesignToVirtualUrl()
        {
            return base_url + "app1/design/design_to_virtual";
        }

        #region 登录接口

        /// <summary>
        /// 登录URL
        /// </summary>
        /// <returns></returns>
        public static string GetLoginUrl()
        {
            return base_url + "app1/index/login";
        }
        #endregion
        #region 原来有的接口
        /// <summary>
        /// 获得我的样板房列表
        /// </summary>
        public static string GetMyDesignListURL()
        {
            return base_url + "app1/virtual/person_virtual";
        }
        /// <summary>
        /// 获得我的作品列表接口
        /// </summary>
        /// <returns></returns>
        public static string GetMyWorkListUrl()
        {
            return base_url + "app1/design/design_list";
        }

        #endregion

        #region 获取3D模型数据
        /// <summary>
        /// The model bundles' host is a setting of its own (GalbevelRoomConfig.runurl_assetbundle), apart from
        /// base_url.
        /// </summary>
        public static string getAbURLForAssetBundle(string model_name)
        {
            // No separator or escaping is added: model_name "sofa01" gives runurl_assetbundle +
            // "sofa01.assetBundle", so the configured bundle host must end with a slash and the
            // name is used exactly as given.
            string _url = GalbevelRoomConfig.runurl_assetbundle + model_name + ".assetBundle";
            return _url;
        }

        #endregion

        #region 获取家具详情地址
        /// <summary>
        /// 获取家具详情地址
        /// </summary>
        /// <returns></returns>
        public static string GetProductDetailsUrl()
        {
            return base_url + "app1/furniture/furniture_detail";
        }
        #endregion
        #region  获取后台的服务器返回的 url 地址
        public static string GetSceneDataUrl(string _url)
        {
            if (_url.ToLower().StartsWith("http"))
            {
                //直接地址
                return _url;
            }
            else
            {
                //相对地址
                return base_url + _url;
            }
        }

        #endregion
        #region 获取家具的类目列表
        /// <summary>
        /// 获取家具的类目列表
        /// </summary>
        /// <returns></returns>
        public static string GetFunitureCategoryUrl()
        {
            return base_url + "app1/furniture/category";
        }
        #endregion
        #region 移除样板房
        /// <summary>
        /// 移除样板房列表
        /// </summary>
        /// <returns></returns>
        public static string GetRemovePersonVirtualUrl()
        {
            return base_url + "app1/virtual/virtual_more_del";
        }
        #endregion
        #region 样板房和作品添加家具的收藏接口
        /// <summary>
        /// 添加收藏接口
        /// </summary>
        /// <returns></returns>
        public static string GetAddFavorUrl()
        {
            return base_url + "App1/collection/collect_add";
        }
        #endregion

        #region demo2

        #region 创建空户型

        /// <summary>
        /// 创建空户型
        /// </summary>
        /// <returns></returns>
        public static string GetCreateEmptyHouseUrl()
        {
            // The demo2 region groups the house-editing addresses: empty house creation, effect
            // images, house update, other-house creation and cover setup, all on base_url with no
            // parameters.
            return base_url + "app1/house/house_empty";
        }
        #endregion
        #region 新增效果图
        /// <summary>
        /// 新增效果图
        /// </summary>
        /// <returns></returns>
        public static string GetAddEffectImageUrl()
        {
            return base_url + "app1/house/effect_add";
        }
        #endregion
        #region 删除样板房内容
        /// <summary>
        /// 删除样板房内容
        /// </summary>
        /// <returns></returns>
        public static string GetRemoveEffectImageUrl()
        {
            return base_url + "app1/virtual/effect_del";
        }
        #endregion
        #region UpdateHouse
        public static string GetUpdateHouseUrl()
        {
            return base_url + "app1/house/house_update";
        }
        #endregion

        #region AddNewHouse
        public static string GetAddNewHouseUrl()
        {
            return base_url + "app1/house/house_other";
        }
        #endregion 
        #region 设置效果图
        /// <summary>
        /// 设置效果图
        /// </summary>
        /// <returns></returns>
        public static string GetSetupCoverImageUrl()
        {
            return base_url + "app1/virtual/cover_setup";
        }
        #endregion
        #endregion
        #region 检查订单状态接口
        /// <summary>
        /// 检查订单状态
        /// </summary>
        /// <returns></returns>
        public static string GetCheckOrderUrl()
        {
            // Same address as GetUrl_Vroom_AoeKeyBuy_check.
            return base_url + "app1/order/order_buy_check";
        }
        #endregion

        #region 检查订单状态接口
        /// <summary>
        /// 检查订单状态
        /// </summary>
        /// <returns></returns>
        public static string GetCheckOrderStatusUrl()
        {
            return base_url + "app1/order/order_status";
        }
        #endregion

        #region 获取购买商品的URL
        /// <summary>
        /// 获取购买商品的URL
        /// </summary>
        /// <returns></returns>
        public static string GetOrderUrl()
        {
            // Ordering is a mall page; GetUrl_Vroom_AoeKeyBuy_buy returns this same address.
            return base_mall_url + "vroom_order.php";
        }
        #endregion
        #region 获取单点登陆到商城的地址
        /// <summary>
        /// 获取单点登陆到商城的地址
        /// </summary>
        /// <param name="_url_code"></param>
        /// <returns></returns>
        public static string GetGoToMallUrl(string _url_code)
        {
            // _url_code is appended unescaped as the url_code query value.
            // GetGoToDesignerProfitListUrl builds the identical address from the same code.
            return base_mall_url + "vroom_autologin.php?url_code=" + _url_code;
        }
        #endregion

        #region 设计师分润单点登录URL
        /// <summary>
        /// 设计师分润单点登录URL
        /// </summary>
        /// <returns></returns>
        public static string GetAutoLoginForDesignerProfitList()
        {
            // Mall page with no parameters; the paired GetGoToDesignerProfitListUrl is the
            // autologin address that takes a url_code.
            return base_mall_url + "vroom_symx.php";
        }
        /// <summary>
        /// 获取设计师分润列表URL
        /// </summary>
        /// <param name="_url_code"></param>
        /// <returns></returns>
        public static string GetGoToDesignerProfitListUrl(string _url_code)
        {
            return base_mall_url + "vroom_autologin.php?url_code=" + _url_code;
        }
        #endregion

        #region 户型效果图前后对比图片增删改查
        /// <summary>
        /// 效果图和户型绑定接口
        /// </summary>
        /// <returns></returns>
        public static string GetAddVRImageUrl()
        {
            // Logs the full address on every call before returning it; the log message builds its
            // own copy of the same concatenation.
            Debug.Log("GetAddVRImageUrl: " + base_url + "app1/house/panorama_add");
            return base_url + "app1/house/panorama_add";
        }
        #endregion
        #region 创建订单接口
        /// <summary>
        /// 创建订单的     支付接口
        /// 参数  _type  wx_pay   ,payment_alipay,payment_balance
        /// </summary>
        /// <returns></returns>
        public static string GetCreateOrderUrl()
        {
            return base_url + "app1/order/order_product";
        }
        #endregion
        #region 微信扫码支付接口
        /// <summary>
        /// 微信扫码支付接口
        /// </summary>
        /// <returns></returns>
        public static string GetQRCodePayUrl()
        {
            return base_url + "app1/order/qrcode_wxpay";
        }
        #endregion
        #region 使用支付宝支付
        /// <summary>
        /// 使用支付宝支付
        /// </summary>
        /// <param name="_order_id"></param>
        /// <returns></returns>
        public static string GetAlipayUrl(string _order_id)
        {
            // _order_id becomes the order_number query value, unescaped, so order number "A100"
            // ends the address with "?order_number=A100".
            return base_url + "app1/order/alipay_pc?order_number=" + _order_id;
        }
        #endregion
        #region 移除商品收藏接口
        /// <summary>
        /// 移除商品收藏接口
        /// </summary>
        /// <returns></returns>
        public static string GetDeleteFavorUrl()
        {
            return base_url + "App1/collection/collect_delete";
        }
        #endregion
        #region  组合地址的方法
        /// <summary>
        /// 获取商品模型的URL
        /// </summary>
        /// <param name="_product_id"></param>
        /// <returns></returns>
        public static string GetProductModelUrl(string _product_id)
        {
            Debuger.LogError("没有完成，GetProductModelUrl");
            return null;
        }
        /// <summary>
        /// 获取商城产品图片地址
        /// </summary>
        /// <param name="_addr"></param>
        /// <returns></returns>
        public static string GetMallImageUrl(string _addr)
        {
            // Same absolute-or-relative rule as GetSceneDataUrl, but relative paths resolve
            // against the mall host instead of base_url. A null _addr throws from ToLower.
            if (_addr.ToLower().StartsWith("http"))
            {
                //直接地址
                return _addr;
            }
            else
            {
                //相对地址
                return base_mall_url + _addr;
            }
        }
        /// <summary>
        /// 获取任何地址的方法    返回他的   绝对的URL   或者相对的URL
        /// </summary>
        /// <param name="_addr"></param>
        /// <returns></returns>
        public static string GetImageUrl(string _addr)
        {
            // Relative paths resolve against base_url exactly as in GetSceneDataUrl; the two
            // methods produce identical results for the same input.
            if (_addr.ToLower().StartsWith("http"))
            {
                //直接地址
                return _addr;
            }
            else
            {
                //相对地址
                return base_url + _addr;
            }
        }
        #endregion

        #region 消息列表接口
        /// <summary>
        /// 意见反馈
        /// </summary>
        /// <returns></returns>
        public static string GetFeedbackUrl()
        {
            // Feedback submission sits under app1/message together with the message list, read,
            // detail and delete addresses that follow.
            return base_url + "app1/message/option_add";
        }
        /// <summary>
        /// 消息列表
        /// </summary>
        /// <returns></returns>
        public static string GetMessageListUrl()
        {
            return base_url + "app1/message/message_list";
        }
        /// <summary>
        /// 全部已读
        /// </summary>
        /// <returns></returns>
        public static string GetMessageAllReadUrl()
        {
            return base_url + "app1/message/message_all_read";
        }
        /// <summary>
        /// 消息详情
        /// </summary>
        /// <returns></returns>
        public static string GetMessageDetailsUrl()
        {
            return base_url + "app1/message/message_detail";
        }
        /// <summary>
        /// 删除所有已读消息
        /// </summary>
        /// <returns></returns>
        public static string GetRemoveAllReadMsgsUrl()
        {
            return base_url + "app1/message/message_delall";
        }
        /// <summary>
        /// 删除单条消息接口
        /// </summary>
        /// <returns></returns>
        public static string GetRemoveSingleMsgUrl()
        {
            return base_url + "app1/message/message_del";
        }
        #endregion
        #region 测试使用的URL
        /// <summary>
        /// 开发内部网页
        /// </summary>
        /// <returns></returns>
        public static string GetNetwork_Url()
        {
            // The fixed addresses in this region do not follow GalbevelRoomConfig, so changing the
            // configured domains leaves them unchanged.
            return "http://shop.example/#";
        }

        #region 读模型相关
        /// <summary>
        /// 测试读取手机模型的URL
        /// </summary>
        /// <returns></returns>
        public static string getHouseModelUrl()
        {
            // Fixed test bundle address, independent of runurl_assetbundle and of any model name.
            return "http://test-cdn.example/room_test/Room_test01.assetBundle";
        }
        #endregion
        #region 户型相关
        /// <summary>
        /// 推送户型
        /// </summary>
        /// <returns></returns>
        public static string getSendHouseDesignUrl()
        {
            // The push and fetch addresses use an app2/index.php path scheme on a fixed host
            // outside the configuration.
            return "http://staging.example/app2/index.php/Home/Api/uploadhousedesigncontent";
        }
        /// <summary>
        /// 获取户型
        /// </summary>
        /// <returns></returns>
        public static string getFetchHouseDesignUrl()
        {
            return "http://staging.example/app2/index.php/Api/gethousedesigncontent";
        }
        #endregion
        #region 分类
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public static string getClassifyUrl(int _x, int _y, string _place, string _type)
        {
            // _place and _type are inserted unescaped; _x becomes from and _y becomes to. So _x 0,
            // _y 20, place "a", type "b" ends the address with "place=a&type=b&from=0&to=20".
            return "http://search.example/master/searcharea?place=" + _place + "&type=" + _type + "&from=" +
                               _x.ToString() + "&to=" + _y.ToString();
        }
        #endregion
        #region 购买AoeKey
        /// <summary>
        /// 余额
        /// </summary>
        /// <returns></returns>
        public static string GetBalanceListUrl()
        {
            // Unlike the other addresses in the test region, the three AoeKey history addresses
            // use base_url and so follow the configuration.
            return base_url + "app1/order/balance_list";
        }
        /// <summary>
        /// 充值记录
        /// </summary>
        /// <returns></returns>
        public static string GetRechargeListUrl()
        {
            return base_url + "app1/order/pay_list";
        }
        /// <summary>
        /// 购买记录
        /// </summary>
        /// <returns></returns>
        public static string GetDesignBuyListUrl()
        {
            return base_url + "app1/design/design_buyts";
        }
        #endregion
        #endregion
        #region 加入收藏
        /// <summary>
        /// 收藏列表
        /// </summary>
        /// <returns></returns>
        public static string GetFavorListUrl()
        {
            return base_url + "App1/collection/collect_list";
        }
        #endregion
        #region 购买AoeKey的接口
        /// <summary>
        /// 判断余额是否可用
        /// </summary>
        /// <returns></returns>
        public static string GetUrl_Vroom_AoeKeyBuy_check()
        {
            // Same address as GetCheckOrderUrl.
            return base_url + "app1/order/order_buy_check";
        }
        /// <summary>
        /// 购买
        /// </summary>
        /// <returns></returns>
        public static string GetUrl_Vroom_AoeKeyBuy_buy()
        {
            // Same mall page as GetOrderUrl.
            return base_mall_url + "vroom_order.php";
        }
        #endregion

        #region 用户上传 增改查删
        public static string GetDelUserUploadContent()
        {
            // The three user-upload addresses share the app1/Design prefix on base_url and take no
            // parameters.
            return base_url + "app1/Design/house_user_del";
        }
        public static string GetUserUploadHouseList()
        {
            return base_url + "app1/Design/house_user_list";
        }
        public static string GetUserUploadDetail()
        {
            return base_url + "app1/Design/house_user_detail";
        }
        #endregion
    }
}
