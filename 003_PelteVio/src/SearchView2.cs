using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// (missing from the tree; written from its callers) The mall's product search box: ending the edit of its input
/// searches the product list (ProductListUI2) by the text, from the first page.
/// </summary>
public class SearchView2 : MonoBehaviour
{
    static public SearchView2 instance = null;

    public InputField m_InputField;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        m_InputField.onEndEdit.AddListener(OnSearch);
    }

    void OnSearch(string _name)
    {
        ProductListUI2.instance.SetSearchName(_name);
        ProductListUI2.instance.loadData(0);
    }
}
