/*
 * Keeps one selected state at a time: choosing a new one calls setSelectedState(false) on the
 * previous one, and reselecting the current one does nothing.
 */
using UnityEngine;

namespace ElraNix {
	/// <summary>
	/// 控制UIView选中状态
	/// </summary>
	public class UISelectedManager : MonoBehaviour {
	#region Normal
	
		private UISelectedState currentSelectedState;

#region interface

		public virtual void setCurrentSelectedState( UISelectedState _state ) {
			//当选中相同的状态
			if ( currentSelectedState == _state ) return;

			if ( currentSelectedState != null ) currentSelectedState.setSelectedState( false );
			currentSelectedState = _state;
		}

#endregion
	
	#endregion
	}
}
