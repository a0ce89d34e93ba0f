/*
 * A virtual element for a room that keeps its room type and its interior prism in the base
 * property store; the constructor labels it "House", not "Room".
 */
using System;
using RaltaRel.Geometry;
namespace EvteRex.Elements.Virtual
{
    [Serializable]
    public class Room:VirtualElement
    {
        public Room()
        {
            this.Label = "House";
        }

        //房间类型
        public RoomType Type
        {
            get
            {
               return this.GetValue<RoomType>();
            }
            set
            {
                this.SetValue(value);
            }
        }
        //房间内部的形状
        public Prism Body
        {
            get
            {
                return this.GetValue<Prism>();
            }
            set
            {
                this.SetValue(value);
            }
        }
    }
}
