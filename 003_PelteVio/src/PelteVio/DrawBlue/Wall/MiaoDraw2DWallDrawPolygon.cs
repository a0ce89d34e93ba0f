/*
 * Builds the outline polygon of one wall, with its thickness, so that it meets the walls on each
 * side at both end points. It sorts the walls at each end by angle and picks the two neighbours
 * there. A straight wall becomes a six-vertex shape, and a bezier1 wall becomes two offset sampled
 * curves. Corners facing a neighbour are moved to where the offset edges cross, and when the
 * intersection throws they fall back to a plain offset point.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PelteVio.Math;

namespace PelteVio.DrawBlue.Wall
{
	public class MiaoDraw2DWallDrawPolygon : MonoBehaviour
	{
		[SerializeField]
		private GalbevelDraw2DWall					m_pWall;
		[SerializeField]
		private GalbevelImagePolygon				m_pPolygon;
		/// <summary>
		/// 生成墙的多边形并返回。
		/// </summary>
		public static List<Vector2> GetPolygon(GalbevelDraw2DWall wall, bool impact)
		{
			// Sorting first is required so that the cyclic neighbour lookups return the walls
			// adjacent by angle. wall0 and wall1 are null together, as are wall2 and wall3, which
			// is why only wall0 and wall2 are checked below.
			wall.m_pStartPoint.SortWall ();
			wall.m_pEndPoint.SortWall ();
			GalbevelDraw2DWall wall0 = wall.m_pStartPoint.GetWallFirstCounterclockwise (wall);
			GalbevelDraw2DWall wall1 = wall.m_pStartPoint.GetWallEndCounterclockwise (wall);
			GalbevelDraw2DWall wall2 = wall.m_pEndPoint.GetWallFirstCounterclockwise (wall);
			GalbevelDraw2DWall wall3 = wall.m_pEndPoint.GetWallEndCounterclockwise (wall);
			Vector2 p0 = wall.m_pStartPoint.GetPostion ();
			Vector2 p1 = wall.m_pEndPoint.GetPostion ();
			if (impact) {
				// reset the wall that link the star point.
				if (wall0)
					wall0.ReDrawWall (false);
				if (wall1)
					wall1.ReDrawWall (false);
				// reset the wall that link the end point.
				if (wall2)
					wall2.ReDrawWall (false);
				if (wall3)
					wall3.ReDrawWall (false);
			}
			// the vertical vector.
			Vector2 vv = (p1 - p0).GetVectorVertical () * wall.GetThickness () * 0.5f;
			Vector2 vp0 = p0 + vv;
			Vector2 vp1 = p0 - vv;
			Vector2 vp2 = p1 + vv;
			Vector2 vp3 = p1 - vv;
			if (wall.GetWallShape () == DataWall.wallShape.straight) {
				// the new vertics.
				Vector2[] ps = new Vector2[6];
				Vector2 v0;
				Vector2 sp0 = Vector2.zero;
				Vector2 ep0 = Vector2.zero;
				// The vertex order runs around the outline: 0 start centre, 1 start +face, 2 end
				// +face, 3 end centre, 4 end -face, 5 start -face.
				ps [0] = p0;
				ps [3] = p1;
				if (wall0 == null) { // the first wall on start point.
					ps [1] = vp0;
					ps [5] = vp1;
				} else {
					// The +face corner is clipped against wall1's minus-side face line, and the
					// -face corner against wall0's plus-side face line.
					v0 = (wall1.GetSecondPos (wall.m_pStartPoint) - wall.m_pStartPoint.GetPostion()).GetVectorVertical () * wall1.GetThickness () * 0.5f;
					sp0 = wall.m_pStartPoint.GetPostion() - v0;
					ep0 = wall1.GetSecondPos (wall.m_pStartPoint) - v0;
					try {
						ps [1] = MiaoMathVector.GetIntersection (vp0, vp2, sp0, ep0);
					} catch {
						ps [1] = vp0;
					}
					v0 = (wall0.GetSecondPos (wall.m_pStartPoint) - wall.m_pStartPoint.GetPostion()).GetVectorVertical () * wall0.GetThickness () * 0.5f;
					sp0 = wall.m_pStartPoint.GetPostion() + v0;
					ep0 = wall0.GetSecondPos (wall.m_pStartPoint) + v0;
					try {
						ps [5] = MiaoMathVector.GetIntersection (vp1, vp3, sp0, ep0);
					} catch {
						ps [5] = vp1;
					}
				}
				if (wall2 == null ) {
					ps [2] = vp2;
					ps [4] = vp3; 
				} else {
					v0 = (wall2.GetSecondPos (wall.m_pEndPoint) - wall.m_pEndPoint.GetPostion()).GetVectorVertical () * wall2.GetThickness () * 0.5f;
					sp0 = wall.m_pEndPoint.GetPostion() + v0;
					ep0 = wall2.GetSecondPos (wall.m_pEndPoint) + v0;
					try {
						ps [2] = MiaoMathVector.GetIntersection (vp0, vp2, sp0, ep0);
					} catch {
						ps [2] = vp2;
					}
					v0 = (wall3.GetSecondPos (wall.m_pEndPoint) - wall.m_pEndPoint.GetPostion()).GetVectorVertical () * wall3.GetThickness () * 0.5f;
					sp0 = wall.m_pEndPoint.GetPostion() - v0;
					ep0 = wall3.GetSecondPos (wall.m_pEndPoint) - v0;
					try {
						ps [4] = MiaoMathVector.GetIntersection (vp1, vp3, sp0, ep0);
					} catch {
						ps [4] = vp3;
					}
				}
				return new List<Vector2> (ps);
			} else if (wall.GetWallShape () == DataWall.wallShape.bezier1) {
				// The second entry of GetBezier1Point is used as the middle control point for
				// BezierCurve.
				Vector2[] ps = wall.GetBezier1Point ().ToArray ();
				Vector2 v0, v1;
				Vector2 sp1 = Vector2.zero;
				Vector2 ep1 = Vector2.zero;
				Vector2 newEP0, newSP0;
				float thi = wall.GetThickness () * 0.5f; // the half thickness.
				List<Vector2> listDown = new List<Vector2>();
				List<Vector2> listUp = new List<Vector2> ();
				// 用顶点生成0.1的片段，计算法向量，然后左右偏移交点，得到两个点群。
				List<Vector2> list = new List<Vector2> ();
				list.Add (p0);
				// Samples the curve in steps of 0.1 in t between the fixed end points.
				for (float t = 0.1f; t < 1.0f; t += 0.1f) 
				{
					list.Add (GalbevelMathBezier.BezierCurve (p0, ps [1], p1, t));
				}
				list.Add (p1);
				// 生成法向量。
				v0 = (list [1] - list [0]).GetVectorVertical () * thi;
				listDown.Add (list [0] - v0);
				listUp.Add ((list [0] + v0));
				for (int i = 1; i < list.Count; i++) {
					v0 = (list [i] - list [i - 1]).GetVectorVertical () * thi;
					listDown.Add (list [i] - v0);
					listUp.Add ((list [i] + v0));
				}
				if (wall0 == null) { // the first wall on start point.
					newSP0 = listDown [0];
					newEP0 = listUp [0];;
				} else {
					v1 = (wall1.GetSecondPos (wall.m_pStartPoint) - wall.m_pStartPoint.GetPostion()).GetVectorVertical () * wall1.GetThickness () * 0.5f;
					sp1 = wall.m_pStartPoint.GetPostion() - v1;
					ep1 = wall1.GetSecondPos (wall.m_pStartPoint) - v1;
					try {
						// The first offset segment on each side is extended to meet the
						// neighbour's face line. If that fails, the corner falls back to sp1, the
						// neighbour's face point at the start.
						newEP0 = MiaoMathVector.GetIntersection (listUp [1], listUp [0], sp1, ep1);
					} catch (System.Exception) {
						newEP0 = sp1;
					}
					v1 = (wall0.GetSecondPos (wall.m_pStartPoint) - wall.m_pStartPoint.GetPostion()).GetVectorVertical () * wall0.GetThickness () * 0.5f;
					sp1 = wall.m_pStartPoint.GetPostion() + v1;
					ep1 = wall0.GetSecondPos (wall.m_pStartPoint) + v1;
					try {
						newSP0 = MiaoMathVector.GetIntersection (listDown [1], listDown [0], sp1, ep1);
					} catch (System.Exception) {
						newSP0 = sp1;
					}
				}
				listDown [0] = newSP0;
				listUp [0] = newEP0;

				// 判断是否要修改末尾的顶点。
				if (wall2 == null ) { 
					newSP0 = listUp [listUp.Count - 1];
					newEP0 = listDown [listDown.Count - 1];
				} else {
					v1 = (wall2.GetSecondPos (wall.m_pEndPoint) - wall.m_pEndPoint.GetPostion()).GetVectorVertical () * wall2.GetThickness () * 0.5f;
					sp1 = wall.m_pEndPoint.GetPostion() + v1;
					ep1 = wall2.GetSecondPos (wall.m_pEndPoint) + v1;
					try {
						// At the end, the up side meets wall2's plus-side face and the down side
						// meets wall3's minus-side face, using the last offset segment.
						newSP0 = MiaoMathVector.GetIntersection (listUp [listUp.Count - 1], listUp [listUp.Count - 2], sp1, ep1);
					} catch {
						newSP0 = sp1;
					}

					v1 = (wall3.GetSecondPos (wall.m_pEndPoint) - wall.m_pEndPoint.GetPostion()).GetVectorVertical () * wall3.GetThickness () * 0.5f;
					sp1 = wall.m_pEndPoint.GetPostion() - v1;
					ep1 = wall3.GetSecondPos (wall.m_pEndPoint) - v1;
					try {
						newEP0 = MiaoMathVector.GetIntersection (listDown [listDown.Count - 1], listDown [listDown.Count - 2], sp1, ep1);
					} catch {
						newEP0 = sp1;
					}
				}
				listDown [listDown.Count - 1] = newEP0;
				listUp [listUp.Count - 1] = newSP0;

				// 添加后计算连接起来的画。
				listDown.Insert (0, p0);
				listUp.Add (p1);
				listUp.Reverse ();
				listDown.AddRange(listUp);
				return listDown;
			}

			// Wall shapes other than straight and bezier1 give null.
			return null;
		}
	}
}
