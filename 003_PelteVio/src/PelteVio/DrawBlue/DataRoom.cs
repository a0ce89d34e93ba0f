/*
 * A room made of a name, the ids of its walls and its floor data; the wall list and the floor
 * start null.
 */
namespace PelteVio.DrawBlue
{
    using System.Collections.Generic;

    public class DataRoom
    {
        //房间名称
        public string m_sName = "未命名";

        //墙Id列表
        public List<int> m_szWall;

        //@房间地板信息数据
        public DataFloor m_vFloor;
    }
}
