/*
 * Holds references to a favorite furniture entry's image and to its delete and info buttons; it
 * has no behavior of its own.
 */
using DG.Tweening;
using PelteVio;
using PelteVio.UI;
using TorlaDex;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// UIչʾ�������UIչʾ������Ѽ���ӵ���·������ҳ��
/// </summary>
public class mui_myfavorites_furniture_itemview : GalbevelUIView
{
	public Image img_display;
	public Button btn_delete;
	public Button btn_info;
}
