/*
 * Fixed-size message list, a root holder for the inbox widgets, and the item view. The list
 * collects its item views once from its children in InitUI and indexes them by child order; items
 * cannot be added afterwards. Each item view keeps three flags: read, opened and selected. Each
 * setter switches a pair of objects or recolours both read icons.
 */
using TorlaDex;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElneNix
{
    public class mui_message_listview : GalbevelUICollectionView<mui_message_view>
    {
        /// <summary>
        /// Null until InitUI runs, so ItemCount and the lookups fail before then.
        /// </summary>
        mui_message_view[] itemviews;

        /// <summary>
        /// 这是个静态列表  不支持动态添加数据
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return this.itemviews.Length;
            }
            set
            {
                // The count comes only from the children found in InitUI, so any assignment
                // throws.
                throw new NotSupportedException("我们手动调整数目");
            }
        }

        /// <summary>
        /// 查找所有展示的item
        /// </summary>
        /// <returns></returns>
        public override mui_message_view[] FindAllDisplayedItemView()
        {
            // Returns the same array, including hidden and vanished views, not a copy.
            return itemviews;
        }

        /// <summary>
        /// 查找对应的item的索引
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override int FindItemIndex(mui_message_view view)
        {
            // Reference comparison; a view that is not in the list gives -1.
            for (int i = 0; i < itemviews.Length; i++)
            {
                mui_message_view itemview = itemviews[i];
                if (itemview == view)
                {
                    return i;
                }
            }
            return -1;
        }

        public override mui_message_view FindItemView(int index)
        {
            // An out-of-range index returns null rather than throwing.
            if (index >= 0 && index < ItemCount)
            {
                return this.itemviews[index];
            }
            return null;
        }

        public override void InitUI()
        {
            base.InitUI();
            // The null check keeps repeated InitUI calls from collecting the children again.
            if (itemviews == null)
            {
                this.itemviews = this.GetComponentsInChildren<mui_message_view>();
            }

        }
    }

    public class mui_message_rootview : GalbevelUIView
    {
        public Button btn_mark_all_as_readed;
        public Button btn_delete_all_readed;
        public mui_message_listview mui_listview;
        public TorlaDex.Components.GalbevelUIPaginationView mui_paginationview;
    }


    public class mui_message_view : GalbevelUIView
    {
        [Tooltip("打开状态的标题")]
        public Text title_open;
        [Tooltip("关闭状态的标题")]
        public Text title_close;

        [Tooltip("打开状态的消息内容")]
        public Text content;

        [Tooltip("按钮 删除")]
        public Button btn_delete;

        [Tooltip("已经阅读的图片")]
        public GameObject icon_readed;

        [Tooltip("尚未阅读的图片")]
        public GameObject icon_noreaded;

        [Tooltip("选中的颜色")]
        public Color color_selected;

        [Tooltip("未选中的颜色")]
        public Color color_noselected;

        public GameObject obj_open;
        public GameObject obj_close;

        bool isReaded;
        bool isOpened;
        bool isSelected;

        /// <summary>
        /// Both title texts get the same title so the open and closed states match. The content is
        /// cleared; SetUIData_content fills it later. Defaults are unread and collapsed.
        /// </summary>
        public void SetUIData(string title,string message,bool isreaded= false,bool isopened= false)
        {
            title_open.text = title;
            title_close.text = title;
            content.text = null;


            IsReaded = isreaded;
            IsOpened = isopened;
        }

        public void SetUIData_content(string content)
        {
            this.content.text = content;
        }


        public bool IsReaded
        {
            get
            {
                return isReaded;
            }
            set
            {
                isReaded = value;
                // Exactly one of the two read-state icons is active at a time.
                icon_readed.gameObject.SetActive(isReaded);
                icon_noreaded.gameObject.SetActive(!isReaded);
            }
        }

        public bool IsOpened
        {
            get
            {
                return isOpened;
            }
            set
            {
                isOpened = value;
                // Exactly one of the open and closed layouts is active at a time.
                obj_open.gameObject.SetActive(isOpened);
                obj_close.gameObject.SetActive(!isOpened);
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;


                // Selection only recolours both icons, active or not, so the colour survives later
                // changes to IsReaded. Both icons need a VectorImage component.
                if (isSelected)//正在选中
                {
                    icon_readed.GetComponent<MaterialUI.VectorImage>().color = (this.color_selected);
                    icon_noreaded.GetComponent<MaterialUI.VectorImage>().color =(this.color_selected);
                }
                else//没有选中
                {
                    icon_readed.GetComponent<MaterialUI.VectorImage>().color = (this.color_noselected);
                    icon_noreaded.GetComponent<MaterialUI.VectorImage>().color = (this.color_noselected);
                }

                
            }
        }
    }
}
