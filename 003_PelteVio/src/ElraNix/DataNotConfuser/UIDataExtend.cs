/*
 * Plain data classes that the JSON replies for the message list and message detail requests are
 * mapped onto. All values, including counts and flags, are kept as strings.
 */
namespace ElraNix.DataNotConfuser
{
    using System.Collections.Generic;

    #region MessageList

	public class MessageListData : UIData
	{
		public string code;
		public string message;
		public MessagePageData data;
	}

	public class MessagePageData : UIData
	{
		/// <summary>
		/// Total message count as text; MessageList parses it with int.Parse to work out the page
		/// count, so it must hold digits.
		/// </summary>
		public string count;
		public string no_read;
		public List<MessageBaseData> list;
	}

    public class MessageBaseData : UIData
    {
        public string message_id;
        public string message_type;
        public string msgTitle;
        public string content;
        public string is_read;
        public string add_time;
        public string user_id;
    }
    #endregion


	//-------------------------------------消息的接口

	public class MessageDetailData
	{
		public string code;
		public string message;
		public MessageContent data;
	}

	public class MessageContent
	{
		public string content;
	}
}
