/*
 * Loads a sprite from Resources by name each time the object is enabled and unloads it when
 * disabled. The sprite is therefore held in memory only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class ImageResourcesLoad : MonoBehaviour
{
    [SerializeField]
    private string m_ResourcesName;

    [SerializeField]
    private Image m_Image;

    private Texture m_Texture2D;

    public void OnDisable()
    {
        // The image drops its reference before UnloadAsset, so it never points at an unloaded
        // sprite.
        Sprite sprite = m_Image.sprite;
        m_Image.sprite = null;
        Resources.UnloadAsset(sprite);
    }
    public void OnEnable()
    {
        Debuger.Log("OnEnable!!!");
        Debuger.Log("Load Sprite: " + m_ResourcesName);
        m_Image.sprite = Resources.Load<Sprite>(m_ResourcesName);
        Debuger.Log("m_ResourcesName: " + m_ResourcesName);
    }
}
