using UnityEngine;
namespace PelteVio
{
    public class TestUI : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // Loads the prefab named "DirectionalLightsPrefab" into the normal UI canvas once, on
            // start.
            GalbevelUIManager.Instance.LoadUI("DirectionalLightsPrefab", CanvasType.normalUICanvas);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
