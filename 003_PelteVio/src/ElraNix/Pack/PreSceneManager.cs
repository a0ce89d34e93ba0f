/*
 * Holds scene-wide references to the house object, its product objects, and the bird-view wall and
 * top objects. These are reachable through a static instance set in Awake to the latest awakened
 * copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraNix.Pack
{
    public class PreSceneManager : MonoBehaviour
    {
        public static PreSceneManager instance;

        public GameObject House;

        public List<GameObject> productList = new List<GameObject>();

        public List<GameObject> birdViewWalls = new List<GameObject>();
        public List<GameObject> birdViewTops = new List<GameObject>();

        public readonly int version = 1;
        public void Awake()
        {
            instance = this;
            Debuger.Log("PreSceneManager Awake()");
        }
    } // end of class PreSceneManager

} // end of namespace ElraNix.Pack
