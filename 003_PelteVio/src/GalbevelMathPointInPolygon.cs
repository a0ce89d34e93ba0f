/*
 * Tests whether a point is inside a polygon by counting how many edges a horizontal ray to the
 * point's left crosses. An odd count means inside; an empty list gives false.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 点是否属于多边形
/// </summary>
public static class GalbevelMathPointInPolygon
{
	public static bool PointInPolygon(Vector2 point, List<Vector2> poly)
	{
		float x = point.x, y = point.y;
		
		var points = poly;
		var length = points.Count;
		var i = 0;
		// j starts at the last vertex, so the closing edge from the last vertex back to the first
		// is tested too.
		var j = length - 1;
		var c = false; 
		
		//c = !c 做为一个标记，如果c为off为偶数个交点，如果c为on则奇数个交点。射线法判定，奇数在多边形内部，偶数在多边形外部。
		for(i = 0; i < length; i++)
		{
			if ( ((points[i].y < y &&points[j].y >= y)
			      ||(points[j].y < y &&points[i].y >= y)) 
			    && (points[i].x<=x || points[j].x<=x) ) 
			{
				// The half-open y test above keeps this divisor nonzero and counts a vertex lying
				// exactly at height y only once.
				c ^= (points[i].x + (y - points[i].y) / (points[j].y - points[i].y) * (points[j].x - points[i].x) < x); 
			}
			j = i; 
		}
		
		return c;
	}
}
