using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SynoDor
{
    /// <summary>
    /// Empty component with no behaviour.
    /// </summary>
    public class NetworkDebuger:MonoBehaviour
    {
        void Start() {
        }

        // Update is called once per frame
        void Update() {
            
        }
    }

    /// <summary>
    /// Empty component with no behaviour.
    /// </summary>
    public class RuntimeDebuger : MonoBehaviour
    {
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
