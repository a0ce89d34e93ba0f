/*
 * Empty panel component with no fields or behavior; it can be added from the component menu and
 * runs in edit mode.
 */
using PelteVio.UI;
using TorsaNor.UI.collectionview;
using TorlaDex;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MGUIE = MaterialUI.MaterialUIExtensions;

namespace TorsaNor.UI.panel
{
	[ExecuteInEditMode]
	[AddComponentMenu("TorsaNor/UI/panel/mui_panel_wallpaper_info")]	//	��ק���˵�·��
	public class mui_panel_wallpaper_info : GalbevelUIComponent
	{
		public mui_panel_wallpaper_info ()
		{
		}
	}
}
