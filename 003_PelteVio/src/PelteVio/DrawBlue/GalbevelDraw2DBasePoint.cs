/*
 * Base class for 2D drawing points that sorts them left to right, then bottom to top, by the
 * position subclasses report through GetPostion. GetPostion returns the origin unless it is
 * overridden. The generic SortPoint and the non-generic Compare apply the same rule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace PelteVio.DrawBlue
{
	public class GalbevelDraw2DBasePoint : MonoBehaviour, IComparer {
	    public class SortPoint : IComparer<GalbevelDraw2DBasePoint>
	    {
	        public int Compare(GalbevelDraw2DBasePoint x, GalbevelDraw2DBasePoint y)
	        {
	            var s1 = x.GetPostion();
	            var s2 = y.GetPostion();
	            // Coordinates are compared exactly, with no tolerance. For example, (1,5) against
	            // (1,2) returns 1, and (0,9) against (1,0) returns -1.
	            if (s1.x == s2.x)
	            {
	                if (s1.y == s2.y)
	                {
	                    return 0;
	                }
	                if (s1.y < s2.y)
	                    return -1;
	                return 1;
	            }
	            if (s1.x < s2.x)  // 最左边
	                return -1;
	            return 1;
	        }
	    }
	    public virtual Vector2 GetPostion()
	    {
	        return Vector2.zero;
	    }
	
	    #region IComparer
	
	    /// <summary>
	    /// Same ordering as SortPoint. Both arguments are cast to GalbevelDraw2DBasePoint, so other
	    /// types throw.
	    /// </summary>
	    public int Compare(object x, object y)
	    {
	        var s1 = ((GalbevelDraw2DBasePoint)x).GetPostion();
	        var s2 = ((GalbevelDraw2DBasePoint)y).GetPostion();
	        if (s1.x == s2.x)
	        {
	            if (s1.y == s2.y)
	            {
	                return 0;
	            }
	            if (s1.y < s2.y)
	                return -1;
	            return 1;
	        }
	        if (s1.x < s2.x)  // 最左边
	            return -1;
	        return 1;
	    }
	
	    #endregion
	}
}
