/*
 * A product info panel that fills its texts at once and loads the product image from a URL in a
 * coroutine. InitUI hides the panel at start. Leaving it with the pointer makes it vanish after a
 * short delay, and entering again cancels that pending vanish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TorlaDex;
//商品信息条

public class Panel_CommodityInformation : GalbevelUIView
{
    public Image commodityImage;

    public Text commodityStyle;
    public Text commodityInventories;
    public Text commodityBrand;
    public Text commodityItemNum;
    public Text commodityDetails;
    public override void InitUI()
    {
        base.InitUI();
        Hide();
    }

    Coroutine cor;


    #region 和Panel_Commodity其余部分的通信
    public IEnumerator LoadUIData(string image_url, string style, string inventories, string brand, string article_number, string details)
    {
        commodityBrand.text = brand;
        commodityStyle.text = style;
        commodityInventories.text = inventories;
        commodityItemNum.text = article_number;
        commodityDetails.text = details;
        WWW www = new WWW(image_url);
        yield return www;
        // On a failed download the previous picture stays, while the texts already show the new
        // product.
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texTemp = www.texture;
            // The sprite covers the whole texture, with its pivot at the center (0.5, 0.5).
            Sprite exampleSprite = Sprite.Create(
            texTemp,
            new Rect(0, 0, texTemp.width, texTemp.height),
            new Vector2(0.5f, 0.5f));
            commodityImage.overrideSprite = exampleSprite;
            commodityImage.sprite = exampleSprite;
        }
    }
    //给Panel_CommodityInformation赋值
    public void SetUIData(string image_url, string style, string inventories, string brand, string article_number, string details)
    {
        // Stopping the running load keeps a slower, older download from overwriting the newer
        // product's picture.
        if (cor != null)
            StopCoroutine(cor);
        cor = StartCoroutine(LoadUIData(image_url, style, inventories, brand, article_number, details));
    }

    #endregion

    Coroutine ___tryVanish;
    IEnumerator _tryVanish()
    {
        // Leaving and re-entering within 0.6 seconds keeps the panel up, because OnPointerEnter
        // stops this coroutine before Vanish runs.
        yield return new WaitForSeconds(.6f);
        Vanish();
        ___tryVanish = null;
    }

    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        ___tryVanish = StartCoroutine(_tryVanish());
    }
    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (___tryVanish != null)
            StopCoroutine(___tryVanish);
       

    }
}
