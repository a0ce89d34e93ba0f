using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix {
	/// <summary>
	/// 点击加载模型时显示状态的UI
	/// 可以显示 加载 下载 什么也不显示
	/// </summary>
	public class VirtualLoadingStateManager : MonoBehaviour {
		/// <summary>
		/// Base implementations are empty; subclasses decide how each loading state is displayed.
		/// </summary>
		public virtual void SetLoadingStateUI( LoadingState _state ) {}
		public virtual void setDownloadaAddress( string _code, string _abs_url ) {}
	}
}
