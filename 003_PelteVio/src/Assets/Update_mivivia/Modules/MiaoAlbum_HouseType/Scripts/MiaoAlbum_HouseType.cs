using UnityEngine;

namespace Assets.Update_mivivia.Modules.MiaoAlbum_HouseType.Scripts
{
    public class MiaoAlbum_HouseType : MonoBehaviour
    {
        /// <summary>
        /// Holds the single instance; nothing shown assigns it.
        /// </summary>
        private static MiaoAlbum_HouseType instance = null;

        /// <summary>
        /// Empty placeholder that callers may invoke safely.
        /// </summary>
        public static void Init()
        {
            
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
