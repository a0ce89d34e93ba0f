/*
 * A draggable point in the 2D wall plan that joins the walls meeting there. Create instantiates a
 * prefab, numbers it from a shared counter and registers it with GalbevelDraw2DManage. The
 * SetPostion overloads move the point, optionally snapping it to other walls and points through
 * Magnet.GetMag, and then redraw every linked wall. SortWall orders the linked walls by angle, so
 * the cyclic neighbour lookups can find the walls on either side of a given wall. Removing the
 * last linked wall deletes the point itself, so a point never stays without a wall.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PelteVio.DrawBlue.WallPoint.Event;
using PelteVio.DrawBlue.SaveJson;
using PelteVio.Math;

namespace PelteVio.DrawBlue
{
	public class GalbevelDraw2DWallPoint : GalbevelDraw2DBasePoint
	{
		/// <summary>
		/// wallpoint's event.
		/// </summary>
		[SerializeField]
		private GalbevelDraw2DWallPointEvent			m_pEvent;
		[SerializeField]
		private Button 								m_pButton;
		/// <summary>
		/// wallpoint's RectTransform
		/// </summary>
		[SerializeField]
		private RectTransform						m_pRectTransform;

		/// <summary>
		/// wallpoint's text.
		/// </summary>
		[SerializeField]
		private Text								m_pNameText;
		/// <summary>
		/// the name of this point.
		/// </summary>
		private string								m_sName;
		[SerializeField]
		private Image m_pImage;

		/// <summary>
		/// this point's postion.
		/// </summary>
		private Vector2 m_vPos;
		/// <summary>
		/// Every write is passed through ExPrecision3 and then copied to anchoredPosition, so the
		/// stored value and the on-screen position stay equal; m_pRectTransform must be assigned
		/// before any write.
		/// </summary>
		private Vector2 m_vPostion {
			get { return m_vPos; }
			set
			{
				m_vPos = PrecisionExtension.ExPrecision3(value);
				m_pRectTransform.anchoredPosition = m_vPos;
			}
		}
		// this point's index.
		private int	 								m_nIndexID;
		/// <summary>
		/// the static index.
		/// </summary>
		private static int							s_nIndex = 0;

		/// <summary>
		/// this wallpoint's link walls.
		/// </summary>
		[SerializeField]
		private List<GalbevelDraw2DWall>				m_szWall2D = new List<GalbevelDraw2DWall>();

		/// <summary>
		/// 当前目的物体  
		/// </summary>
		private static 	GalbevelDraw2DWallPoint 		s_current = null;
		/// <summary>
		/// Reading current while it is unset logs an error and returns null; Create sets it to each
		/// new point.
		/// </summary>
		public static 	GalbevelDraw2DWallPoint 		current
		{
			get 
			{ 
				if (s_current)
					return s_current;
				else
					Debuger.LogError("error: s_current is null"); 
				return null; 
			}
			set { s_current = value; }
		}

		/// <summary>
		/// reset index value.
		/// </summary>
		public static void ResetIndex()
		{
			s_nIndex = 0;
		}
		/// <summary>
		/// The counter rises only after the point is registered, so the first point after
		/// ResetIndex is named "Point_2D_0" and shows the label "0". The point is parented under
		/// the point plane and scale is reset to one after parenting, with its size taken from the
		/// configured point radius.
		/// </summary>
		public static GalbevelDraw2DWallPoint Create()
		{
			GameObject 	o = Resources.Load("Prefabs/2D/Point_Button", typeof(GameObject)) as GameObject;
			o 				= Instantiate(o);
			o.name 			= "Point_2D_" + s_nIndex;
			current 		= o.GetComponent<GalbevelDraw2DWallPoint>();
			o.transform.SetParent( GalbevelDraw2DWallPointPlane.instance.transform);
			o.GetComponent<RectTransform>().sizeDelta = new Vector2 (MiaoDraw2DConfig.s_fpointRadius, MiaoDraw2DConfig.s_fpointRadius);
			o.transform.localScale = Vector3.one;
			current.SetName (s_nIndex.ToString ());
			current.SetIndex (s_nIndex);
			GalbevelDraw2DManage.Add (current);
			s_nIndex++;
			return current;
		}
		/// <summary>
		/// set the point name.
		/// </summary>
		/// <param name="name">Name.</param>
		public void SetName(string name)
		{
			m_pNameText.text = name;
			m_sName = name;
		}
		/// <summary>
		/// get the point name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Returns the label text, which SetName keeps equal to m_sName.
			return m_pNameText.text;
		}
		/// <summary>
		/// set this point index.
		/// </summary>
		/// <param name="index">Index.</param>
		public void SetIndex(int index)
		{
			m_nIndexID = index;
		}
		/// <summary>
		/// get this point indxe.
		/// </summary>
		/// <returns>The index.</returns>
		public int GetIndex()
		{
			return m_nIndexID;
		}
		/// <summary>
		/// Moves the point like the two-argument overload, then, when JSON saving is on, keeps its
		/// direction from pt but sets its distance from pt to the old distance plus s_fWallAdd, cut
		/// down to two decimals. For example, if the distance plus s_fWallAdd comes to 5.129, the
		/// point ends up 5.12 away from pt along the same direction.
		/// </summary>
		public void SetPostion(Vector2 pos, bool magnet, GalbevelDraw2DWallPoint pt)
		{
			// Snapping ignores walls already linked to this point and the wall marked current, and
			// ignores this point itself, so the point cannot snap to its own geometry.
			if (magnet) {
				List<GalbevelDraw2DWall> walls = new List<GalbevelDraw2DWall> ();
				for (int i = 0; i < GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count; i++) {
					if (m_szWall2D.Contains (GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i]) || 
					   GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i] == GalbevelDraw2DWall.current)
						continue;
					walls.Add (GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i]);
				}
				List<GalbevelDraw2DWallPoint>  points = new List<GalbevelDraw2DWallPoint> ();
				points.AddRange (GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint);
				if (points.Contains (this))
					points.Remove (this);
				// The snap result is also kept in the shared MiaoDraw2DConfig.s_mag. Each listed
				// mode takes the snapped position mag.New, and any other mode keeps the raw pos.
				MiaoDraw2DConfig.s_mag = Magnet.GetMag (pos, this, walls, points);
				if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2X)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2Y)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2XY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else
					m_vPostion = pos;
			} else
				m_vPostion = pos;
			//加json精度保存的点矫正
			if (MiaoDrawJsonConfig.s_bJsonSave)
			{
				m_vPostion = (int)(((m_vPostion - pt.GetPostion()).magnitude + MiaoDrawJsonConfig.s_fWallAdd) * 100f) / 100f * (m_vPostion - pt.GetPostion()).normalized + pt.GetPostion();
			}
			// Each linked wall is redrawn after the final position is set, so walls follow the
			// point.
			for (int i = 0; i < m_szWall2D.Count; i++) {
				m_szWall2D [i].DrawLineWithPoint ();
			}
		}
		/// <summary>
		/// set this point's postion.恒比
		/// </summary>
		/// <param name="pos">Position.</param>
		public void SetPostion(Vector2 pos, bool magnet = false)
		{
			// Uses the same snap rules as the overload above, without the JSON distance
			// correction.
			if (magnet) {
				List<GalbevelDraw2DWall> walls = new List<GalbevelDraw2DWall> ();
				for (int i = 0; i < GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count; i++) {
					if (m_szWall2D.Contains (GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i]) || 
						GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i] == GalbevelDraw2DWall.current)
						continue;
					walls.Add (GalbevelDraw2DManage.s_szGalbevelDraw2DWall [i]);
				}
				List<GalbevelDraw2DWallPoint>  points = new List<GalbevelDraw2DWallPoint> ();
				points.AddRange (GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint);
				if (points.Contains (this))
					points.Remove (this);
				MiaoDraw2DConfig.s_mag = Magnet.GetMag (pos, this, walls, points);
				if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2X)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2Y)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2XY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else
					m_vPostion = pos;
			} else
				m_vPostion = pos;
			for (int i = 0; i < m_szWall2D.Count; i++) {
				m_szWall2D [i].DrawLineWithPoint ();
			}
		}
		/// <summary>
		/// 长方的矩形墙
		/// </summary>
		/// <param name="pos">Position.</param>
		/// <param name="wallT">Wall t.</param>
		/// <param name="wallL">Wall l.</param>
		/// <param name="wallB">Wall b.</param>
		/// <param name="wallR">Wall r.</param>
		/// <param name="pointLT">Point L.</param>
		/// <param name="pointLB">Point B.</param>
		/// <param name="pointRT">Point R.</param>
		/// <param name="pointRB">Point R.</param>
		public void SetPostion(Vector2 pos, GalbevelDraw2DWall wallT, GalbevelDraw2DWall wallL, GalbevelDraw2DWall wallB, GalbevelDraw2DWall wallR,
			GalbevelDraw2DWallPoint pointLT, GalbevelDraw2DWallPoint pointLB, GalbevelDraw2DWallPoint pointRT, GalbevelDraw2DWallPoint pointRB, bool magnet = false)
		{
			// Moves a corner of a rectangle made of four walls while pointLT stays fixed. All four
			// walls and all four corner points are left out of snapping, so the rectangle cannot
			// snap to itself.
			if (magnet) {
				List<GalbevelDraw2DWall> walls = new List<GalbevelDraw2DWall> ();
				walls.AddRange (GalbevelDraw2DManage.s_szGalbevelDraw2DWall);
				if (walls.Contains (wallT))
					walls.Remove (wallT);
				if (walls.Contains (wallR))
					walls.Remove (wallR);
				if (walls.Contains (wallB))
					walls.Remove (wallB);
				if (walls.Contains (wallL))
					walls.Remove (wallL);


				List<GalbevelDraw2DWallPoint> points = new List<GalbevelDraw2DWallPoint> ();
				points.AddRange (GalbevelDraw2DManage.s_szGalbevelDraw2DWallPoint);
				if (points.Contains (pointLB))
					points.Remove (pointLB);
				if (points.Contains (pointLT))
					points.Remove (pointLT);
				if (points.Contains (pointRB))
					points.Remove (pointRB);
				if (points.Contains (pointRT))
					points.Remove (pointRT);
				
				MiaoDraw2DConfig.s_mag = Magnet.GetMag (pos, this, walls, points);
				if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2P)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LX)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2LY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2L)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2X)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2Y)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else if (MiaoDraw2DConfig.s_mag.mag.Mode == MagMode.P2XY)
					m_vPostion = MiaoDraw2DConfig.s_mag.mag.New;
				else
					m_vPostion = pos;
			} else
				m_vPostion = pos;
			// pointLB and pointRT take one coordinate from pointLT and one from this point, which
			// keeps the sides axis-aligned. For example, with pointLT at (0,10) and this point at
			// (5,2), pointLB moves to (0,2) and pointRT to (5,10). Snapping is off for them, and
			// pointRB is not moved here.
			pointLB.SetPostion (new Vector2 (pointLT.GetPostion ().x, m_vPostion.y),false);
			pointRT.SetPostion (new Vector2(m_vPostion.x, pointLT.GetPostion().y),false);
			wallT.DrawLineWithPoint ();
			wallL.DrawLineWithPoint ();
			wallB.DrawLineWithPoint ();
			wallR.DrawLineWithPoint ();
		}

		/// <summary>
		/// get the point postion.
		/// </summary>
		/// <returns>The postion.</returns>
		public override Vector2 GetPostion()
		{
			return m_vPostion;
		}
		/// <summary>
		/// get the wall that link this point. 
		/// </summary>
		/// <returns>The link wall count.</returns>
		public int GetLinkWallCount()
		{
			return m_szWall2D.Count;
		}
		/// <summary>
		/// Gets the link wall.
		/// </summary>
		/// <returns>The link wall.</returns>
		public List<GalbevelDraw2DWall> GetLinkWall()
		{
			return m_szWall2D;
		}
		/// <summary>
		/// 把外链接的墙设置成添加模式。
		/// </summary>
		public void SetLinkWallDrawing()
		{
			for (int i = 0; i < m_szWall2D.Count; i++) {
				m_szWall2D [i].SetStateDraw();
			}
		}
		public void ReDrawLinkWall()
		{
			for (int i = 0; i < m_szWall2D.Count; i++) {
				m_szWall2D [i].ReDrawWall (true);
			}
		}
		/// <summary>
		/// 判断自己的点是否可以合并,如果是则合并，土坯视线合并，用于删除的。
		/// </summary>
		public bool MergeWall()
		{
			// Only a point joining exactly two walls can be merged away.
			if (m_szWall2D.Count != 2)
				return false;
			// get the first wall.
			Vector2 vector0 = m_szWall2D [0].GetVector (this);
			if (vector0 == Vector2.zero) {
				Debuger.LogError ("error: 数据错误");
				return false;
			}
			vector0.Normalize ();

			Vector2 vector1 = m_szWall2D [1].GetVector (this);
			if (vector1 == Vector2.zero) {
				Debuger.LogError ("error: 数据错误");
				return false;
			}
			vector1.Normalize ();

			// Unity's Vector2 equality allows a tiny tolerance, so this holds when the two unit
			// directions are opposite, for example (1,0) and (-1,0). That means the point lies on
			// a straight line between its two walls.
			if ((vector0 + vector1) == Vector2.zero) {
				GalbevelDraw2DWall.MergeWall (m_szWall2D [0], m_szWall2D [1], this);
				return true;
			}

			return false;
		}
		/// <summary>
		/// 通过墙，得到自己连接的墙中，顺时针已某个墙为第一个的的下一个一概，如果只有这一个连接返回空
		/// </summary>
		/// <returns>The wall first counterclockwise.</returns>
		public GalbevelDraw2DWall GetWallFirstCounterclockwise(GalbevelDraw2DWall wall)
		{
			// Steps forward through m_szWall2D with wrap-around, so after SortWall it gives the
			// neighbour with the next larger angle. With three walls, the wall at index 2 gives
			// index 0. It returns null when the wall is not linked or is the only one; with two
			// walls it gives the other wall.
			if (!m_szWall2D.Contains (wall)) {
				Debug.LogError ("error: 不存在这个墙");
				return null;
			}
			if (m_szWall2D.Count == 1) {
				return null;
			}
			int index = m_szWall2D.FindIndex (delegate(GalbevelDraw2DWall p) {
				return p == wall; 
			});
			if (index < 0) {
				Debug.LogError ("error: 逻辑错误");
				return null;
			}
			if (index == m_szWall2D.Count - 1) {
				return m_szWall2D [0];
			}
			return m_szWall2D [index + 1];
		}
		/// <summary>
		/// 通过墙，得到自己连接的墙中，逆时针已某个墙为第一个的的下一个一概，如果只有这一个连接返回空
		/// </summary>
		/// <returns>The wall first counterclockwise.</returns>
		public GalbevelDraw2DWall GetWallEndCounterclockwise(GalbevelDraw2DWall wall)
		{
			// The mirror of GetWallFirstCounterclockwise: it steps back with wrap-around, so index
			// 0 gives the last wall. The null cases are the same.
			if (!m_szWall2D.Contains (wall)) {
				Debug.LogError ("error: 不存在这个墙");
				return null;
			}
			if (m_szWall2D.Count == 1) {
				return null;
			}
			int index = m_szWall2D.FindIndex (delegate(GalbevelDraw2DWall p) {
				return p == wall; 
			});
			if (index < 0) {
				Debug.LogError ("error: 逻辑错误");
				return null;
			}
			if (index == 0) {
				return m_szWall2D [m_szWall2D.Count - 1];
			}
			return m_szWall2D [index - 1];
		}

		/// <summary>
		/// 设置新的链接的墙
		/// </summary>
		/// <param name="wall">Wall.</param>
		public void SetLinkWithWall(GalbevelDraw2DWall wall)
		{
			// Duplicates are ignored, so each wall appears at most once in the link list.
			if (m_szWall2D.Contains (wall))
				return;
			m_szWall2D.Add (wall); 
		}

		public void SortWall()
		{
			// Sorts ascending by the angle GetAngleWithX gives; the neighbour lookups and polygon
			// building depend on this order.
			m_szWall2D.Sort (SortWall);
		}

		private int SortWall(GalbevelDraw2DWall wall0, GalbevelDraw2DWall wall1)
		{
			if (GetAngleWithX (wall0) < GetAngleWithX (wall1))
				return -1;
			else if (GetAngleWithX (wall0) > GetAngleWithX (wall1))
				return 1;
			return 0;
		}
		private float GetAngleWithX(GalbevelDraw2DWall wall)
		{
			Vector2 v = Vector2.zero;
			// For bezier1 walls the direction points toward GetSecondPos rather than toward the
			// far end point, so a curved wall is ordered by the direction it leaves this point in.
			if (wall.GetWallShape () == DataWall.wallShape.bezier1)
				v = wall.GetSecondPos (this) - GetPostion ();
			else
				v = wall.GetOtherPoint (this).GetPostion () - GetPostion ();
			return v.GetAngle ();
		}

		/// <summary>
		/// 删除线的话，移除和墙的连接
		/// </summary>
		/// <param name="wall">Wall.</param>
		public void RemoveLinkWithWall(GalbevelDraw2DWall wall)
		{
			if (!m_szWall2D.Contains (wall))
				return;
			// When the last linked wall is removed, the point deletes itself.
			if (m_szWall2D.Count == 1 && m_szWall2D [0] == wall) {
				m_szWall2D.Remove (wall);
				Delete ();
				return;
			}
			m_szWall2D.Remove (wall);
		}
		/// <summary>
		/// 替换使用已经存在的点
		/// </summary>
		/// <param name="old">Old.</param>
		public void ReplacePoint(GalbevelDraw2DWallPoint old)
		{
			// ws is old's own link list, not a copy. The loop ends only because each
			// ChagLinkWithPoint call takes ws[0] out of that list.
			List<GalbevelDraw2DWall> ws = old.GetLinkWall ();
			while(ws.Count >= 1) {
				ws[0].ChagLinkWithPoint(old, this);
			}
			// Any exception from ClearWall is logged and swallowed, so the replacement still
			// completes.
			try {
				GalbevelDraw2DManage.ClearWall ();
			} catch {
				Debug.LogError ("error");
			}
		}
		/// <summary>
		/// delete this point.
		/// </summary>
		public void Delete()
		{
			// Unity's Destroy takes effect at the end of the frame, so the point can still be
			// removed from the manager right after the call.
			Destroy (gameObject);
			GalbevelDraw2DManage.Remove (this);
		}

		/// <summary>
		/// enable this point's event.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		public void  EnableEvent(bool enable)
		{
			// Switching off raycastTarget makes the point's image ignore pointer raycasts, so the
			// point stops receiving clicks and drags.
			m_pImage.raycastTarget = enable;
		}
		public string GetPrintOutInfo()
		{
			return " Point:  " + m_vPostion.ToString();
		}
	}
}
