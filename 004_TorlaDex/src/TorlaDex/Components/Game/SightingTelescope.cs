using UnityEngine;

namespace TorlaDex.Components.Game
{
    /// <summary>
    /// Empty behaviour with no logic yet.
    /// </summary>
    public class SightingTelescope : MonoBehaviour
    {
        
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
