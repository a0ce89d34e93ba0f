/*
 * Component carrying an id and a model name string on a preset product object.
 */
using UnityEngine;

namespace ElraNix.Pack
{
    public class PresetProductBehaviour : MonoBehaviour
    {
        public string id;
        public string modelname;
        void Start()
        {

        }
        void Update()
        {

        }
    }
}
