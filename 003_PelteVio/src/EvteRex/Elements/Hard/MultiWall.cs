/*
 * Models a run of walls as a list of SingleWall pieces. The list can be filled from constructor
 * arguments, from a vertex chain or from separate vertex pairs, and each piece is reachable
 * through an indexer.
 */
using RaltaRel.Common;
using RaltaRel.Geometry;
using RaltaRel.ToolkitExtension;
using System;
using System.Collections.Generic;
namespace EvteRex.Elements.Hard
{
    /// <summary>
    /// 连续墙
    /// </summary>
    [Serializable]
    [Obsolete("不再使用   ")]
    public class MultiWall : Wall
    {
        /// <summary>
        /// Every add method appends here, and the indexer reads and writes this list directly.
        /// </summary>
        public List<SingleWall> ListSingleWall = new List<SingleWall>();

        public MultiWall() { }
        /// <summary>
        /// 实例化连续墙工具
        /// </summary>
        /// <param name="singleWalls">一组单体墙</param>
        public MultiWall(params SingleWall[] singleWalls)
        {
            Label = "MultiWall";
            ListSingleWall.AddRange(singleWalls);
        }

        /// <summary>
        /// Treats the vertices as one connected chain, so each point ends one wall and starts the
        /// next. For points A, B, C, D this adds three walls: AB, BC and CD. Fewer than two points
        /// add nothing.
        /// </summary>
        public void AddVertexs_Continuity(float height, float thickness, params Point3d[] vertexs)
        {
            for (int i = 0; i < vertexs.Length - 1; i++)
            {
                SingleWall wall = new SingleWall(vertexs[i], vertexs[i + 1], height, thickness);
                ListSingleWall.Add(wall);
            }
        }
        /// <summary>
        /// Takes the vertices as separate pairs (0,1), (2,3) and so on, so A, B, C, D add only AB
        /// and CD. The loop reads vertexs[i + 1] for every even i, so the array length is expected
        /// to be even.
        /// </summary>
        public void AddVertexs_Dispersed(float height, float thickness, params Point3d[] vertexs)
        {
            for (int i = 0; i < vertexs.Length; i += 2)
            {
                SingleWall wall = new SingleWall(vertexs[i], vertexs[i + 1], height, thickness);
                ListSingleWall.Add(wall);
            }
        }

        /// <summary>
        /// Forwards straight to ListSingleWall, so an out-of-range index throws the list's own
        /// exception.
        /// </summary>
        public SingleWall this[int index]
        {
            get => ListSingleWall[index];
            set => ListSingleWall[index] = value;
        }

        public override PolygonGeometry3d GetMeshGeometry3d()
        {
            throw new NotImplementedException();
        }
        public override WallShape GetShape()
        {
            throw new NotImplementedException();
        }
    }
}
