/*
 * Shows one product's details. SetUIData copies the title, inventory, brand, item number and
 * description into Text fields and starts a coroutine that downloads the image from imageURL. A
 * successful download becomes the Image's overrideSprite; a failed one is only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorsaNor.UI;

//从静态界面转动态界面 
public class UIDataInProductDescriptionDetails : UIDateBase
{

    /// <summary>
    /// imageURL is the address LoadImage downloads; the other fields map one-to-one onto the Text
    /// fields in SetUIData.
    /// </summary>
    public string imageURL;
    public string goodsTitle;
    public string inventoryNo;

    public string brandName;

    public string itemNoName;


    public string descriptionInfo;
}
public class ProductDescriptionDetails : MonoBehaviour {

    //此脚本挂载到DescriptionCategoryData的第二个子对象上
    //获取商品信息 设置组件
    //给此脚本对象上的字符串变量赋值   ------  存储文件
    public Image ProductImage;
    public Text GoodsTitle;
    public Text InventoryNo;
    public Text BrandName;
    public Text ItemNoName;
    public Text DescriptionInfo;


	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
       
    }

    /// <summary>
    ///     每次开启界面设置商品信息
    /// </summary>
    public void SetUIData(UIDataInProductDescriptionDetails _data)
    {
        // Each call starts its own load and none is stopped, so when several are in flight the
        // last one to finish decides the picture.
        StartCoroutine(LoadImage(ProductImage, _data.imageURL));
        GoodsTitle.text = _data.goodsTitle;
        InventoryNo.text = _data.inventoryNo;
        BrandName.text = _data.brandName;
        ItemNoName.text = _data.itemNoName;
        DescriptionInfo.text = _data.descriptionInfo;
    }

    /// <summary>
    ///  此处切换图片route/route
    /// </summary>
    /// <param name="image"></param>
    /// <param name="image_URL"></param>
    /// <returns></returns>
    IEnumerator LoadImage(Image image, string image_URL)
    {
        WWW www = new WWW(image_URL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            if (www.isDone)
            {
                Texture2D tempTexture = www.texture;
                Sprite sprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), new Vector2(0.5f, 0.5f));
                // Setting name on a component renames its GameObject, so the Image's object takes
                // the URL as its name.
                image.name = image_URL;
                // Only overrideSprite is set, so the sprite field keeps its earlier value
                // underneath.
                image.overrideSprite = sprite;
            }

        }
    }
}
