/*
 * Fills a child Dropdown with the shared city names once CityDropdownList has them, then passes
 * each choice as text to an OnSelectedFromDropdown on the same GameObject. Start tries to fill the
 * dropdown at once. If the list is not ready, Start subscribes to CityDropDownListLoaded so the
 * fill happens when the download finishes. OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using ElraNix;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
	public class ProvinceCityDropdownListLoader : MonoBehaviour
	{
		public string defaultOptionString;

		private Dropdown dropDown 	= null;

		public LoadingState loadState = LoadingState.NotStart;

		public ProvinceCityDropdownListLoader ()
		{
		}

		public Dropdown ProvinceDropdown{
			get{
				return dropDown;
			}
		}

		void Start ()
		{
			// dropDown is never assigned elsewhere in this class, so the first child Dropdown
			// found becomes the target. Without one, the component disables itself.
			if (dropDown == null) {
				dropDown = gameObject.GetComponentInChildren<Dropdown> ();
			}
			if (dropDown == null) {
				Debug.LogError ("can not find dropdown component with GameObject: " + gameObject.name);
				enabled = false;
				return;
			}

			OnCityDropDownListLoaded (null);

			if (!loadState.Equals (LoadingState.Loaded)) {
				PelteVio.PelteVio.RegisterEvent(PelteVio.ConstEventName.CityDropDownListLoaded, OnCityDropDownListLoaded);
			}
		}

		public void OnDisable ()
		{
			if (loadState.Equals (LoadingState.Loaded)) {
				PelteVio.PelteVio.UnregisterEvent (PelteVio.ConstEventName.CityDropDownListLoaded, OnCityDropDownListLoaded);
			}
		}

		public void OnDestroy ()
		{
			// 销毁了事件注册监听
			PelteVio.PelteVio.UnregisterEvent(PelteVio.ConstEventName.CityDropDownListLoaded, OnCityDropDownListLoaded);
		}

		/// <summary>
		/// Runs both as a direct call from Start and as the event handler. It returns early once
		/// the dropdown is filled, so repeated events never fill it twice. If
		/// CityDropdownList.Instance is null, nothing happens.
		/// </summary>
		public virtual void OnCityDropDownListLoaded (object _obj)
		{
			if (loadState.Equals (LoadingState.Loaded)) {
				return;
			}

			if (CityDropdownList.Instance != null) {

				// if loaded is true,  and then
				if (CityDropdownList.Instance.loadState.Equals (LoadingState.Loaded) &&
				   !loadState.Equals (LoadingState.Loaded)) {

					// 设置显示的文本信息部分
					CityDropdownList.Instance.LoadCityListToDropdown (this);

					// 表示加载完成了
					loadState = LoadingState.Loaded;

					// Listeners are attached only after the options and the preselected value are
					// set, so the initial selection is not passed on as a user choice. Removing
					// all runtime listeners first keeps a single handler.
					dropDown.onValueChanged.RemoveAllListeners ();
					dropDown.onValueChanged.AddListener (OnDropdownValueChanged);

				} else {
					return;
				}
			}
		}

		/// <summary>
		/// Turns the chosen index into its option text (index 0 gives "全国") and passes the text,
		/// not the area id, to the receiver. Without a receiver the choice is ignored.
		/// </summary>
		private void OnDropdownValueChanged (int _id)
		{
			Debug.Log("Dropdown List value is:" + _id);
			if (dropDown == null)
				return;
			
			string city = dropDown.options [_id].text;
			// 通知选中了城市
			OnSelectedFromDropdown selected = gameObject.GetComponent<OnSelectedFromDropdown> ();
			if (selected == null)
				return;
			selected.OnSelectedString (city);
		}
	}

}
