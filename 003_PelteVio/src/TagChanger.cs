/*
 * Switches a tag's background colour and text between the inspector-set paint and design looks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagChanger : MonoBehaviour {

    [SerializeField]
    private Image BGImage;
    [SerializeField]
    private Text text;
    [SerializeField]
    private Color paintColor;
    [SerializeField]
    private Color designColor;
    [SerializeField]
    private string paintStr;
    [SerializeField]
    private string designStr;

    public void SetToPaint()
    {
        BGImage.color = paintColor;
        text.text = paintStr;
    }
    public void SetToDesign()
    {
        BGImage.color = designColor;
        text.text = designStr;
    }
}
