/*
 * Base search component: LoadData only logs an error unless overridden, Reset does nothing, and
 * SetUIInterface stores m_UIInterface.
 */
using UnityEngine;

namespace ElraNix {
	/// <summary>
	/// 搜索的时候被启用
	/// </summary>
	public class VirtualSearchManager : MonoBehaviour {
	#region Normal
		
		public UIInterface m_UIInterface;
		
		public virtual void SetUIInterface( UIInterface _ui ) { m_UIInterface = _ui; }
		public virtual void Reset() {}

		public virtual void LoadData() { Debuger.LogError( "Not implemented!" ); }
		
		
	#endregion
	}
}
