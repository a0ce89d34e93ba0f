using UnityEngine;

namespace MaterialUI
{
	/// <summary>
	/// A const is copied into callers at compile time, so changing it needs their rebuild.
	/// </summary>
	public static class MaterialUIVersion
	{
		/// <summary>
		/// The current version of this plugin.
		/// </summary>
		public const string currentVersion = "1.1.3";
	}
}
