using UnityEngine;
using ElraNix.DataNotConfuser;


/*
 * 湖区 空间列表类型。
 * 
 */

namespace ElraNix
{
	/// <summary>
	/// Design list; paging, search and deletion all come from VirtualListUI2.
	/// </summary>
	public class DesignListUI2 : VirtualListUI2<HouseListData>
	{
		static public DesignListUI2 instance = null;

		public DesignListUI2 ()
		{
		}

		public void Awake(){
			instance = this;
		}

		public override string getLoadUrl(){
			return UrlManager.GetDesignListUrl ();
		}

		/// <summary>
		/// Hides the list (missing from the tree; written from its caller, the mall list, which shows in its place).
		/// </summary>
		public void CloseUI(){
			gameObject.SetActive (false);
		}
	}
}
