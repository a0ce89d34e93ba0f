/*
 * Computes snap targets while drawing: a dragged wall point, window, door or outline is pulled
 * onto a nearby wall point, onto the perpendicular foot on a wall, or into x or y alignment with
 * other points. Each candidate is a Mag holding the original position Old, the snapped position
 * New and a MagMode. GetPowerMag picks between candidates by the lower mode value first and the
 * shorter Old-to-New distance second. Every distance test uses the 0.1 in s_fMagLen, and a foot on
 * a segment is found by GetVerPoint followed by IsOnLine.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PelteVio.Math;

namespace PelteVio.DrawBlue
{
	public static partial class Magnet
	{
		/// <summary>
		/// Snap radius. Point snaps use a strict squared-distance test against 0.1², and axis
		/// alignment uses the same 0.1 on each coordinate.
		/// </summary>
		private static float s_fMagLen = 0.1f; //小于这个距离进行吸铁行为
		/// <summary>
		/// If an aligned coordinate is within this distance of a wall end's coordinate, the axis
		/// refinement of a wall snap is skipped.
		/// </summary>
		private static float s_fNeedXY = 0.1f;//小于此值进行xy方向垂直吸铁调整
		/// <summary>
		/// Tries three tiers in order and returns at the first that applies. First, the closest
		/// point within 0.1 gives P2P. Next, the closest wall foot within 0.1 gives P2L, which axis
		/// alignment may refine. Only when no wall is in reach does it fall back to alignment with
		/// any point through GetMagXY.
		/// </summary>
		public static MagGalbevelWallPoint GetMag(Vector2 pt, GalbevelDraw2DWallPoint point, List<GalbevelDraw2DWall> szWall, List<GalbevelDraw2DWallPoint> szPoint)
		{
			//----------------注意：此函数可选择启动X、Y调整---------------------------或p2p

			//最基础的吸铁也行， 如果满足基础吸铁，直接返回！

			MagGalbevelWallPoint ret = new MagGalbevelWallPoint();
			//第一级 P2P
			int index = GetMagIndex(pt, szPoint);
			if(index >= 0)
			{
				ret.movePoint = point;
				ret.point = szPoint[index];
				SetMag(pt, szPoint[index].GetPostion(), MagMode.P2P, ref ret.mag);
				return ret;
			}
			//第二级 P2L
			Vector2 resultPt = new Vector2(0f, 0f);
			index = GetMagIndexWithWalls(pt, szWall, ref resultPt);
			if(index >= 0)
			{
				ret.movePoint = point;
				ret.wall = szWall[index];
				SetMag(pt, resultPt, MagMode.P2L, ref ret.mag);

				//舍弃当前wall 点
				List<GalbevelDraw2DWallPoint> szCurPoint = new List<GalbevelDraw2DWallPoint>();
				if(szPoint != null)
				{
					szCurPoint.AddRange(szPoint);
				}
				if(szCurPoint.Contains(ret.wall.m_pStartPoint))
				{
					szCurPoint.Remove(ret.wall.m_pStartPoint);
				}
				if(szCurPoint.Contains(ret.wall.m_pEndPoint))
				{
					szCurPoint.Remove(ret.wall.m_pEndPoint);
				}
				
				//还会满足 px 和 py 吸铁
				MagGalbevelWallPoint magGalbevel = GetMagXY(pt, point, szCurPoint);
				if(magGalbevel.mag.Mode == MagMode.No)
				{
					return ret;
				}
				//下面判断是是不是为P2P
				//mag P2P下，根本不进行线距离计算；
				if(magGalbevel.mag.Mode == MagMode.P2P)
				{
					return magGalbevel;
				}
				else if(magGalbevel.mag.Mode == MagMode.P2XY)
				{
					//相当于两个垂线交于点上
					Vector2 vWall = ret.wall.m_pEndPoint.GetPostion() - ret.wall.m_pStartPoint.GetPostion();
					// A two-axis alignment is reduced to one axis using the wall's direction. A
					// mostly horizontal wall (|dx| > |dy|) keeps x alignment; otherwise y is kept.
					// For example, wall (0,0)-(5,1) keeps x.
					if(Mathf.Abs(vWall.x) > Mathf.Abs(vWall.y))
					{
						magGalbevel.mag.Mode = MagMode.P2X;
					}
					else
					{
						magGalbevel.mag.Mode = MagMode.P2Y;
					}
				}

				//线的端点X、端点Y
				Vector2 wallPoint0 = ret.wall.m_pStartPoint.GetPostion();
				Vector2 wallPoint1 = ret.wall.m_pEndPoint.GetPostion();
				// When the aligned x is at least 0.1 from both wall end x values and GetPointLineX
				// yields a point, that point replaces the foot as the target with mode P2LX. Every
				// other outcome returns the plain P2L result.
				if(magGalbevel.mag.Mode == MagMode.P2X && IsP2LNeedXY(wallPoint0.x, wallPoint1.x, magGalbevel.mag.New.x))
				{
					Vector2 resultPtX;
					bool bLineX = GetPointLineX(magGalbevel.mag.New.x, ret.wall.m_pStartPoint.GetPostion(), ret.wall.m_pEndPoint.GetPostion(), out resultPtX);
					if(bLineX)
					{
						ret.xPoint = magGalbevel.xPoint;
						SetMag(pt, resultPtX, MagMode.P2LX, ref ret.mag);
					}
					return ret;
				}
				else if(magGalbevel.mag.Mode == MagMode.P2Y && IsP2LNeedXY(wallPoint0.y, wallPoint1.y, magGalbevel.mag.New.y))
				{
					Vector2 resultPtY;
					bool bLineY = GetPointLineY(magGalbevel.mag.New.y, ret.wall.m_pStartPoint.GetPostion(), ret.wall.m_pEndPoint.GetPostion(), out resultPtY);
					if(bLineY)
					{
						ret.yPoint = magGalbevel.yPoint;
						SetMag(pt, resultPtY, MagMode.P2LY, ref ret.mag);
					}
					return ret;
				}
				else
				{
					Debug.LogError("error:逻辑错误 " + magGalbevel.mag.Mode);
					return ret;
				}
			}
			else if(szPoint != null && szPoint.Count > 0)
			{
				//第三级 P2XY			
				ret = GetMagXY(pt, point, szPoint);
				return ret;
			}
			return ret;
		}

		/// <summary>
		/// 看似吸铁墙体，其实只管墙体
		/// </summary>
		public static MagGalbevelWallPoint GetMag(Vector2 pt, GalbevelDraw2DWall wall)
		{
			// Only the foot on this one wall is tested, not its end points. ret keeps its default
			// mag when the foot is off the segment or 0.1 or more away.
			MagGalbevelWallPoint ret = new MagGalbevelWallPoint();
			Vector2 resultPt = new Vector2(0f, 0f);
			if(IsMagWithWall(pt, wall, ref resultPt))
			{
				ret.wall = wall;
				SetMag(pt, resultPt, MagMode.P2L, ref ret.mag);
			}
			return ret;
		}
		private static bool IsP2LNeedXY(float x0, float x1, float x)
		{
			// Example: for wall ends at x=0 and x=5, x=4.95 returns false because 5 is within 0.1,
			// while x=2.0 returns true.
			if(Mathf.Abs(x - x0) < s_fNeedXY || Mathf.Abs(x -x1) < s_fNeedXY)
				return false;
			return true;
		}
		/// <summary>
		/// Finds the point nearest to pt in x alone and the point nearest in y alone, breaking
		/// exact ties by closeness on the other axis. It then sets the mode by which of the two
		/// distances are under 0.1.
		/// </summary>
		private static MagGalbevelWallPoint GetMagXY(Vector2 pt, GalbevelDraw2DWallPoint point, List<GalbevelDraw2DWallPoint> szPoint)
		{
			MagGalbevelWallPoint ret = new MagGalbevelWallPoint();
			ret.mag.Mode = MagMode.No;
			
			// The implicit bool of a Unity object is false for null or destroyed objects, so a
			// missing moving point yields No.
			if(!point)
			{
				return ret;
			}
			if(szPoint == null || szPoint.Count <= 0)
			{
				return ret;
			}
			ret.xPoint = ret.yPoint = szPoint[0];
			ret.mag.Old = pt;
			ret.movePoint = point;
			
			float Min_X = Mathf.Abs(ret.xPoint.GetPostion().x - pt.x);
			float Min_Y = Mathf.Abs(ret.yPoint.GetPostion().y - pt.y);
			float tmp_X = Min_X;
			float tmp_Y = Min_Y;
			for(int i = 1; i < szPoint.Count; i++)
			{
				tmp_X = Mathf.Abs(szPoint[i].GetPostion().x - pt.x);
				if(tmp_X < Min_X)
				{
					Min_X = tmp_X;
					ret.xPoint = szPoint[i];
				}
				else if(tmp_X == Min_X)
				{
					if(Mathf.Abs(szPoint[i].GetPostion().y - pt.y) < Mathf.Abs(ret.xPoint.GetPostion().y - pt.y))
					{
						ret.xPoint = szPoint[i];
					}
				}
				tmp_Y = Mathf.Abs(szPoint[i].GetPostion().y - pt.y);
				if(tmp_Y < Min_Y)
				{
					Min_Y = tmp_Y;
					ret.yPoint = szPoint[i];
				}
				else if(tmp_Y == Min_Y)
				{
					if(Mathf.Abs(szPoint[i].GetPostion().x - pt.x) < Mathf.Abs(ret.yPoint.GetPostion().x - pt.x))
					{
						ret.yPoint = szPoint[i];
					}
				}
			}
			
			// Example: pt=(1.05,2.0), A=(1.0,5.0), B=(3.0,2.04). A is nearest in x (0.05) and B in
			// y (0.04), both under 0.1 and different, giving P2XY with New=(1.0,2.04). P2P needs
			// one point within a 0.1 square, not a circle.
			if(Min_X < s_fMagLen && Min_Y < s_fMagLen)
			{
				if(ret.xPoint == ret.yPoint)
				{
					ret.mag.Mode = MagMode.P2P;
					ret.point = ret.xPoint;
				}
				else
				{
					ret.mag.Mode = MagMode.P2XY;
				}
				ret.mag.New = new Vector2(ret.xPoint.GetPostion().x, ret.yPoint.GetPostion().y);
			}
			else if(Min_X < s_fMagLen)
			{
				ret.mag.Mode = MagMode.P2X;
				ret.mag.New = new Vector2(ret.xPoint.GetPostion().x, pt.y);
			}
			else if(Min_Y < s_fMagLen)
			{
				ret.mag.Mode = MagMode.P2Y;
				ret.mag.New = new Vector2(pt.x, ret.yPoint.GetPostion().y);
			}
			else
			{
				ret.mag.Mode = MagMode.No;
			}
			
			return ret;
		}
		/// <summary>
		/// For each wall, offers P2P to either end within 0.1, and P2L to the foot when it lies
		/// within the segment's box and within 0.1. It keeps the best so far through GetPowerMag.
		/// The window is attached whether or not anything snapped.
		/// </summary>
		public static MagGalbevelDoor GetMag(Vector2 pt, GalbevelDraw2DWindow window, List<GalbevelDraw2DWall> szpWall)
		{
			MagGalbevelDoor min = new MagGalbevelDoor();
			Mag minMag = min.mag;
			Vector2 verPt, wStart, wEnd;
			MagGalbevelDoor curGalbevel;
			foreach(GalbevelDraw2DWall w in szpWall)
			{
				curGalbevel = new MagGalbevelDoor();
				curGalbevel.wall = w;
				curGalbevel.mag.Mode = MagMode.No;
				
				wStart = w.m_pStartPoint.GetPostion();
				wEnd = w.m_pEndPoint.GetPostion();
				//1、半径内 -p2p
				if(IsMagLength(pt, wStart))
				{
					SetMag(pt, wStart, MagMode.P2P, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					// Equal here means curGalbevel won, so it replaces the current best.
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
				if(IsMagLength(pt, wEnd))
				{
					SetMag(pt, wEnd, MagMode.P2P, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
				verPt = GetVerPoint(wStart, wEnd, pt);
				if(IsOnLine(verPt, wStart, wEnd) && IsMagLength(verPt, pt))
				{
					//-p2l
					SetMag(pt, verPt, MagMode.P2L, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
			}
			min.moveWindow = window;
			return min;
		}
		/// <summary>
		/// Uses the same selection as the window overload; only the moving door is attached.
		/// </summary>
		public static MagGalbevelDoor GetMag(Vector2 pt, GalbevelDraw2DDoor door, List<GalbevelDraw2DWall> szpWall)
		{
			MagGalbevelDoor min = new MagGalbevelDoor();
			Mag minMag = min.mag;
			Vector2 verPt, wStart, wEnd;
			MagGalbevelDoor curGalbevel;
			foreach(GalbevelDraw2DWall w in szpWall)
			{
				curGalbevel = new MagGalbevelDoor();
				curGalbevel.wall = w;
				curGalbevel.mag.Mode = MagMode.No;
				
				wStart = w.m_pStartPoint.GetPostion();
				wEnd = w.m_pEndPoint.GetPostion();
				//1、半径内 -p2p
				if(IsMagLength(pt, wStart))
				{
					SetMag(pt, wStart, MagMode.P2P, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
				if(IsMagLength(pt, wEnd))
				{
					SetMag(pt, wEnd, MagMode.P2P, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
				verPt = GetVerPoint(wStart, wEnd, pt);
				if(IsOnLine(verPt, wStart, wEnd) && IsMagLength(verPt, pt))
				{
					//-p2l
					SetMag(pt, verPt, MagMode.P2L, ref curGalbevel.mag);
					minMag = GetPowerMag(min.mag, curGalbevel.mag);
					if(minMag.Equal(curGalbevel.mag))
					{
						min = curGalbevel;
					}
				}
			}
			min.movedoor = door;
			return min;
		}
		
		/// <summary>
		/// Aligns pt with one reference point on a single axis; when both axes are within 0.1, y
		/// wins. Example: rfePt=(0,0) and pt=(0.05,0.08) give P2Y with New=(0.05,0).
		/// </summary>
		public static Mag GetMag (Vector2 rfePt, Vector2 pt)
		{
			//相等时，优先吸Y轴
			if(Mathf.Abs(pt.y - rfePt.y) < s_fMagLen)
			{
				return new Mag(){Old = pt, New = new Vector2(pt.x, rfePt.y), Mode = MagMode.P2Y};
			}
			else if(Mathf.Abs(pt.x - rfePt.x) < s_fMagLen)
			{
				return new Mag(){Old = pt, New = new Vector2(rfePt.x, pt.y), Mode = MagMode.P2X};
			}
			else
				return new Mag(){Mode = MagMode.No};
		}
		
		#region 面与面吸铁
		
		/// <summary>
		/// Only the first two vertices of each array are used, as segment ends. Against each other
		/// segment it tries the four end-to-end P2P pairs and each own end projected onto the other
		/// segment (P2L). It also tries each other end projected onto the own segment (L2P, where
		/// Old is the foot and New the other end). Every candidate is folded into min.
		/// </summary>
		private static Mag GetMag(Vector2[] szVertex, List<Vector2[]> othSzVertex)
		{
			Vector2 verPt, pt0, pt1, p0, p1;
			Mag min = new Mag();
			Mag curMag = new Mag();
			for(int i = 0; i < othSzVertex.Count; i++)
			{
				curMag.Mode = MagMode.No;
				p0 = szVertex[0];
				p1 = szVertex[1];
				//对应坐标index，发生冲突的，分别计算mag。返回最小mag
				pt0 = othSzVertex[i][0];
				pt1 = othSzVertex[i][1];
				//p2p
				if(IsMagLength(p1, pt1))
				{
					SetMag(p1, pt1, MagMode.P2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				if(IsMagLength(p0, pt0))
				{
					SetMag(p0, pt0, MagMode.P2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				if(IsMagLength(p0, pt1))
				{
					SetMag(p0, pt1, MagMode.P2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				if(IsMagLength(p1, pt0))
				{
					SetMag(p1, pt0, MagMode.P2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				//p2l
				verPt = GetVerPoint(pt0, pt1, p0);
				if(IsOnLine(verPt, pt0, pt1) && IsMagLength(verPt, p0))
				{
					SetMag(p0, verPt, MagMode.P2L, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				verPt = GetVerPoint(pt0, pt1, p1);
				if(IsOnLine(verPt, pt0, pt1) && IsMagLength(verPt, p1))
				{
					SetMag(p1, verPt, MagMode.P2L, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				verPt = GetVerPoint(p0, p1, pt0);
				if(IsOnLine(verPt, p0, p1) && IsMagLength(verPt, pt0))
				{
					SetMag(verPt, pt0, MagMode.L2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
				verPt = GetVerPoint(p0, p1, pt1);
				if(IsOnLine(verPt, p0, p1) && IsMagLength(verPt, pt1))
				{
					SetMag(verPt, pt1, MagMode.L2P, ref curMag);
					min = GetPowerMag(min, curMag);
				}
			}
			//返回最小mag
			return min;
		}
		/// <summary>
		/// Keeps the best result over all own segments.
		/// </summary>
		private static Mag GetMag(List<Vector2[]> szVertex, List<Vector2[]> othSzVertex)
		{
			Mag ret = new Mag();
			Mag curMag = new Mag();
			foreach(Vector2[] v in szVertex)
			{
				curMag = GetMag(v, othSzVertex);
				ret = GetPowerMag(curMag, ret);
			}
			return ret;
		}
		//设置吸附向量
		private static Mag SetMag(Vector2 old, Vector2 newv, MagMode mode, ref Mag mag)
		{
			// Writes through the reference and also returns the updated value.
			mag.Old = old;
			mag.New = newv;
			mag.Mode = mode;
			return mag;
		}
		#endregion
		
		/// <summary>
		/// Returns the foot of the perpendicular from v3 onto the infinite line through v1 and v2.
		/// It is not limited to the segment, so callers check it with IsOnLine. Lines within 0.001
		/// of horizontal or vertical take shortcuts.
		/// </summary>
		public static Vector2 GetVerPoint (Vector2 v1, Vector2 v2, Vector2 v3)
		{
			//点差距线段，垂直点
			Vector2 pt = new Vector2 ();
			//如果y2=y1则垂直点为：(x3,y1)
			if (Mathf.Abs(v1.y - v2.y) < 0.001f) {
				pt.x = v3.x;
				pt.y = v1.y;
				return pt;
			}
			//如果x2=x1则垂直点为：(x1,y3)
			if (Mathf.Abs(v1.x - v2.x) < 0.001f) {
				pt.x = v1.x;
				pt.y = v3.y;
			}
			else
			{
				// Example: line (0,0)-(2,2) with v3=(2,0) gives x=8/8=1. y=1 then follows from the
				// slope, so the foot is (1,1).
				pt.x = ((v1.y - v2.y) * (v1.x * (v3.y - v2.y) + v2.x * (v1.y - v3.y)) + v3.x * (v1.x - v2.x) * (v1.x - v2.x)) / ((v1.y - v2.y) * (v1.y - v2.y) + (v1.x - v2.x) * (v1.x - v2.x));
				pt.y = (pt.x - v1.x) * (v1.y - v2.y) / (v1.x - v2.x) + v1.y;
			}
			return pt;
		}
		
		/// <summary>
		/// No loses to any other mode. Otherwise the smaller MagMode value wins, and equal modes go
		/// to the shorter displacement, with m1 winning exact ties.
		/// </summary>
		private static Mag GetPowerMag(Mag m1, Mag m2)
		{
			if(m1.Mode == MagMode.No)
				return m2;
			if(m2.Mode == MagMode.No)
				return m1;
			//权重高优先处理
			if (m1.Mode < m2.Mode)
				return m1;
			else if (m2.Mode < m1.Mode)
				return m2;
			
			//等权重，计算距离短的优先处理
			if (IsSmall(m1.Old - m1.New, m2.Old - m2.New))
				return m1;
			else
				return m2;
		}
		//是否不大于
		private static bool IsSmall(Vector2 v1, Vector2 v2)
		{
			if (v1.x * v1.x + v1.y * v1.y <= v2.x * v2.x + v2.y * v2.y)
				return true;
			else
				return false;
		}
		//是否垂直点在线上
		public static bool IsOnLine(Vector2 v1, Vector2 v2, Vector2 v3)
		{
			// This is an inclusive bounding-box test, not a collinearity test. It means "on the
			// segment" only for points already on the line, such as GetVerPoint results.
			if (v1.x >= v2.x && v1.x <= v3.x || v1.x >= v3.x && v1.x <= v2.x )
				if (v1.y >= v2.y && v1.y <= v3.y || v1.y >= v3.y && v1.y <= v2.y)
					return true;
			return false;
		}
		
		//获取终点
		private static Vector2 GetEndPoint(int i, Vector2[] szVertex)
		{
			// Treats the array as a closed ring; for length 4, i=3 gives vertex 0.
			if (i == szVertex.Length - 1)
				return szVertex[0];
			else 
				return szVertex[i + 1];
		}
		//半径内
		private static bool IsMagLength(Vector2 v1, Vector2 v2)
		{
			// The distance must be strictly under 0.1; squares are compared, so no square root is
			// needed.
			if ((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y) < s_fMagLen * s_fMagLen)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 获取吸铁点Index，-1时表示不存在。
		/// </summary>
		private static int GetMagIndex(Vector2 v1, List<GalbevelDraw2DWallPoint> _szWallPoints)
		{
			// The threshold shrinks to each new best, so the closest point wins and the earlier
			// index wins exact ties. Returns -1 for a null or empty list or when nothing is in
			// range.
			int index = -1;
			if(_szWallPoints == null)
			{
				return index;
			}
			if(_szWallPoints.Count == 0)
			{
				return index;
			}
			//差距多小吸铁
			float fSamllestLength = s_fMagLen;
			int count = _szWallPoints.Count;
			for(int i = 0; i < count; i ++)
			{
				//最小吸附距离
				if((v1 - _szWallPoints[i].GetPostion()).magnitude < fSamllestLength)
				{
					//最接近向量
					fSamllestLength = (v1 - _szWallPoints[i].GetPostion()).magnitude;
					index = i;
				}
			}
			return index;
		}
		/// <summary>
		///  以线的角度，为吸铁
		/// </summary>
		private static int GetMagIndexWithWalls(Vector2 v1, List<GalbevelDraw2DWall> _szWalls, ref Vector2 result)
		{
			// Runs the same nearest search over wall feet lying within their segment. result is
			// written only when a foot is found.
			int index = -1;
			//差距多小吸铁
			float fSamllestLength = s_fMagLen;
			
			if(_szWalls == null)
			{
				return index;
			}
			if(_szWalls.Count == 0)
			{
				return index;
			}
			{
				Vector2 a,b, suckPoint;
				int count = _szWalls.Count;
				for(int i = 0; i < count; i ++)
				{
					a = _szWalls[i].m_pStartPoint.GetPostion();
					b = _szWalls[i].m_pEndPoint.GetPostion();
					suckPoint = (GetVerPoint(a, b,v1));
					if(IsOnLine(suckPoint, a, b))
					{
						if((v1 - suckPoint).magnitude < fSamllestLength )
						{
							fSamllestLength = (v1 - suckPoint).magnitude;
							index = i;
							result = suckPoint;
						}
					}
				}
			}
			
			return index;
		}

		/// <summary>
		/// 只吸点
		/// </summary>
		private static bool IsMagWithWall(Vector2 v1, GalbevelDraw2DWall wall, ref Vector2 result)
		{
			Vector2 a, b, c;
			bool blIsMag = false;
			//吸点的鼠标坐标
			a = wall.m_pStartPoint.GetPostion();
			b = wall.m_pEndPoint.GetPostion();
			c = GetVerPoint(a, b, v1);
			if(IsOnLine(c, a, b))
			{
				if((v1 - c).magnitude < s_fMagLen)
				{
					result = c;
					blIsMag = true;
				}
			}
			//最接近点为c
			return blIsMag;
		}
		
		public static bool IsMagLength(GalbevelDraw2DWallPoint p0, GalbevelDraw2DWallPoint p1)
		{
			return IsMagLength(p0.GetPostion(), p1.GetPostion());
		}
		public static bool IsSamePoint(Vector2 p0, Vector2 p1)
		{
			// Inclusive at 0.1, unlike IsMagLength, so points exactly 0.1 apart count as the same
			// here but do not snap.
			if((p0 - p1).magnitude <= 0.1f)
				return true;
			return false;
		}
	}
}
