/*
 * References for a favorite sample house entry: its image, a delete button, a download-now button
 * and btn_download_old as a Transform. It has no logic.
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
public class mui_myfavorites_samplehouse_itemview : GalbevelUIView
{
	public Image img_display;
	public Transform btn_download_old;
	public Button btn_download_now;
	public Button btn_del;
}
