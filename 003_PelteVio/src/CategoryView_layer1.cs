/*
 * Builds one button per top-level category under CategoryRootUI, once at start and again whenever
 * CategorySystem flags new source data.
 */
using UnityEngine;

public class CategoryView_layer1 : MonoBehaviour
{
    public Transform CategoryRootUI;
    public CategoryView_layer1_Button CategoryRootPrfab;

    public CategoryView_layer1()
    {
    }

    public void RefreshCategoryRootUI()
    {
        if (CategoryRootUI != null)
        {
            for (int i = 0; i < CategoryRootUI.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during this loop and every old button is removed.
                Destroy(CategoryRootUI.GetChild(i).gameObject);
            }
        }
        var _data = CategorySystem.s_categorys;
        if (_data != null)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                var _b = Instantiate(CategoryRootPrfab);
                _b.transform.SetParent(CategoryRootUI);
                _b.setCategoryData(_data[i]);
            }
        }
        Debuger.Log("更新了界面");
    }
    // Use this for initialization
    void Start()
    {
        Debuger.Log("获取信息");
        RefreshCategoryRootUI();
    }

    float time;

    /// <summary>
    /// Checks the change flag about every 0.1 s of fixed time instead of every step, and clears it
    /// before rebuilding so one change causes one refresh.
    /// </summary>
    void FixedUpdate()
    {
        if (time < 0.1)
        {
            time += Time.fixedDeltaTime;
        }
        else
        {
            time = 0;
            if (CategorySystem.s_sourcedata_changed)
            {
                CategorySystem.s_sourcedata_changed = false;
                print("数据已经改变");

                RefreshCategoryRootUI();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
