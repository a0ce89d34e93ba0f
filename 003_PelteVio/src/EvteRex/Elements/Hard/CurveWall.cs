/*
 * Computes this curved wall's branch-curve data and caches it in a field, so the work runs only on
 * the first call. GetCurveInfos fetches the walls linked in front of and behind it from the root
 * document and collects their shapes. It then passes those shapes and this wall's own shape to
 * WallLineToolkit.CalculationWallShape.
 */
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;

namespace EvteRex.Elements.Hard
{
    public class CurveWall : Wall
    {
        /// <summary>
        /// Stays null until GetCurveInfos first runs. After that it is never cleared, so later
        /// changes to linked walls are not picked up.
        /// </summary>
        private WallCurveInfo m_vWallCurveInfo = null;  //弧形墙分支弧线信息
        public CurveWall() { }
        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            WallCurveInfo info = GetCurveInfos();

            throw new NotImplementedException("缺少wallCurveInfo的数学计算方法");
        }

        public WallCurveInfo GetCurveInfos()
        {
            if (m_vWallCurveInfo == null)
            {
                //先得到曲线的前面墙和后面墙
                RootDocument.GetLinkWall(this, out Wall[] fronCW, out Wall[] backCW);
                WallShape[] frontWs = new WallShape[fronCW.Length];
                WallShape[] backWs = new WallShape[backCW.Length];
                for (int i = 0; i < fronCW.Length; i++)
                {
                    frontWs[i] = fronCW[i].GetShape();
                }
                for (int i = 0; i < backCW.Length; i++)
                {
                    backWs[i] = backCW[i].GetShape();
                }
                // The toolkit result is cast to WallCurveInfo; a result of another type makes the
                // cast throw.
                m_vWallCurveInfo = (WallCurveInfo)WallLineToolkit.CalculationWallShape(this.GetShape(), frontWs, backWs);
            }

            return m_vWallCurveInfo;
        }

        public override WallShape GetShape()
        {
            throw new NotImplementedException();
        }
    }
}
