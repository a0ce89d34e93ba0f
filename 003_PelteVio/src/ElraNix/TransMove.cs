using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// Moves the viewer through the house (missing from the tree; written from its callers): while enabled, the
    /// object it is on moves with the input axes, "Vertical" along its forward and "Horizontal" along its right,
    /// speed metres a second. The UI manager turns it off while a panel or a progress bar is shown.
    /// </summary>
    public class TransMove : MonoBehaviour
    {
        public static TransMove instance;
        public float speed = 2f;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
            transform.position += move * speed * Time.deltaTime;
        }
    }
}
