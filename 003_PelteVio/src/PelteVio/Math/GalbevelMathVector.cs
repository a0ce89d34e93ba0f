/*
 * Provides 2D vector helpers for polar and clockwise angles, moving points along a direction,
 * polygon area, a perpendicular and line intersection. GetIntersection builds general-form lines
 * with GetLine and uses GetAngle to reject near-parallel pairs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PelteVio.Math
{
	public static class MiaoMathVector
	{
		/// <summary>
		/// 获取向量的弧度
		/// </summary>
		/// <returns>弧度0~2π</returns>
		public static float GetAngle(this Vector2 ver)
		{
			// Returns the angle in [0, 2π) by quadrant, adding π or 2π to Atan. For example,
			// (-1,-1) gives π/4+π=5π/4. The zero vector logs and returns 0, and the last fallback
			// is reached only when a component is NaN.
			if (ver.x == 0)
			{
				if (ver.y == 0)
				{
					Debug.LogError("error:");
					return 0;
				}
				else if (ver.y > 0)// pi / 2+360°*n(n=0,1,2...)
					return Mathf.PI / 2;
				else if (ver.y < 0)// pi * 3 / 2 + 360° * n(n=0,1,2...)
					return Mathf.PI * 3 / 2;
			}
			else if (ver.x > 0)
			{
				if (ver.y == 0)
					return 0; // 0°+360°*n(n=0,1,2...)
				else if (ver.y > 0)// atan(y/x)+360°*n(n=0,1,2...) [0,pi/2]
					return Mathf.Atan(ver.y / ver.x);
				else if (ver.y < 0) // 360°+atan(y/x)+360°*n(n=0,1,2...) [pi*3/2,2π]
					return Mathf.PI * 2 + Mathf.Atan(ver.y / ver.x);
			}
			else if (ver.x < 0)
			{
				if (ver.y == 0)
					return Mathf.PI;
				else if (ver.y > 0) // 180°+atan(y/x) [pi/2,pi]
					return Mathf.PI + Mathf.Atan(ver.y / ver.x);
				else if (ver.y < 0) // 180°+atan(y/x)  [pi,pi*3/2]
					return Mathf.Atan(ver.y / ver.x) + Mathf.PI;
			}
			Debug.LogError("error:未知向量 " + ver);
			return 0;
		}
		
		/// <summary>
		/// 向量A 到 向量B 的顺时针夹角，范围0~360.
		/// </summary>
		/// <param name="from">A</param>
		/// <param name="to">B</param>
		public static bool GetAngleVerctorAtoB(Vector2 from, Vector2 to, ref float angle)
		{
			angle = 0;
			if(from.magnitude == 0 || to.magnitude == 0)
			{
				Debug.LogError("error: 传入向量长度为0");
				return false;
			}	
			try
			{
				// A positive cross product means to lies counterclockwise of from, so the angle
				// becomes 360 minus it. For example, from (1,0) to (0,1) gives 270, and to (0,-1)
				// gives 90. Clamping keeps rounding from pushing Acos to NaN.
				float cross = from.x * to.y - from.y * to.x;
				float rate = (from.x * to.x + from.y * to.y) / (from.magnitude * to.magnitude);
				rate = Mathf.Clamp(rate, -1, 1);
				angle = Mathf.Acos(rate) / Mathf.PI * 180;
				if (cross > 0)
				{
					angle = 360 - angle; // 顺时针为正角度
				}
				else if (from.normalized == -to.normalized)
				{
					angle = 180;
				}
				return true;
			}
			catch(Exception ex)
			{
				Debug.LogError("error: " + ex);
				return false;
			}
		}
		
		/// <summary>
		/// 获取from to向量方向 增加长度后的to点坐标
		/// </summary>
		public static Vector2 GetToVector(Vector2 from, Vector2 to, float len)
		{
			// If from equals to, the direction is zero and from is returned.
			return (to - from).normalized * len + from;
		}
		/// <summary>
		/// 获取(以pt1 pt2为半径，中心点为坐标的)圆上的两点：pt1,pt2 
		/// </summary>
		public static Vector2[] GetVector(Vector2 pt1, Vector2 pt2, float len)
		{
			// Example: pt1=(0,0), pt2=(4,0) and len=2 give (1,0) and (3,0), moved symmetrically
			// about the midpoint.
			Vector2 center = (pt1 + pt2) * 0.5f;
			float halfLen = len * 0.5f;
			return new [] { GetToVector(center, pt1, halfLen), GetToVector(center, pt2, halfLen) };
		}
		
		/// <summary>
		/// 多边形面积
		/// </summary>
		public static float GetArea(List<Vector2> szPoint)
		{
			// Sums cross products of triangles fanned from the first vertex, and the magnitude
			// makes the result positive for either winding. For example, unit square
			// (0,0),(1,0),(1,1),(0,1) sums to 2, giving area 1. An empty list throws on
			// szPoint[0].
			Vector3 a = Vector3.zero;
			Vector3 p0 = szPoint[0];
			for (int i = 1; i < szPoint.Count - 1; i++)
			{
				
				var v1 = (Vector3)szPoint[i] - p0;
				
				var v2 = (Vector3)szPoint[i + 1] - p0;
				
				a += Vector3.Cross(v1 , v2);
			}
			return a.magnitude / 2;
		}
		/// <summary>
		/// 求向量垂直向量， 逆时针（x, y）=>（y, -x）
		/// </summary>
		public static Vector2 GetVectorVertical(this Vector2 ver)
		{
			if (ver.x == 0f && ver.y == 0)
			{
				Debug.LogError("error:参数错误");
			}
			// Example: (1,0) gives (0,-1). A zero vector is only logged and normalizes to zero.
			return new Vector2(ver.y, -ver.x).normalized;
		}
		
		internal static Vector2 GetIntersection(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3)
		{
			#region 1.根据两个向量求直线ax + by + c = 0
			float A, B, C;
			if (!GetLine(out A, out B, out C, p0, p1))
			{
				Debug.LogError("error：传入点错误-" + p0 + p1);
				throw new Exception("error：传入点错误-" + p0 + p1);
			}
			float A1, B1, C1;
			if (!GetLine(out A1, out B1, out C1, p2, p3))
			{
				Debug.LogError("error：传入点错误-" + p2 + p3);
				throw new Exception("error：传入点错误-" + p2 + p3);
			}
			#endregion
			
			#region 2.两直线平行
			var angle1 = GetAngle(p1 - p0);
			var angle2 = GetAngle(p3 - p2);
			// 0.087 rad is about five degrees. Directions this close to equal, or to 2π or π
			// apart, are treated as parallel and throw.
			if (Mathf.Abs(angle1 - angle2) < 0.087 || Mathf.Abs(Mathf.Abs(angle1 - angle2) - Mathf.PI * 2) < 0.087) //相差在5度内
			{
				throw new Exception("error：两直线平行"+p0+p1+p2+p3);
			}
			if (Mathf.Abs(Mathf.Abs(angle1 - angle2) - Mathf.PI) < 0.087) 
			{
				throw new Exception("error：两直线平行"+p0+p1+p2+p3);
			}
			#endregion
			
			#region 3.求两直线交点
			// Uses Cramer's rule, taking y from a non-vertical line. Example: lines through
			// (0,0),(2,2) and (0,2),(2,0) give A=2, B=-2, C=0 and A1=-2, B1=-2, C1=4, so x=1 and
			// y=1.
			var x = (B * C1 - B1 * C) / (A * B1 - A1 * B);
			var y = 0f; 
			if(B != 0)
			{
				y = -(A * x + C) / B;
			}
			else if(B1 != 0)
			{
				y = -(A1 * x + C1) / B1;
			}
			else
			{
				throw new Exception("error：" + p0 + p1 + p2 + p3);
			}
			#endregion
			
			#region 4.返回交点
			return new Vector2(x, y);
			#endregion
		}
		/// <summary>
		/// 求线段所在直线
		/// </summary>
		/// <param name="A">直线系数</param>
		/// <param name="B">直线系数</param>
		/// <param name="C">直线系数</param>
		/// <param name="p0">线段上的点</param>
		/// <param name="p1">线段上的点</param>
		private static bool GetLine(out float A, out float B, out float C, Vector2 p0, Vector2 p1)
		{
			if (p0 == p1)
			{
				Debug.LogError("error:传入的是一样的点");
				A = B = C = 0;
				return false;
			}
			// A vertical line becomes x - p0.x = 0. Otherwise A=dy and B=-dx, and C is chosen so
			// that p0 satisfies Ax+By+C=0.
			if(p0.x == p1.x)
			{
				A = 1;
				B = 0;
				C = -p0.x;
				return true;
			}
			
			A = p1.y - p0.y;
			B = p0.x - p1.x;
			C = -(p0.y + A / B * p0.x) * B;
			return true;
		}
	}
}
