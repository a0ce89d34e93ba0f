/*
 * Base for selectable UI parts; the manager switches off the one being replaced.
 */
using UnityEngine;

namespace ElraNix {
	public class UISelectedState : MonoBehaviour {
	#region Normal
		
		public UISelectedManager manager;

#region interface

		public virtual void setSelectedState( bool isSelected ) {}

#endregion
		
	#endregion
	}
}
