/*
 * Unity components that hold textures: an empty LocalTexture, and a set of default textures for
 * floors by room kind, walls, ceiling, pillars, wallpaper and skirting lines. The defaults are
 * reached through a static accessor that loads them lazily.
 */
using UnityEngine;
using System.Linq;

namespace TorsaNor.DAL.local
{
    [AddComponentMenu("TorsaNor/Local/mapping_texture")]
    public class LocalTexture:MonoBehaviour
    {
    }

    [AddComponentMenu("TorsaNor/Local/mapping_textures_default")]
    class LocalTextures_default : MonoBehaviour
    {
        public Texture texture_default_floor;

        public Texture texture_default_floor_restaurant;

        public Texture texture_default_floor_kitchen;

        public Texture texture_default_floor_livingroom;

        public Texture texture_default_floor_lockerroom;

        public Texture texture_default_floor_multifunctionroom;

        public Texture texture_default_floor_childrenroom;

        public Texture texture_default_floor_terrace;

        public Texture texture_default_floor_lobby;

        public Texture texture_default_floor_study;

        public Texture texture_default_floor_hygiene;

        public Texture texture_default_floor_entrance;

        public Texture texture_default_floor_balcony;

        public Texture texture_default_floor_masterbedroom;

        public Texture texture_default_floor_secondlie;



        public Texture texture_default_wall;

        public Texture texture_default_ceiling;

        public Texture texture_default_pillar;

        public Texture texture_default_wallpaper;

        public Texture texture_default_skirtingline;

        private static LocalTextures_default _instantiate = null;
        /// <summary>
        /// The first LocalTextures_default found in Resources is cached on first access. If none is
        /// found the field stays null, so each later access searches Resources again and returns
        /// null.
        /// </summary>
        public static LocalTextures_default instantiate
        {
            get
            {
                if (_instantiate == null)
                {
                    var rl = Resources.LoadAll<LocalTextures_default>(string.Empty);
                    _instantiate = rl.FirstOrDefault();
                }
                return _instantiate;
            }
        }
    }




}
