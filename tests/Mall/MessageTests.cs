// The message centre (mctrl_message over ElneNix's mui_message_rootview): a page of the signed-in user's
// messages in the list's slots (title, read or unread), the page bar over all of them; a click opens a message and
// loads its text (the server then counts it read); a slot's delete button asks first, then deletes; "mark all
// read" and "delete all read". The user has five messages; the list has two slots, so three pages.
// The main scene's other message list (ElraNix's MessageList with its MyMessage rows) shows a page of fifteen
// messages, one row each, and its pager (previous and next) turns to the next; a row's delete, pressed by pointer,
// deletes its message; "read all" marks them read, and "delete read", asked first, deletes them. Both are opened
// through the title bar after a sign-in by pointer.
using System.Collections.Generic;
using System.Linq;
using ElneNix;
using GalbeZo.UIView;
using DraveVex;
using MaterialUI;
using Tests.UI;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mall
{
    public class MessageTests : MallRun
    {
        mui_message_rootview root;

        public MessageTests() { StartMain(); }

        /// <summary>Signs in on the login page by pointer and opens the message centre through the title bar.</summary>
        void OpenCentre()
        {
            Tests.TitleBar.SignIn();
            root = Tests.TitleBar.Open("mui_message_rootview").GetComponent<mui_message_rootview>();
        }

        mui_message_view[] Slots { get { return root.mui_listview.FindAllDisplayedItemView(); } }
        string[] Titles() { return Slots.Where(v => v.DisplayStatus == TorlaDex.DisplayStatus.Show).Select(v => v.title_close.text).ToArray(); }

        [Fact]
        public void APageOfMessagesIsListedAndAClickOpensOneWithItsText()
        {
            OpenCentre();
            Until(() => Titles().SequenceEqual(new[] { "欢迎", "设计已保存" }), "the first page");
            Assert.Equal((0, 2), (root.mui_paginationview.MinPageNumber, root.mui_paginationview.MaxPageNumber));
            Assert.True(Slots[0].icon_noreaded.activeSelf);
            Assert.True(Slots[1].icon_readed.activeSelf);

            Ui.Click(Slots[0]);
            Until(() => Slots[0].content.text == "欢迎使用", "the message's text");
            Assert.True(Slots[0].IsOpened && Slots[0].IsSelected && !Slots[1].IsSelected);
            Assert.True(Slots[0].obj_open.activeSelf);

            // the page bar's next page: the third and fourth messages; the next: the fifth alone
            Ui.Click(root.mui_paginationview.button_r1);
            Until(() => Titles().SequenceEqual(new[] { "订单3", "订单4" }), "the second page");
            Ui.Click(root.mui_paginationview.button_r1);
            Until(() => Titles().SequenceEqual(new[] { "订单5" }), "the last page");
            // two pages back: the first message is read now that it was opened
            Ui.Click(root.mui_paginationview.button_l2);
            Until(() => Titles().Length == 2 && Slots[0].icon_readed.activeSelf, "the first page, read");
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheMessageListShowsAllItsPagesMessagesAndARowsDeleteRemovesItsMessage()
        {
            // the second user's seventeen messages: fifteen on the first page; one deleted, the sixteenth is on the
            // second page, reached through the list's pager by pointer
            Tests.TitleBar.SignIn("13000000002", "house-two");
            var list = Tests.TitleBar.Open("MessageList").GetComponent<ElraNix.MessageList>();
            var rows = Field<List<ElraNix.MyMessage>>(list, "m_szpMyMessage");
            var pager = Field<ElraNix.UI.UITurnPage2>(list, "m_pTurnPage");
            string[] Shown() { return rows.Where(r => r.gameObject.activeSelf).Select(r => Field<Text>(r, "m_TitleText").text).ToArray(); }
            Until(() => Shown().Length == 15 && Shown()[3] == "消息4", "the first page");

            Ui.Press(Field<Button>(rows[3], "m_DeleteButton"));
            Until(() => Shown().Length == 15 && Shown()[3] == "消息5", "the fourth message deleted");
            Assert.Equal(2, Field<int>(pager, "m_nPagNum"));
            Ui.Press(Field<Button>(pager, "mSimpleNextButton"));
            Until(() => Shown().SequenceEqual(new[] { "消息17" }), "the sixteenth message");
            // hidden by its title bar button and shown again, the list loads its first page: the pager turns on from there
            Tests.TitleBar.Open("MessageList");
            Assert.False(list.gameObject.activeSelf);
            Tests.TitleBar.Open("MessageList");
            Until(() => Shown().Length == 15 && Shown()[3] == "消息5", "the first page on showing again");
            Ui.Press(Field<Button>(pager, "mSimpleNextButton"));
            Until(() => Shown().SequenceEqual(new[] { "消息17" }), "the sixteenth message again");
            Ui.Press(Field<Button>(pager, "mSimplePreviousButton"));
            Until(() => Shown().Length == 15 && Shown()[3] == "消息5", "the first page again");
            Ui.Press(Field<Button>(list, "m_OneKeyReadAllButton"));
            Until(() => rows.Where(r => r.gameObject.activeSelf).All(r => !Field<GameObject>(r, "m_NotReadMark").activeSelf), "all read");
            Ui.Press(Field<Button>(list, "m_pRemoveAllReadMsgsBtn"));
            var confirm = PelteVio.GalbevelUIManager.Instance.GetGameObjectByName("TwoCallBackDialog").GetComponent<TwoCallBacksDialog>();
            Assert.Equal("是否删除所有已读消息？", Field<Text>(confirm, "m_pAlertMsgText").text);
            Ui.Press(Field<Button>(confirm, "m_pConffirmButton"));
            Until(() => Shown().Length == 0, "read messages deleted");
        }

        [Fact]
        public void DeleteAsksFirstAndTheAllReadButtonsMarkAndClear()
        {
            OpenCentre();
            Until(() => Titles().SequenceEqual(new[] { "欢迎", "设计已保存" }), "the first page");
            Ui.Click(Slots[1].btn_delete);
            MessageBoxView ask = Object.FindObjectsOfType<MessageBoxView>().Single();
            Assert.Equal(("提示", "确定要删除这条信息吗？"), (ask.txtTitle.text, ask.txtMessage.text));
            Ui.Click(ask.btnCancel);
            Seconds(0.3f);
            Assert.Equal(new[] { "欢迎", "设计已保存" }, Titles());

            Ui.Click(Slots[1].btn_delete);
            Ui.Click(Object.FindObjectsOfType<MessageBoxView>().Single().btnOK);
            Until(() => Titles().SequenceEqual(new[] { "欢迎", "订单3" }), "the second message deleted");
            Assert.Equal(1, root.mui_paginationview.MaxPageNumber);

            Ui.Click(root.btn_mark_all_as_readed);
            Until(() => Slots.All(v => v.icon_readed.activeSelf), "all read");
            Ui.Click(root.btn_delete_all_readed);
            Until(() => root.mui_paginationview.MaxPageNumber == -1, "all read messages deleted: no pages");
            Assert.Empty(Titles());

            // with the server out of reach (a loopback port that nothing listens on), "mark all read" fails without a fault
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            MelviVex.GalbevelRoomConfig.runurl_domainName_vroom = "http://" + port.LocalEndpoint + "/";
            port.Stop();
            int errors = Errors;
            Ui.Click(root.btn_mark_all_as_readed);
            Seconds(1);
            Assert.Equal(errors, Errors);
        }
    }
}
