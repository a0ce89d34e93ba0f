using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// (missing from the tree; written from its callers) One button of the first layer of the furniture categories
/// (CategoryView_layer1 makes one per category): it shows the category's name and, when clicked, selects that
/// category in CategorySystem.
/// </summary>
public class CategoryView_layer1_Button : MonoBehaviour
{
    public Text nameText;
    public Button button;

    CategoryItem category;

    public void setCategoryData(CategoryItem item)
    {
        category = item;
        if (nameText != null)
        {
            nameText.text = item.name;
        }
        if (button == null)
        {
            button = GetComponent<Button>();
        }
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => CategorySystem.DoSelected(category));
        }
    }
}
