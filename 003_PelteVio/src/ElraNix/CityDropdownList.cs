/*
 * Downloads the city list and keeps it in static storage that every dropdown reads. Start creates
 * the static list and dictionary and starts the request. LoadCityList posts the login token and
 * user id, and on success fills an ordered name list and a name-to-id map, both headed by "全国"
 * with an empty id. It then marks itself Loaded and raises CityDropDownListLoaded.
 * ProvinceCityDropdownListLoader waits for that event and calls LoadCityListToDropdown, which
 * copies the names into its Dropdown. Instance points at the last CityDropdownList to wake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using BestHTTP;
using System;
using ElraNix.DataNotConfuser;

namespace ElraNix
{
	public class CityDropdownList : VirtualSearchManager
	{
		[SerializeField]
		static private List<string>					mCityStrList= null;
		//使用这个来追踪是不是已下载
		[SerializeField]
		static public Dictionary<string, string>	mCityStrDict= null;

		public LoadingState loadState= LoadingState.NotStart;

		public static CityDropdownList Instance = null;


		// Use this for initialization
		private void Awake(){
			Instance = this;
		}

		void Start ()
		{
			mCityStrList = new List<string> ();
			mCityStrDict = new Dictionary<string, string> ();
			LoadCityFunc ();
		}

		/// <summary>
		/// Disabling the object stops its coroutines, so a request cut off mid-way leaves loadState
		/// at Loading, and re-enabling restarts the load. NotStart is skipped because Start does
		/// the first load, and data that is already Loaded is kept.
		/// </summary>
		void OnEnable ()
		{
			// 状态不是完全加载的
			if (loadState != LoadingState.NotStart &&
				loadState != LoadingState.Loaded) {
				LoadCityFunc ();
			}
		}

		private void LoadCityFunc(){
			Debuger.Log ("Load LoadCityFunc!!!");
			loadState = LoadingState.Loading;
			StartCoroutine (LoadCityList ());
		}

		System.Collections.IEnumerator LoadCityList ()
		{
			HTTPRequest	request = new HTTPRequest (new Uri (UrlManager.GetCityListUrl()), HTTPMethods.Post);

			request.AddField ("token", LoginUI.userData.data.token);
			request.AddField ("user_id", LoginUI.userData.data.user_id);

			request.Send ();

			// 等待数据发送过来
			yield return StartCoroutine (request);

			// A missing response gives null, which skips all parsing and leaves loadState at
			// Loading.
			string result = (request.Response != null) ? request.Response.DataAsText : null;

			Debug.Log ("City Info: " + result);

			if (result != null) {
				try {
					// 先用简单的数据类型把数据解析出来
					PreUIData predata = JsonMapper.ToObject<PreUIData> (result);

					// Only the shared code field is parsed first. Only "1001" is parsed again as
					// CityListData, "1000" and "1002" are ignored here, and any other code logs
					// the user out.
					if (predata.code.Equals ("1000")) {
						// post的参数有问题
					} else if (predata.code.Equals ("1001")) {
						try {
							CityListData data = JsonMapper.ToObject<CityListData> (result);

							if (data.data != null) {
								// Both collections are cleared before refilling, so a reload
								// replaces the entries instead of appending to them. A repeated
								// area_name makes the dictionary Add throw; the catch below logs
								// it and loadState is not set to Loaded.
								mCityStrList.Clear ();
								mCityStrDict.Clear ();
								// 添加上全国
								mCityStrList.Add ("全国");
								mCityStrDict.Add ("全国", string.Empty);

								int style_num = data.data.Count;
								// An empty city list leaves only the "全国" entry. In that case
								// loadState is not set to Loaded and the event is not raised.
								if (style_num != 0) {

									for (int i = 0; i < style_num; i++) {
										mCityStrList.Add (data.data [i].area_name);
										mCityStrDict.Add (data.data [i].area_name, data.data [i].area_id);
									}
									loadState = LoadingState.Loaded;

									PelteVio.PelteVio.SendEvent (PelteVio.ConstEventName.CityDropDownListLoaded, null);
								}
							}
						} catch (Exception e) {
							Debuger.Log (e.ToString ());
						}
					} else if (predata.code.Equals ("1002")) {
						// 此错误不再处理不再处理，在消息中处理
					} else {
						// 账号在别处登录，需要注销退出登录
						StaticFunction.ReLogIn ("Oops, 帐号在别处登录，请重新登录！");
					}
				} catch (Exception e) {
					Debuger.Log (e.ToString ());
				}
			}
			yield return null;
		}

		/// <summary>
		/// Fills the Dropdown that the loader found among its children in its own Start.
		/// </summary>
		public void LoadCityListToDropdown(ProvinceCityDropdownListLoader _loader){
			LoadCityListToDropdown (_loader.ProvinceDropdown);
		}

		/// <summary>
		/// Does nothing until the data is loaded. It rebuilds the options from mCityStrList, so
		/// option index i matches list index i. If "上海" is present its index is selected; for
		/// example, at position 3 the dropdown value becomes 3.
		/// </summary>
		void LoadCityListToDropdown (Dropdown _drop)
		{
			if (loadState == LoadingState.Loaded) {
				
				_drop.ClearOptions ();
				_drop.AddOptions (mCityStrList);
				
				if (mCityStrList.Contains ("上海")) {
					int index = mCityStrList.IndexOf ("上海");
					_drop.value = index;
				}
			}
		}

		/// <summary>
		/// Left empty; the city data is loaded through LoadCityFunc instead.
		/// </summary>
		public override void LoadData ()
		{
		}
	}
}
