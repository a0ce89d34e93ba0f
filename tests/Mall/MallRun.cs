// Test helpers for the design screen's sidebar, mall, show-flats, messages, favourites and the model loader: a fresh
// backend stand-in (stubs/Server) for each test, on the shipped data plus the mall's material products (wallpaper,
// floor boards, skirting), a wall picture, a curtain, a product without a model, three more messages and seventeen of the second user's; the
// session signed in through the program's own calls (AutoInterface.Login for the v1705 client, APIConnection's
// login for LoginUI); and frames run until a condition holds, as the worker threads of the screens' calls take
// their time.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ElraNix;
using MelviVex;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Mall
{
    public abstract class MallRun : EngineRun
    {
        readonly WebApplication server;
        protected readonly string BaseUrl;

        protected MallRun()
        {
            Player.Placeholders.Register();
            server = Server.Backend.Start("http://" + IPAddress.Loopback + ":0", DataFile).GetAwaiter().GetResult();
            BaseUrl = server.Urls.First() + "/";
            GalbevelRoomConfig.runurl_domainName_vroom = BaseUrl;
            GalbevelRoomConfig.runurl_domainName_mall = BaseUrl;
            GalbevelRoomConfig.runurl_assetbundle = BaseUrl + "windows54/";
            AutoInterface.token = null; // a fresh program: no token or user of an earlier server
            AutoInterface.user = null;
            Assert.True(AutoInterface.Login("13000000001", "house-one"));
        }

        public override void Dispose()
        {
            AutoInterface.Logout();
            AutoInterface.token = null;
            LoginUI.userData = null;
            Debug.logger.logEnabled = true; // the design scene's HouseDesignManager turns the log off
            Caching.CleanCache();
            Input.mousePosition = Vector3.zero;
            foreach (KeyCode k in new[] { KeyCode.Mouse0, KeyCode.Mouse1 }) Input.SetKey(k, false);
            base.Dispose();
            server.StopAsync().GetAwaiter().GetResult();
        }

        /// <summary>Signs in to the app1 session (LoginUI.userData) through the main scene's APIConnection, as the app does.</summary>
        protected void SignInApp1()
        {
            APIConnection api = APIConnection.instance;
            api.StartCoroutine(api.ReLoginThread("13000000001", "house-one"));
            Until(() => LoginUI.userData != null);
            UIManager.instance.LogInPage.SetActive(false);   // signed in: the page hides, as its own sign-in hides it
        }

        /// <summary>Runs frames (letting the worker threads of the screens' calls run) until the condition holds: at
        /// least 3000 frames, and up to 30 s on a busy machine.</summary>
        protected static void Until(Func<bool> done, string what = null)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < 3000 || clock.Elapsed.TotalSeconds < 30; i++)
            {
                if (done()) return;
                Frames(1);
                Thread.Sleep(1);
            }
            Assert.Fail("timed out" + (what == null ? "" : ": " + what));
        }

        /// <summary>Runs frames for about the given seconds of game time, letting worker threads finish.</summary>
        protected static void Seconds(float s)
        {
            for (float t = 0; t < s; t += 1f / 60) { Frames(1); Thread.Sleep(1); }
        }

        /// <summary>The data file of the stand-in: data.json and the mall's material products.</summary>
        static string s_dataFile;
        static string DataFile
        {
            get
            {
                if (s_dataFile != null) return s_dataFile;
                string file = s_dataFile = Path.Combine(AppContext.BaseDirectory, "mall-data.json"); // written anew once a run
                JObject db = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
                var products = (JArray)db["commodities"];
                products.Add(Product("505", "米色无纺布墙纸", "墙纸-墙纸-无纺布", ""));
                products.Add(Product("506", "橡木复合地板", "地面-地面-地板", ""));
                products.Add(Product("507", "实木踢脚线", "踢脚线-踢脚线-实木", ""));
                products.Add(Product("508", "圆形茶几", "家具城-客厅-茶几", ""));
                products.Add(Product("509", "抽象装饰画", "装饰类-挂件-挂画", "picture_509"));
                products.Add(Product("510", "棉麻窗帘", "窗帘-窗帘-布艺", "curtain_510"));
                var messages = (JArray)db["messages"];
                for (int i = 3; i <= 5; i++)
                    messages.Add(new JObject
                    {
                        ["message_id"] = "90" + i, ["user_id"] = "1", ["message_type"] = "user", ["msgTitle"] = "订单" + i,
                        ["content"] = "第" + i + "条消息", ["is_read"] = "0", ["add_time"] = "2026-12-0" + i + " 10:00:00"
                    });
                for (int i = 1; i <= 17; i++)   // the second user's seventeen, past a page of the message list
                    messages.Add(new JObject
                    {
                        ["message_id"] = (910 + i).ToString(), ["user_id"] = "2", ["message_type"] = "user", ["msgTitle"] = "消息" + i,
                        ["content"] = "第" + i + "条", ["is_read"] = "0", ["add_time"] = "2026-12-10 10:00:00"
                    });
                File.WriteAllText(file, db.ToString());
                return file;
            }
        }

        static JObject Product(string id, string name, string catalog, string model)
        {
            return new JObject
            {
                ["id"] = id, ["name"] = name, ["catalog"] = catalog, ["brand"] = "自营", ["price_region"] = "0-1000",
                ["goods_id"] = id, ["goods_name"] = name, ["goods_thumb"] = "placeholder/goods_" + id + ".png", ["goods_number"] = "1",
                ["model_name"] = model, ["shop_price"] = "￥99.00", ["specifications"] = "尺寸：100*100*10",
                ["texture_img"] = "placeholder/texture_" + id + ".png", ["bump_img"] = "placeholder/bump_" + id + ".png"
            };
        }
    }
}
