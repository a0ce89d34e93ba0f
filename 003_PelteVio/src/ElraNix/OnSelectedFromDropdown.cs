/*
 * Receiver that ProvinceCityDropdownListLoader looks up on its own GameObject to report a chosen
 * city. Subclasses override these methods, and the base versions only log an error.
 */
using UnityEngine;

namespace ElraNix
{
	public class OnSelectedFromDropdown : MonoBehaviour
	{

		public OnSelectedFromDropdown ()
		{
		}

		public virtual void OnSelectedIndex(int _index){
			Debug.LogError ("Not Implemented!!!");
		}

		public virtual void OnSelectedString(string _str){
			Debug.LogError ("Not Implemented!!!");
		}
	}
}
