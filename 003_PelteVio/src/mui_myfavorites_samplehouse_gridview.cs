/*
 * Collection view over the samplehouse item views gathered from its children by InitUI. Every
 * lookup needs InitUI to have run first, and ItemCount is 0 until then.
 */
using System;
using System.Linq;
using PelteVio;
using TorlaDex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UIչʾ������
/// </summary>
public class mui_myfavorites_samplehouse_gridview : GalbevelUICollectionView<mui_myfavorites_samplehouse_itemview>
{
	private mui_myfavorites_samplehouse_itemview[] items;

	public override int ItemCount {
		get
		{
			return items==null?0: items.Length;
		}

		set
		{
			// Setting ItemCount always throws NotImplementedException.
			throw new NotImplementedException ("��֧�ֵ�������");
		}
	}

	/// <summary>
	/// ����������Ϊ��ʾ״̬�ģ����
	/// </summary>
	/// <returns>���ؽ��</returns>
	public override mui_myfavorites_samplehouse_itemview[] FindAllDisplayedItemView ()
	{
		// Unlike the furniture grid, an item counts as shown when its DisplayStatus equals Show,
		// not by isActiveAndEnabled.
		var result = items.Where (v => v != null && v.DisplayStatus == DisplayStatus.Show);
		return result.ToArray ();
	}

	/// <summary>
	/// ����ָ������ĵ�����
	/// </summary>
	/// <returns>The item index.</returns>
	/// <param name="view">View.</param>
	public override int FindItemIndex (mui_myfavorites_samplehouse_itemview view)
	{
		// Compares by reference and returns the first match, or -1.
		for (int i = 0; i < this.items.Length; i++) {
			if (view == this.items [i]) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// ����ָ��������item
	/// </summary>
	/// <returns>The item view.</returns>
	/// <param name="index">Index.</param>
	public override mui_myfavorites_samplehouse_itemview FindItemView (int index)
	{
		// Out-of-range indexes return null.
		if (index >= 0 && index < this.items.Length) {
			return this.items [index];
		}
		return null;
	}

	public override void InitUI ()
	{
		base.InitUI ();

		// Inactive children are skipped, and children added later need another InitUI.
		items = GetComponentsInChildren<mui_myfavorites_samplehouse_itemview> ();
	}
}
