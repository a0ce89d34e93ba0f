/*
 * Evaluates linear, quadratic (Vector2) and cubic Bézier curves at parameter t using Bernstein
 * weights. t is not clamped: t=0 gives P0, t=1 gives the last point, and values outside
 * extrapolate.
 */
using UnityEngine;

public static class GalbevelMathBezier 
{	
	public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t)
	{
		Vector3 Q=Vector3.zero;
		float IneT = 1.0f-t;
		Q=IneT*P0+P1*t;
		return Q;
	}
	
	public static Vector2 BezierCurve(Vector2 P0, Vector2 P1, Vector2 P2,float t)
	{
		Vector2 Q = Vector2.zero;
		float tSquare = (1.0f-t)*(1.0f-t);
		Q = P0*tSquare+2.0f*t*(1.0f-t)*P1+t*t*P2;
		return Q;
	}
	
	public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
	{
		Vector3 Q = Vector3.zero;
		float tSquare = (1.0f-t)*(1.0f-t)*(1.0f-t);
		Q = P0*tSquare+3.0f*t*(1.0f-t)*(1.0f-t)*P1+3.0f*t*t*(1.0f-t)*P2+t*t*t*P3;
		return Q;
	}
}
