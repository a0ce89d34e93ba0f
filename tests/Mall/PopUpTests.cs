// The facade's pop-ups (GalbeZo.Api). The message box, modal or not, shows a title and a message and runs
// the action of the button pressed (OK, cancel, close) after closing; the timed prompt shows a message for its
// lifetime, across a scene load, centred on a given view. (The product pop-up is opened by the mall's and the
// favourites' info buttons: MallTests, FavouritesTests; the confirm box of a message's delete: MessageTests.)
using System.Collections.Generic;
using GalbeZo;
using GalbeZo.UIView;
using Tests.UI;
using UnityEngine;
using Xunit;

namespace Tests.Mall
{
    public class PopUpTests : EngineRun
    {
        public PopUpTests() { Player.Placeholders.Register(); }

        [Fact]
        public void TheMessageBoxClosesAndRunsTheActionOfTheButtonPressed()
        {
            var done = new List<string>();
            MessageBoxView box = Api.MessageBox_Show("亲，确定直接退出设计，不进行保存么？", "提示",
                () => done.Add("ok"), () => done.Add("cancel"), () => done.Add("close"));
            Assert.Equal(("提示", "亲，确定直接退出设计，不进行保存么？"), (box.txtTitle.text, box.txtMessage.text));
            Assert.Equal("MessageBoxView(Clone)", box.name);
            Ui.Click(box.btnOK);
            Frames(1);
            Assert.True(box == null);
            Assert.Equal(new[] { "ok" }, done);

            MessageBoxView modal = Api.MessageBox_ShowModal("确定要删除这条信息吗？", "提示", () => done.Add("ok"), () => done.Add("cancel"), () => done.Add("close"));
            Assert.Equal("MessageBoxViewModal(Clone)", modal.name);
            Ui.Click(modal.btnClose);
            Api.MessageBox_ShowModal("确定要删除这条信息吗？", "提示", () => done.Add("ok"), () => done.Add("cancel")).btnCancel.onClick.Invoke();
            Frames(1);
            Assert.Equal(new[] { "ok", "close", "cancel" }, done);
            Assert.Empty(Object.FindObjectsOfType<MessageBoxView>());

            // a button without an action only closes the box
            MessageBoxView plain = Api.MessageBox_Show("请先保存样板间！");
            Ui.Click(plain.btnOK);
            Frames(1);
            Assert.True(plain == null);
        }

        [Fact]
        public void ThePromptShowsItsMessageForItsLifetimeAcrossASceneLoadCentredOnAView()
        {
            PromptBoxView prompt = Api.PromptBoxView_Show("保存成功！", 2f);
            Assert.Equal("保存成功！", prompt.txtMessage.text);
            Engine.UnloadScene(true); // a scene load keeps it
            Frames(110);
            Assert.True(prompt != null);
            Frames(15);
            Assert.True(prompt == null);

            // centred on a view: a 200 x 100 view whose pivot is its bottom-left corner
            var view = Ui.Node("view", new GameObject("UICanvas", typeof(RectTransform), typeof(Canvas)).transform).GetComponent<RectTransform>();
            view.pivot = Vector2.zero;
            view.sizeDelta = new Vector2(200, 100);
            view.anchoredPosition = new Vector2(-300, 100);
            PromptBoxView over = Api.PromptBoxView_Show("请选择保存的尺寸", 2f, view);
            Assert.Equal(new Vector2(760, 690), over.contentPanel.GetComponent<RectTransform>().anchoredPosition); // corner (660, 640) on the screen
        }
    }
}
