// Test helpers for the root folder's screens: a fresh backend stand-in (RestRun), the Player's scene table for the
// main scene "empty" and the plan editor's scene "PaintHouse3"; the user signed in through the program's own
// paths (the login page, by pointer, sets LoginUI.userData and shows the title bar; AutoInterface.Login the REST
// client's session). The
// first-use guides' PlayerPrefs are kept off (guide seen in this version) unless a test asks, and
// restored afterwards, since PlayerPrefs outlive the run.
using System;
using System.Linq;
using System.Threading;
using ElraNix;
using MelviVex;
using PelteVio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public abstract class RootRun : RestRun
    {
        public const string User = "13000000001", Password = "house-one";
        static readonly string[] GuideKeys = { "UseGuide_ViewUI", "UseGuide_DesignUI", "UseGuide_PaintUI" };
        readonly string[] savedGuides;

        protected RootRun()
        {
            savedGuides = GuideKeys.Select(k => PlayerPrefs.HasKey(k) ? PlayerPrefs.GetString(k) : null).ToArray();
            foreach (string k in GuideKeys) PlayerPrefs.SetString(k, UpdateVersionUI.m_CurVerNum);
            SceneManager.s_sceneBuilder = Player.Scenes.Build;
            Player.Placeholders.Register();

            AutoInterface.token = null;     // a fresh program: nothing claimed from an earlier server
            AutoInterface.user = null;
            LoginUI.userData = null;
            PelteVio.DrawBlue.HistoryManager.Instance.ClearAll();   // nor an earlier plan's undo steps
            Assert.True(AutoInterface.Login(User, Password));
            SceneManager.DoLoad(Player.Scenes.First);
            Frames(1);
            TitleBar.SignIn(User, Password);   // on the login page, by pointer
        }

        public override void Dispose()
        {
            for (int i = 0; i < GuideKeys.Length; i++)
                if (savedGuides[i] == null) PlayerPrefs.DeleteKey(GuideKeys[i]); else PlayerPrefs.SetString(GuideKeys[i], savedGuides[i]);
            LoginUI.userData = null;
            AutoInterface.Logout();
            AutoInterface.token = null;
            PaintHouseDataLoader.PaintHouseData = null;
            PaintHouseDataLoader.m_pJsonHouseType = null;
            PaintHouseDataLoader.sceneState = SceneState.New;
            Create3DHouse.blueJson = null;
            Create3DHouse.HouseJson3D = null;
            PelteVio.DrawBlue.GalbevelDraw2DManage.ClearAll();
            PelteVio.DrawBlue.HistoryManager.Instance.ClearAll();
            base.Dispose();
        }

        /// <summary>Clears a first-use guide's record, so the guide shows as on a first run of this version.</summary>
        protected static void GuideNotSeen(string key) { PlayerPrefs.DeleteKey(key); }

        /// <summary>Runs frames (the worker threads and the stand-in answer meanwhile) until the condition holds: at
        /// least the given number of frames, and up to 30 s on a busy machine.</summary>
        protected static void Until(Func<bool> done, Func<string> state = null, int frames = 1500)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; !done() && (i < frames || clock.Elapsed.TotalSeconds < 30); i++) { Frames(1); Thread.Sleep(2); }
            Assert.True(done(), "not reached in " + clock.Elapsed.TotalSeconds + " s" + (state == null ? "" : ": " + state()));
        }
    }
}
