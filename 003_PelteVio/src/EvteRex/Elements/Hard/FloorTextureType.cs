/*
 * Serializable floor texture kind: none, custom, a plain default floor, then one default per room
 * name.
 */
using System;

namespace EvteRex.Elements.Hard
{
    [Serializable]
    public enum FloorTextureType
    {
        none,

        custom,

        default_floor,

        /// <summary>
        /// From here the suffixes follow RoomType's members restaurant through secondlie in the
        /// same order, but each value is one higher: restaurant is 3 here and 2 in RoomType.
        /// </summary>
        default_floor_restaurant,

        default_floor_kitchen,

        default_floor_livingroom,

        default_floor_lockerroom,

        default_floor_multifunctionroom,

        default_floor_childrenroom,

        default_floor_terrace,

        default_floor_lobby,

        default_floor_study,

        default_floor_hygiene,

        default_floor_entrance,

        default_floor_balcony,

        default_floor_masterbedroom,

        default_floor_secondlie
    }
}
