using UnityEngine;
using UnityEngine.UI;
public class FullViewPlane : MonoBehaviour
{
    [SerializeField]
    private RawImage u_RmgView;
    public Texture _testTexture;
    // Use this for initialization
    void Start()
    {
        // Needs FullView.instance to exist already; otherwise this throws.
        FullView.instance.Init(u_RmgView, _testTexture);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
