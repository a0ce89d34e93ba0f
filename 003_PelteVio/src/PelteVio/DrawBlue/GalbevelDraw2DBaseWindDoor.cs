/*
 * Abstract base class for window and door components placed on walls, with a shared test for
 * whether a point lies along a wall segment.
 */
using UnityEngine;

namespace PelteVio.DrawBlue
{
	public abstract class GalbevelDraw2DBaseWindDoor : MonoBehaviour
	{
		/// <summary>
		/// 获取中心坐标
		/// </summary>
		public abstract Vector2 GetPostion();
		/// <summary>
		/// 获取宽度
		/// </summary>
		public abstract float GetWidth();
		
		/// <summary>
		/// (注意：其他情况辨别的话，Magnet中有IsOnLine)
		/// 理想墙体上
		/// </summary>
		protected static bool IsOnLine(Vector2 v1, Vector2 v2, Vector2 v3)
		{
			// For a near-horizontal or near-vertical wall, only the coordinate along the wall is
			// checked, and it must lie strictly between the ends. So (2,7) counts as on wall
			// (0,0)-(4,0). Any other wall uses Magnet's inclusive box test.
			if(Mathf.Abs(v2.y - v3.y) < 0.001f)
			{
				if (v1.x > v2.x && v1.x < v3.x || v1.x > v3.x && v1.x < v2.x)
				{
					return true;
				}
				return false;
			}
			if(Mathf.Abs(v2.x - v3.x) < 0.001f)
			{
				if (v1.y > v2.y && v1.y < v3.y || v1.y > v3.y && v1.y < v2.y)
				{
					return true;
				}
				return false;
			}
			return Magnet.IsOnLine(v1, v2, v3);
		}
		/// <summary>
		/// 吸附墙的厚度
		/// </summary>
		public abstract void FitWallThickness();
	}
}
