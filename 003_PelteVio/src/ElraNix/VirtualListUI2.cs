/*
 * Generic paged list in which a fixed set of child views in uis shows one page of server data at a
 * time. loadData stores the page, hides the selection marks and starts loadDataThread.
 * loadDataThread posts user, paging, search and token fields, plus any fields a subclass adds in
 * AddPostData, to the URL from getLoadUrl. It parses the reply as T and hands it to setUIData,
 * which fills the views in order, hides the unused ones and tells the page turner how many pages
 * exist. In batch-selection mode, selected views are moved to the end, removed on the server, and
 * the page is then reloaded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using BestHTTP;
using ElraNix;
using ElraNix.DataNotConfuser;
using UnityEngine.UI;
using LitJson;
using ElraNix.UI;

namespace ElraNix
{
	/*
	 * 虚拟列表管理UI，空间列表，商品列表都使用这个
	 * 
	 */

	// 定义泛型的类，注意泛型类的创建规范

	public class VirtualListUI2<T> : UIInterface where T : ElraNix.DataNotConfuser.UIData
	{
		// 注意这个是一个功能型的泛型，每个类都是使用 VirtualListUI ，定义类型的话会产生报错
		//把虚拟出来的物体都放在这个uis物体里面

		// 子物体的管理列表
		[SerializeField]
		protected List<UIInterface>				uis				= null;

		/// <summary>
		/// Page turner. setUIData shows it and calls Init with the page count, and hides it when
		/// page 0 comes back empty. It is used there without a check, so it must be assigned.
		/// </summary>
		[SerializeField]
		protected UITurnPage2 					m_UITurnPage	= null;

		/// <summary>
		/// Optional. After each filled page it is scrolled back to the top.
		/// </summary>
		[SerializeField]
		protected ScrollRect					m_ScrollRect	= null;

		// 搜索的名字
		[SerializeField]
		protected string						search_name		= null;
		// 搜索的装修风格id
		[SerializeField]
		protected string						search_style_id	= null;
		//Post过来的数据
		[SerializeField]
		public T								listData		= default(T);
		//0是户型 1是商品 2是空间
		[SerializeField]
		public int								m_Type			= -1;

		//临时被选中的列表
		[SerializeField]
		protected List<GameObject>				selectedGameObjects	= null;
		/// <summary>
		/// Batch-selection buttons wired by addButtonListen; all four, together with
		/// gameObjectsGrid, must be set before that call.
		/// </summary>
		public Button							selectedButton;
		public Button							selectAllButton;
		public Button							deleteButton;
		public Button							cancelButton;
		/// <summary>
		/// Parent that removed views are moved under, which places each of them last among its
		/// children.
		/// </summary>
		public GameObject						gameObjectsGrid		= null;

		/// <summary>
		/// Optional search manager. OnEnable gives it this list and resets it, and
		/// ResetSearchContent resets it again.
		/// </summary>
		public VirtualSearchManager				m_VirtualSearchManager = null;

		//关于翻页 

		//每一页有多少个
		[SerializeField]
		protected int							page_num			=  20;

		//加载过的状态
		protected LoadingState					loadingState	= LoadingState.NotStart;

		//当前是哪一页
		protected int 							currentPage 	= 0;


		public VirtualListUI2 ()
		{
		}

		/// <summary>
		/// page_num is replaced with the number of child views, so the server is asked for exactly
		/// as many items as there are slots. For example, 12 views give page_num 12 whatever the
		/// Inspector says.
		/// </summary>
		public void Awake(){
			//		设置页的显示数量，主要是一页显示多少个
			page_num	= uis.Count;
		}

		/// <summary>
		/// Registers with the search manager and the page turner each time the list is shown. The
		/// MyFavor design and house lists never reload here. Other lists reload the current page if
		/// the last load is still Loading or ended with an error. After a finished load, only the
		/// work, design, shop-house and uploaded-house lists reload. A list still in NotStart is
		/// not loaded here.
		/// </summary>
		public virtual void OnEnable(){
			// 注入为自己的UI管理
			if (m_VirtualSearchManager != null) {
				m_VirtualSearchManager.SetUIInterface (this);
				m_VirtualSearchManager.Reset ();
			}

			if (this is MyFavorDesignListUI2 ||
				this is MyFavorHouseListUI2) {
				// 当前已经加载过的，从不再主动加载，如果需要主动刷新需要自行刷新
				// 不主动刷新我的收藏的 商品和户型数据类型
			} else {

				// 正在加载的，或者是加载错误的需要继续刷新
				if (loadingState == LoadingState.Loading ||
				   loadingState == LoadingState.LoadWithError) {
					if (uis.Count != 0) {
						refreshUI ();
					}
				} else if (loadingState != LoadingState.NotStart) {
					// uis.Count == 0 表示是第一次进入
					// 其他的表示是使用而已，使用的页面都需要刷新
					if ( this is MyWorkListUI2 ||
						this is MyDesignListUI2 ||
						this is MyShopHouseListUI2 ||
						this is UserUploadHouseList) {
					
						if (uis.Count != 0) {
							refreshUI ();
						}
					}
				}
			}

			// 设置翻页
			if (m_UITurnPage != null) {
				m_UITurnPage.SetVirtualListUI (this);
			}
		}

		/// <summary>
		/// Reloads the page already shown, not page 0. Does nothing when there are no child views.
		/// </summary>
		public override void refreshUI ()
		{
			Debuger.LogError ("RefreshUI");
			//		判断个数是否过个页面了
			if (uis.Count == 0)
				return;
			loadData (currentPage);
		}

		/// <summary>
		/// Null means an empty result: every view is hidden, and the page turner is hidden only on
		/// page 0, so an empty later page keeps the turner visible. Otherwise the runtime type
		/// picks the filler, and a T that is neither HouseListData nor FavorProductListData is
		/// ignored.
		/// </summary>
		public override void setUIData (ElraNix.DataNotConfuser.UIData _data)
		{
			// 为null就是没数据
			if (_data == null) {

				// 没有任务数据，都设置为false
				int num = uis.Count;
				for (int i = 0; i < num; i++) {
					uis [i].gameObject.SetActive (false);
				}

				Debuger.Log ("currentPage: "+ currentPage);
				// 这个地方需要处理页码
				if (currentPage == 0) {
					m_UITurnPage.gameObject.SetActive (false);
				}
				return;
			}
			//使用Type 来解析Json 
			if (_data is HouseListData) {
				setHouseListData (_data as HouseListData);
			}else if(_data is FavorProductListData){
				setFavorProductListData (_data as FavorProductListData);
			}
		}

		private void setFavorProductListData(FavorProductListData _data){
			Debuger.Log ("FavorProductListData!");
			int data_len = _data.data.list.Count;

			// 处理大于填充的uis的数量
			if (data_len > uis.Count) {
				// Only as many items as there are views are shown; any extra items the server
				// returns are dropped.
				data_len = uis.Count;
			}

			for (int i = 0; i < data_len; i++) {
				// -1 uses plain setUIData. Any other value is passed with the item to
				// SetUIDataWithType.
				if (m_Type == -1) {
					uis [i].setUIData (_data.data.list [i]);
				} else {
					uis [i].SetUIDataWithType (_data.data.list [i], m_Type);
				}
			}

			// 没有数据了，就直接把原来的
			if (data_len < uis.Count) {
				for (int i = data_len, max = uis.Count; i < max; i++) {
					uis [i].gameObject.SetActive (false);
				}
			}

			//处理翻页的数据
			try {
				int page_total_num = 0;
				if(_data.data.total_num != null){
					page_total_num = int.Parse (_data.data.total_num);
				}else{
					Debuger.LogError ("数量有问题，无法查看到~");
				}

				// Returning here also skips the scroll reset below.
				if (page_total_num == 0) {
					return;
				}
				// Page count is the total divided by page_num, rounded up: 45 items at 20 per page
				// gives 2 with a remainder of 5, so 3 pages. A total that does not parse throws
				// into the catch, which logs it and skips the turner update.
				int _total_page = page_total_num / page_num;
				// 存在不是整十的数字，那么久需要新加一页
				if (page_total_num % page_num != 0) {
					_total_page++;
				}
				Debuger.Log ("_total_page :"+_total_page);
				m_UITurnPage.gameObject.SetActive (true);
				m_UITurnPage.Init (_total_page, currentPage);
				print ("*******初始化   页面跳转");
			} catch (Exception e) {
				Debuger.LogError (e.ToString ());
			}

			if (m_ScrollRect != null) {
				m_ScrollRect.verticalNormalizedPosition = 1;
			}
		}

		public virtual void setHouseListData (HouseListData _data)
		{
			int data_len = _data.data.list.Count;

			// 处理大于填充的uis的数量
			if (data_len > uis.Count) {
				data_len = uis.Count;
			}

			for (int i = 0; i < data_len; i++) {
				if (m_Type == -1) {
					uis [i].setUIData (_data.data.list [i]);
				} else {
					uis [i].SetUIDataWithType (_data.data.list [i], m_Type);
				}
			}

			// 没有数据了，就直接把原来的
			if (data_len < uis.Count) {
				for (int i = data_len, max = uis.Count; i < max; i++) {
					uis [i].gameObject.SetActive (false);
				}
			}

			//处理翻页的数据
			try {
				int page_total_num = 0;
				// Prefers the count field and falls back to total_num, whereas the
				// favourite-product filler above reads only total_num.
				if(_data.data.count != null){
					page_total_num = int.Parse (_data.data.count);
				}else if(_data.data.total_num != null){
					page_total_num = int.Parse (_data.data.total_num);
				}else{
					Debuger.LogError ("数量有问题，无法查看到~");
				}

				if (page_total_num == 0) {
					return;
				}
				int _total_page = page_total_num / page_num;
				// 存在不是整十的数字，那么久需要新加一页
				if (page_total_num % page_num != 0) {
					_total_page++;
				}

				m_UITurnPage.gameObject.SetActive (true);
				m_UITurnPage.Init (_total_page, currentPage);
				Debuger.Log ("*******初始化   页面跳转");
			} catch (Exception e) {
				Debuger.LogError (e.ToString ());
			}

			if (m_ScrollRect != null) {
				m_ScrollRect.verticalNormalizedPosition = 1;
			}
		}

		/// <summary>
		/// StopAllCoroutines cancels any earlier load or removal coroutine on this component that
		/// is still waiting, so only the latest page's response is applied. Selection marks are
		/// hidden before the request goes out.
		/// </summary>
		public override void loadData (int _page = 0)
		{
			Debuger.Log ("Run inside VirtualListUI2!!!");
			StopAllCoroutines ();
			currentPage = _page;
			//		取消高亮处理
			loadingState = LoadingState.Loading;
			unDisplaySelectedMarks ();
			StartCoroutine (loadDataThread (_page));
			Debug.LogError ("Load in VirtualListui2!");
		}

		/// <summary>
		/// Subclasses must return the list's endpoint. The base returns null, which the Uri
		/// constructor in loadDataThread rejects.
		/// </summary>
		public virtual string getLoadUrl(){
			Debuger.LogError ("Not Implemented !!!");
			return null;
		}

		/// <summary>
		/// Hook for list-specific fields. It is called after the shared fields and before Send, and
		/// the base only logs an error.
		/// </summary>
		public virtual void AddPostData(HTTPRequest _request){
			Debuger.LogError ("Not Implemented !!!");
			return;
		}


		public virtual IEnumerator loadDataThread (int _page)
		{
			Debug.Log ("###　run on gameobject: " + gameObject.name);

			HTTPRequest	request = new HTTPRequest (new Uri (getLoadUrl()), HTTPMethods.Post);

			// 添加请求参数
			request.AddField ("user_id", LoginUI.userData.data.user_id);
			// page_num and page go with the search name and style, so the server receives both the
			// filter and the page position.
			request.AddField ("page_num", page_num.ToString());
			request.AddField ("page", _page.ToString ());
			request.AddField ("search_name", search_name);
			request.AddField ("search_style", search_style_id);
			request.AddField ("token", LoginUI.userData.data.token);
			AddPostData (request);   // the list's own fields

			request.Send ();

			// 等待数据发送过来
			yield return StartCoroutine (request);

			string result = request.Response != null ? request.Response.DataAsText : null;

			// A missing response shows a snackbar and sets LoadWithError, which lets the next
			// OnEnable retry. Nothing on screen changes.
			if (result == null) {
				MaterialUI.SnackbarManager.Show ("系统返回信息错误！！",1, new UnityEngine.Color(0, 0, 0, 1), new UnityEngine.Color(255, 255, 255, 255), 18, String.Empty, () => {
					Debuger.Log("Action clicked");
				});
				loadingState = LoadingState.LoadWithError;
			}

			Debug.Log ("URL:" + getLoadUrl() + "resutl =》" + result);

			Debug.Log ("Request url: " + getLoadUrl ());

			if (result != null) {
				try {
					// 先用简单的数据类型把数据解析出来
					PreUIData predata = JsonMapper.ToObject<PreUIData> (result);

					// Only "1001" replaces listData and fills the views. "1002" is shown as an
					// empty result, and "1003" and "1009" both log the user out. Any code,
					// including "1000" or an unlisted one, ends in Loaded as long as parsing did
					// not throw.
					if (predata.code.Equals ("1000")) {
						Debuger.LogError("VirtualListUI,提交的数据错误！");
					} else if (predata.code.Equals ("1001")) {

						listData = JsonMapper.ToObject<T>(result);
						setUIData (listData);
					} else if (predata.code.Equals ("1002")) {
						setUIData (null);
					} else if (predata.code.Equals ("1003")) {
						StaticFunction.ReLogIn ("Oops, 帐号在别处登录，请重新登录！");
					} else if (predata.code.Equals ("1009")) {
						StaticFunction.ReLogIn ("Oops, 帐号在别处登录，请重新登录！");
					}

					loadingState = LoadingState.Loaded;
				} catch (Exception e) {
					// 数据出现为空的结果，或者是数据不匹配的错误，表示没有这个数据
					setUIData (null);
					//提示数据解析出错
					MaterialUI.SnackbarManager.Show ("系统返回信息错误！！",1, new UnityEngine.Color(0, 0, 0, 1), new UnityEngine.Color(255, 255, 255, 255), 18, String.Empty, () => {
						Debuger.Log("Action clicked");
					});
					Debuger.Log (e.ToString ());
					// Marking the error instead of Loaded lets OnEnable retry this page.
					loadingState = LoadingState.LoadWithError;
				}
			}
			yield return null;
		}

		// 显示我选中的设计界面
		public void displaySelectedMarks (bool _isdisplay)
		{
			// 这个变量太名字太长了，先取出来，然后再删除
			int uis_count = uis.Count;

			// Only the four selectable view types get marks. Any other view is skipped silently
			// here, while unSelectedMarks logs it.
			for (int i = 0; i < uis_count; i++) {
				// 处理我的设计界面
				if (uis [i] is BriefMyDesignInfoView) {
					(uis [i] as BriefMyDesignInfoView).displaySelectedMark (_isdisplay);
				} else if (uis [i] is BriefFavorHouseInfoView) {
					(uis [i] as BriefFavorHouseInfoView).displaySelectedMark (_isdisplay);
				} else if (uis [i] is BriefFavorProductInfoView) {
					(uis [i] as BriefFavorProductInfoView).displaySelectedMark (_isdisplay);
				} else if (uis [i] is BriefFavorDesignInfoView) {
					(uis [i] as BriefFavorDesignInfoView).displaySelectedMark (_isdisplay);
				} else {
					// 不知道是什么玩意
				}
			}
		}

		/// <summary>
		/// Sets each selectable view's selected state to false. The cancel button runs it before
		/// unDisplaySelectedMarks.
		/// </summary>
		private void unSelectedMarks ()
		{
			int uis_count = uis.Count;

			for (int i = 0; i < uis_count; i++) {
				if (uis [i] is BriefMyDesignInfoView) {
					(uis [i] as BriefMyDesignInfoView).setSelectedState (false);
				} else if (uis [i] is BriefFavorHouseInfoView) {
					(uis [i] as BriefFavorHouseInfoView).setSelectedState (false);
				} else if (uis [i] is BriefFavorProductInfoView) {
					(uis [i] as BriefFavorProductInfoView).setSelectedState (false);
				} else if (uis [i] is BriefFavorDesignInfoView) {
					(uis [i] as BriefFavorDesignInfoView).setSelectedState (false);
				} else {
					Debuger.LogError ("管理的类型错误！");
				}
			}
		}

		// 显示我选中的设计界面
		private void displaySelectedMarks ()
		{
			// 处理生成，默认的界面
			displaySelectedMarks (true);
		}

		// 隐藏我选中的设计界面
		private void unDisplaySelectedMarks ()
		{
			// 处理生成，默认的界面
			displaySelectedMarks (false);
		}

		/// <summary>
		/// Call once per list. Listeners are only added and never removed, so a second call doubles
		/// every handler.
		/// </summary>
		public void addButtonListen ()
		{
			//处理批量删除等比较特殊的界面

			// _selectedButton 设置成全选的状态，显示删除按钮
			selectedButton.onClick.AddListener(displaySelectedMarks);
			// _cancelButton 除了选中的外，都取消选中状态，隐藏删除按钮
			cancelButton.onClick.AddListener(unSelectedMarks);
			cancelButton.onClick.AddListener(unDisplaySelectedMarks);
			// _deleteButton 删除选中的对象， 需要发送请求到后端
			deleteButton.onClick.AddListener(removeSelectedGameObjectFromList);
			// _selectedButton 全选，处理批量数据
			selectAllButton.onClick.AddListener(selectedAllGameObjects);
		}

		/// <summary>
		/// Creates the list on first use and ignores an object that is already selected, so each
		/// object appears at most once.
		/// </summary>
		public void addToSelectedGameObjects (GameObject _obj)
		{
			if (selectedGameObjects == null) {
				selectedGameObjects = new List<GameObject> ();
			}
			if (!selectedGameObjects.Contains (_obj)) {
				selectedGameObjects.Add (_obj);
			}
		}

		public void removeFromSelectedGameObjects (GameObject _obj)
		{
			if (selectedGameObjects == null) {
				return;
			} else if (selectedGameObjects.Contains (_obj)) {
				selectedGameObjects.Remove (_obj);
			}
		}

		// 移除列表中的
		public virtual void removeSelectedGameObjectFromList ()
		{
			// With nothing selected, no request is sent and nothing moves.
			if (selectedGameObjects == null) {
				return;
			} else if (selectedGameObjects.Count == 0) {
				return;
			}

			// Walks the selection backwards so RemoveAt(i) does not shift the items still to
			// visit. Every selected object must carry a BriefMyDesignInfoView, because its
			// house_id is read through that cast.
			int selectCount = selectedGameObjects.Count;
			List<string> house_recom_ids = new List<string> ();

			//选择为选中状态，要删除的图片
			for (int i = selectCount - 1; i >= 0; i--) {
				// 退出活跃状态
				selectedGameObjects [i].SetActive (false);

				// 先从上级物体中退出
				selectedGameObjects [i].transform.parent = this.gameObject.transform;
				// 添加到队尾
				selectedGameObjects [i].transform.parent = gameObjectsGrid.transform;

				// 重新激活
				selectedGameObjects [i].SetActive (true);

				//添加所有要删除的对象的GameObject
				UIInterface _my_design_info_view = selectedGameObjects [i].GetComponent<UIInterface> ();

				//要加入的列表

				house_recom_ids.Add ((_my_design_info_view as BriefMyDesignInfoView).basedata.house_id);

				// 更新列表中的连接关系
				uis.Remove (_my_design_info_view);
				// Moving the view to the end of uis keeps the slot order matching the grid's child
				// order after the reparenting above, and leaves the remaining views at the front.
				uis.Add (_my_design_info_view);

				// 删除 selectedGameObjects[i] 对应的
				selectedGameObjects.RemoveAt (i);
			}

			// The server removal starts after the local reorder, and the page reloads only when it
			// has finished.
			StartCoroutine (RemoveAndRefresh (house_recom_ids));
		}

		//删除一个对象，需要发送请求
		public virtual IEnumerator RemoveAndRefresh (List<string> _list)
		{
			Debuger.LogError ("Virtual List UI :RemoveAndRefresh");
			//把列表添加成一个字符串，方便发送
			int list_count = _list.Count;
			// Joins the ids with commas, for example [a, b, c] gives "a,b,c". It reads _list[0]
			// directly, so the list must not be empty, which removeSelectedGameObjectFromList
			// ensures.
			string ids = _list [0];
			for (int i = 1; i < list_count; i++) {
				ids += "," + _list [i];
			}
			yield return StartCoroutine (APIConnection.instance.RemovePersonVirtual (ids));

			// Reloads the current page so the server's new contents replace the moved views.
			loadData (currentPage);

			yield return null;
		}

		// 获取激活中的物体数量
		protected int GetActiveGameObjectNum ()
		{
			// Counts the views whose own active flag is set, walking from last to first; the
			// direction does not change the total.
			int count = 0;
			for (int i = uis.Count, max = 0; i > max; i--) {
				if (uis [i - 1].gameObject.activeSelf) {
					count++;
				}
			}
			return count;
		}

		// 全选或者对全选的操作
		public virtual void selectedAllGameObjects ()
		{
			int count = uis.Count;

			if (selectedGameObjects == null) {
				selectedGameObjects = new List<GameObject> ();
			}
			// Acts as a toggle. When the selection count equals the active view count, every view
			// is cleared; otherwise every active view is selected. For example, 5 active and 5
			// selected clears all, while 5 active and 3 selected selects all 5. Every view must
			// carry a BriefMyDesignInfoView.
			if (GetActiveGameObjectNum () == selectedGameObjects.Count) {
				for (int i = 0; i < count; i++) {
					uis [i].gameObject.GetComponent<BriefMyDesignInfoView> ().setSelectedState (false);
				}
			} else {

				// 然后再全部设置为选中状态
				for (int i = 0; i < count; i++) {
					// 激活中的都设置为 选中的状态
					if (uis [i].gameObject.activeSelf) {
						uis [i].gameObject.GetComponent<BriefMyDesignInfoView> ().setSelectedState (true);
					}
				}
			}
		}

		// 取消所有选中的部分
		public virtual void unSelectedAllGameObjects ()
		{
			// Clears the selected state of every view, active or not; each view needs a
			// BriefMyDesignInfoView.
			int count = uis.Count;

			if (selectedGameObjects == null) {
				selectedGameObjects = new List<GameObject> ();
			}
			for (int i = 0; i < count; i++) {
				uis [i].gameObject.GetComponent<BriefMyDesignInfoView> ().setSelectedState (false);
			}
		}

		public override void resetUI ()
		{
			// Resets only the search state; listData and currentPage stay as they are.
			ResetSearchContent ();
		}

		// 重置关于搜索的内容
		public virtual void ResetSearchContent ()
		{
			// Empties both search fields, so the next load sends an empty search_name and
			// search_style.
			search_name = String.Empty;

			// 显示关闭搜索框
			if (m_VirtualSearchManager != null) {
				m_VirtualSearchManager.Reset ();
			}

			// 恢复全部状态
			search_style_id = String.Empty;
		}

		/// <summary>
		/// Only stores the name; it takes effect on the next loadData.
		/// </summary>
		public virtual void SetSearchName (string _name)
		{
			search_name = _name;
		}

		/// <summary>
		/// Stores the style id that the next request sends as search_style.
		/// </summary>
		public virtual void setSearchStyle (string _style)
		{
			search_style_id = _style;
		}
	}

}
