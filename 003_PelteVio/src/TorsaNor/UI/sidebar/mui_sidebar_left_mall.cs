/*
 * Builds the mall catalog tree from dash-separated paths and tracks which top-level category is
 * selected. SetUIData_CommodityMulu restarts InitTreeview. InitTreeview waits for the end of the
 * frame, adds one path per entry, gives nodes with children the add/sub icons and leaves no icon,
 * and sets top-level icons by category text. Only then does it call the tree's InitUI. InitUI
 * wires tree clicks and the favorites button: a layer-1 click becomes lastTreeNodeView and
 * recolors the favorites button, while a favorites click collapses that node and recolors it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorreVia.UGUI.Effect;
using PelteVio.UI;
using TorsaNor.UI.collectionview;
using TorlaDex;
using TorlaDex.Components;
using TorlaDex.Components.Complex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorsaNor.UI.sidebar
{
	[AddComponentMenu("TorsaNor/UI/sidebar/mui_sidebar_left_mall")]
	public class mui_sidebar_left_mall : GalbevelUIPanel
	{
		public GalbevelUIButton			button_favorites;
		public MiaoUITreeView		galbevelUITreeView_catalog;
		public mui_collectionview_commodity mui_collectionview_commodity;
		public GalbevelUIPaginationView galbevelUIPaginationView;
		public Panel_CommodityInformation panel_CommodityInformation;

		/// <summary>
		/// ��
		/// </summary>
		public Sprite icon_add;
		/// <summary>
		/// ��
		/// </summary>
		public Sprite icon_sub;
		/// <summary>
		/// Per-category icons, matched against the text of top-level nodes in InitTreeview.
		/// </summary>
		public Sprite icon_jiajv;
		public Sprite icon_dimian;
		public Sprite icon_qiangmian;
		public Sprite icon_chuanglian;
		public Sprite icon_dengjv;
		public Sprite icon_zhuangshilei;
		public Sprite icon_shenghuolei;

		/// <summary>
		/// �������������
		/// </summary>
		public GalbevelUIButton searchButton;
		public InputField inputSearchInfo;
		/// <summary>
		/// ���ڼ�¼����ͬ�����ѡ��״̬
		/// </summary>
		private TreeNodeView lastTreeNodeView;

		/// <summary>
		/// Each entry is one leaf path with levels separated by '-', two or three levels deep. The
		/// first segment is the top-level category that InitTreeview matches for icons. Each call
		/// returns a new array.
		/// </summary>
		public static String[] getCommodityMulu()
		{
            return new string[] {
                "家具城-卧室-床",
                "家具城-卧室-床垫",
                "家具城-卧室-卧室套装",
                "家具城-卧室-床头柜",
                "家具城-卧室-床尾凳",
                "家具城-卧室-梳妆台",
                "家具城-卧室-穿衣镜/衣帽架",
                "家具城-卧室-妆台镜/妆凳",
                "家具城-卧室-衣柜",

                "家具城-客厅-电视柜",
                "家具城-客厅-酒柜/装饰柜",
                "家具城-客厅-屏风",
                "家具城-客厅-古架/花架",
                "家具城-客厅-酒吧",
                "家具城-客厅-吧椅衣",
                "家具城-客厅-帽架",
                "家具城-客厅-厅柜",
                "家具城-客厅-茶椅",
                "家具城-客厅-休闲椅",
                "家具城-客厅-沙发",
                "家具城-客厅-斗柜",
                "家具城-客厅-茶几/边桌",
                "家具城-客厅-鞋柜",
                "家具城-客厅-玄关",


                "家具城-餐厅-餐桌",
                "家具城-餐厅-餐椅",
                "家具城-餐厅-餐厅套装",


                "家具城-书房-书桌/书台",
                "家具城-书房-书柜/书架",
                "家具城-书房-书椅/转椅",


                "家具城-儿童房-儿童床",
                "家具城-儿童房-儿童床垫",


                "地面-地板",
                "地面-地砖",
                "地面-地毯",
                "墙面-墙纸",
                "墙面-踢脚线",


                "窗帘-窗帘",


                "灯具-吊灯",
                "灯具-吸顶灯",
                "灯具-筒灯/射灯",
                "灯具-落地灯",
                "灯具-台灯",
                "灯具-LED灯/光源",
                "灯具-壁灯",


                "装饰类-画品",
                "装饰类-花品-仿真花",
                "装饰类-花品-仿真花",
                "装饰类-花品-仿真花",


                "装饰类-摆件-工艺品摆件",
                "装饰类-摆件-陶瓷摆件",
                "装饰类-摆件-铜制摆件",
                "装饰类-摆件-茶具",


                "装饰类-挂件-挂画",
                "装饰类-挂件-照片墙",
                "装饰类-挂件-相框",
                "装饰类-挂件-油画",


                "生活类-布艺-床上用品",
                "生活类-布艺-桌布",
                "生活类-布艺-抱枕/靠垫",


                "生活类-日用品-收纳用品",
                "生活类-日用品-雨伞雨具",
                "生活类-日用品-净化除味",
                "生活类-日用品-浴室用品",
                "生活类-日用品-洗晒/熨烫",
                "生活类-日用品-缝纫/针织用品",
                "生活类-日用品-清洁工具",
            };
		}

		public IEnumerator InitTreeview(string[] mulu)
		{
			// Building is deferred to the end of the current frame and then runs as a single
			// WaitForAction delegate, before the tree's InitUI.
			yield return new WaitForEndOfFrame();
			yield return new WaitForAction(() => {
				// ����Ŀ¼���Treeview���� --begin
				foreach (string path in mulu)
				{
					// For example, "墙面-墙纸" splits into the two segments "墙面" and "墙纸", which are
					// passed as one path.
					string[] _path = path.Split('-');
					galbevelUITreeView_catalog.AddNodeByPath(_path);
				}

				// ��Ϊ�������з�level���ģ�level����Ϊ1
				foreach(TreeNode node in galbevelUITreeView_catalog.RootNode.GetAllChildren_DepthFirst())
				{
					// Any node with children gets icon_add when closed and icon_sub when open;
					// leaf nodes get no icon.
					if(node.children.Count > 0)
					{
						// ��
						node.icon_close = icon_add;
						// ��
						node.icon_open = icon_sub;
					}
					else
					{
						node.icon_close = null;
						node.icon_open = null;
					}
				}

				// ����һ���ڵ�
				foreach(TreeNode node in galbevelUITreeView_catalog.RootNode.children)
				{
					// This runs after the depth-first pass, so these icons replace add/sub on
					// matching top-level nodes, the same for open and closed. Top-level text that
					// matches no case keeps add/sub.
					if(node.text == "家具城")
					{
						node.icon_close = node.icon_open = icon_jiajv;
					}

					if(node.text == "地面")
					{
						node.icon_close = node.icon_open = icon_dimian;
					}

					if(node.text == "墙面")
					{
						node.icon_close = node.icon_open = icon_qiangmian;
					}

					if(node.text == "窗帘")
					{
						node.icon_close = node.icon_open = icon_chuanglian;
					}

					if(node.text == "灯具")
					{
						node.icon_close = node.icon_open = icon_dengjv;
					}

					if(node.text == "装饰类")
					{
						node.icon_close = node.icon_open = icon_zhuangshilei;
					}

					if(node.text == "生活类")
					{
						node.icon_close = node.icon_open = icon_shenghuolei;
					}

				}

				// ����Ŀ¼���Treeview���� --end
			});

			// The tree's InitUI runs only after all nodes and icons are in place.
			galbevelUITreeView_catalog.InitUI();
		}

		public override void InitUI ()
		{
			base.InitUI ();

			galbevelUITreeView_catalog.OnItemViewClickedEvent += GalbevelUITreeView_catalog_OnItemViewClickedEvent;

			// ����ղؼ��չ���ر�
			button_favorites.OnPointerClickEvent += onclick_button_favorites;
		}

		public void SetUIData_CommodityMulu(string[] mulu)
		{
			// Stopping first means a second call cancels a build still waiting for the end of the
			// frame, so two builds cannot both add their paths. It also stops every other
			// coroutine on this panel.
			StopAllCoroutines();
			StartCoroutine(InitTreeview(mulu));
		}

		private void onclick_button_favorites(System.Object sender, System.EventArgs e)
		{
			// ��Ʒ�ղ�
			if(sender == button_favorites && button_favorites != null && lastTreeNodeView != null)
			{
				// Collapses the remembered category, paints its first ChangeColorEffect image with
				// the effect's positive click color, then refreshes the tree. The node must carry
				// a ChangeColorEffect with at least one image.
				lastTreeNodeView.isSpread = false;
				Color positive_color = lastTreeNodeView.GetComponent<ChangeColorEffect>().clickColor_positive;
				lastTreeNodeView.GetComponent<ChangeColorEffect>().images[0].GetComponent<Image>().color = positive_color;
				galbevelUITreeView_catalog.UpdateUI();
			}
		}

		private void GalbevelUITreeView_catalog_OnItemViewClickedEvent (object sender, TreeNodeViewArgs e)
		{
			// ����Ĭ��treeNodeView.node.layer = 1���㼶���ڵ㿪ʼ��
			// ���Ե��Childʱ��layer = 2
			// ����ϼ��ڵ㲻�ٸ�ѡ��״̬
			if(e.TreeNodeView.node.layer == 1)
			{
				// Clicking a different category collapses the previous one. Clicking the same node
				// again leaves its expansion as the tree set it.
				if(lastTreeNodeView != null && lastTreeNodeView != e.TreeNodeView)
				{
					lastTreeNodeView.isSpread = false;
				}
				lastTreeNodeView = e.TreeNodeView;
				// ��Ʒ�ղ�
				Color positive_color = button_favorites.GetComponent<ChangeColorEffect>().clickColor_positive;
				button_favorites.GetComponent<ChangeColorEffect>().images[0].GetComponent<Image>().color = positive_color;
				galbevelUITreeView_catalog.UpdateUI();
			}
		}
	}
}
