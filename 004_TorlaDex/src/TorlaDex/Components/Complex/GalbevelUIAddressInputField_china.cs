/*
 * Builds a three-level Chinese province/city/county picker on top of GalbevelUIView. InitUI loads
 * the address_china text resource, parses it on a worker thread into two name-keyed maps, and
 * wires the tab buttons and the province buttons. Picking a province fills the city panel from
 * citys, picking a city fills the county panel from countys, and picking a county toggles the
 * dropdown. Each pick goes through its property setter, which rebuilds the slash-joined text,
 * refreshes the label and raises that level's change event. The green highlight moves between item
 * buttons through a static field shared by every instance of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaDex.Components.Complex
{

  [ExecuteInEditMode]
  [AddComponentMenu("GalbevelUI/Complex/GalbevelUI_AddressInputField_china")]
  public class GalbevelUIAddressInputField_china : GalbevelUIView
  {
    public GalbevelUIButton    template_itembutton;
    public GalbevelUILabel     label_text;
    public GalbevelUIButton    button_arrow;
    public GalbevelUIPanel     panel_dropdown_view;
    public GalbevelUIPanel     panel_province_content;
    public GalbevelUIPanel     panel_city_content;
    public GameObject      panel_city_content_ScrollView;
    public GalbevelUIPanel     panel_county_content;
    public GameObject      panel_county_content_ScrollView;
    public GalbevelUIButton    button_province;
    public GalbevelUIButton    button_city;
    public GalbevelUIButton    button_country;

    private string                         s_province;
    private string                         s_city;
    private string                         s_count;
    /// <summary>
    /// Static, so one highlighted item button is tracked across all instances and across the
    /// province, city and county levels; each pick resets it to grey text on white and stores the
    /// new button.
    /// </summary>
    private static       GalbevelUIButton      lastBtn;
    /// <summary>
    /// Province name to its city names. Both maps are filled on a worker thread under a lock on this
    /// map, which the click handlers take too; a lookup made before the data is parsed can miss.
    /// </summary>
    private Dictionary<string, string[]> citys  = new Dictionary<string, string[]> ();
    /// <summary>
    /// City name to its county names, keyed by the city name alone. Two cities with the same name
    /// in different provinces share one entry, and it holds the first one parsed.
    /// </summary>
    private Dictionary<string, string[]> countys = new Dictionary<string, string[]> ();

    public event EventHandler OnChanged_Province;
    public event EventHandler OnChanged_City;
    public event EventHandler OnChanged_County;

    public event EventHandler OnDropdownViewOpenedEvent;
    public event EventHandler OnDropdownViewClosedEvent;

    static GalbevelUIButton lastbtn = null;

    public static GalbevelUIAddressInputField_china CreateByThem (
      Transform parent,
      string    them = null
    )
    {
      // Delegates to the generic base factory with this type, passing them through unchanged.
      return CreateByThem <GalbevelUIAddressInputField_china> (parent, them);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="json"></param>
    void InitData(string json)
    {
      // The JSON is read as an array of provinces, each with a name and a city array whose items
      // hold a name and an area array of county names (see Province and City below).
      var prvinces = JsonConvert.DeserializeObject<Province[]> (json);
      lock (citys) foreach (var p in prvinces)
      {
        // Dictionary.Add throws on a duplicate key, and the empty catch keeps the first province
        // of that name and moves on; the same holds for duplicate city names below.
        try
        {
          citys.Add (p.name, p.getcitys ());
        }
        catch (Exception) { }

        foreach (var c in p.city)
        {
          try
          {
            countys.Add (c.name, c.area);
          }
          catch (Exception) { }
        }
      }
      
      
  }
    // 省
    public string S_province
    {
    get => s_province;
    set
    {
    s_province = value;
    // The text is rebuilt from all three parts, and each level is appended only when it is
    // non-empty: province A with city B and no county gives A/B, and adding county C gives A/B/C.
    text       = s_province;
    if (!string.IsNullOrEmpty (s_city))
    {
    text = s_province + "/" + s_city;
    }
    if (!string.IsNullOrEmpty (s_count))
    {
    text = s_province + "/" + s_city + "/" + s_count;
    }
    UpdateUI ();
    // The event is raised after UpdateUI, so handlers see the label already refreshed; its args
    // are null.
    OnChanged_Province?.Invoke (this, null);
    }
    }

    // 市
    public string S_city
    {
    get => s_city;
    set
    {
    s_city = value;
    // The text is composed the same way as in S_province; only the event differs.
    text   = s_province;
    if (!string.IsNullOrEmpty (s_city))
    {
    text = s_province + "/" + s_city;
    }
    if (!string.IsNullOrEmpty (s_count))
    {
    text = s_province + "/" + s_city + "/" + s_count;
    }
    UpdateUI ();
    OnChanged_City?.Invoke (this, null);
    Debug.Log (S_city);
    }
    }

    // 县
    public string S_count
    {
    get => s_count;
    set
    {
    s_count = value;
    // The text is composed the same way as in S_province, and OnChanged_County is raised
    // afterwards.
    text    = s_province;
    if (!string.IsNullOrEmpty (s_city))
    {
    text = s_province + "/" + s_city;
    }
    if (!string.IsNullOrEmpty (s_count))
    {
    text = s_province + "/" + s_city + "/" + s_count;
    }
    UpdateUI ();
    OnChanged_County?.Invoke (this, null);
    }
    }

    // 虚假文字
    public string placeholder = "请选择省市区";

    // 地址
    public string AddressText => text;

    /// <summary>
    /// The composed display address. When it is null or empty, UpdateUI shows the placeholder
    /// instead.
    /// </summary>
    private string text = string.Empty;


    public override void InitUI ()
    {
    base.InitUI ();
    // Resources.Load looks for a TextAsset named address_china under a Resources folder.
    var    content = Resources.Load <TextAsset> ("address_china");
    string json    = content.text;
    // Parsing runs off the main thread so InitUI does not block. The dictionaries are written
    // there and read on click, both under a lock on citys.
    new System.Threading.Thread (() =>
    {
    InitData(json);
    }).Start();
    // Handlers go on every GalbevelUIButton that ForEachOnlyChildren visits under
    // panel_province_content, so the province list is not generated from the parsed data.
    // Multicast handlers run in subscription order, so onclick_province runs before
    // OnClick_CityButton.
    panel_province_content.transform.ForEachOnlyChildren (
      item =>
      {
      var a = item.GetComponent <GalbevelUIButton> ();
      if (a != null)
      {
      a.OnPointerClickEvent += onclick_province;
      a.OnPointerClickEvent += OnClick_CityButton;
      }
      }
    );

    button_arrow.OnPointerClickEvent   += button_arrow_Onclick;
    button_province.OnPointerClickEvent  += OnClick_ProvinceButton;
    button_city.OnPointerClickEvent    += OnClick_CityButton;
    button_country.OnPointerClickEvent += OnClick_CountryButton;
    }

    void button_arrow_Onclick (object sender, EventArgs e)
    {
    // The dropdown is shown when Hidden and hidden otherwise, and the matching open or close
    // event follows.
    if (panel_dropdown_view.DisplayStatus != PanelDisplayStatus.Hidden)
    {
    panel_dropdown_view.Hide ();
    OnDropdownViewClosedEvent?.Invoke (this, EventArgs.Empty);
    }
    else
    {
    panel_dropdown_view.Show ();
    OnDropdownViewOpenedEvent?.Invoke (this, EventArgs.Empty);
    }
    }

    /// <summary>
    /// Shows the province page and paints its tab white with green text while the other two tabs go
    /// grey. It also removes one subscription of the county tab handler, which OnClick_CityButton
    /// adds back.
    /// </summary>
    void OnClick_ProvinceButton (object sender, EventArgs e)
    {
    panel_province_content.Show ();
    panel_city_content.Hide ();
    panel_city_content_ScrollView.gameObject.SetActive (false);
    panel_county_content.Hide ();
    panel_county_content_ScrollView.gameObject.SetActive (false);
    ColorUtility.TryParseHtmlString ("#60910a", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var ish);
    button_province.imageView.color = ish;
    button_province.textView.color  = tc;
    ColorUtility.TryParseHtmlString ("#666666", out var cc);
    ColorUtility.TryParseHtmlString ("#eeeeee", out  var cc1);
    button_city.imageView.color    = cc1;
    button_city.textView.color     = cc;
    button_country.imageView.color = cc1;
    button_country.textView.color  = cc;
    button_country.OnPointerClickEvent -= OnClick_CountryButton;
    }

    /// <summary>
    /// Shows the city page with the same tab colouring, and subscribes the county tab handler
    /// again.
    /// </summary>
    void OnClick_CityButton (object sender, EventArgs e)
    {
    panel_city_content.Show ();
    panel_city_content_ScrollView.gameObject.SetActive (true);
    panel_province_content.Hide ();
    panel_county_content.Hide ();
    panel_county_content_ScrollView.gameObject.SetActive (false);
    ColorUtility.TryParseHtmlString ("#60910a", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var ish);
    button_city.imageView.color = ish;
    button_city.textView.color  = tc;
    ColorUtility.TryParseHtmlString ("#666666", out var cc);
    ColorUtility.TryParseHtmlString ("#eeeeee", out var cc1);
    button_province.imageView.color = cc1;
    button_province.textView.color  = cc;
    button_country.imageView.color  = cc1;
    button_country.textView.color   = cc;
    button_country.OnPointerClickEvent += OnClick_CountryButton;
    }

    void OnClick_CountryButton (object sender, EventArgs e)
    {
    panel_county_content.Show ();
    panel_county_content_ScrollView.gameObject.SetActive (true);
    panel_province_content.Hide ();
    panel_city_content.Hide ();
    panel_city_content_ScrollView.gameObject.SetActive (false);
    ColorUtility.TryParseHtmlString ("#60910a", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var ish);
    button_country.imageView.color = ish;
    button_country.textView.color  = tc;

    ColorUtility.TryParseHtmlString ("#666666", out var cc);
    ColorUtility.TryParseHtmlString ("#eeeeee", out var cc1);
    button_province.imageView.color = cc1;
    button_province.textView.color  = cc;
    button_city.imageView.color     = cc1;
    button_city.textView.color      = cc;
    }

    /// <summary>
    /// Handles a province button click. It records the pick, highlights the button, switches to the
    /// city page and rebuilds the city buttons from citys.
    /// </summary>
    void onclick_province (object sender, EventArgs e)
    {
    var    a               = sender as GalbevelUIButton;
    var    s               = a.Text;
    // A new province drops the city and county picked under the previous one.
    s_city = s_count = null;
    // The fields are cleared directly, not through S_city and S_count, so only OnChanged_Province
    // fires.
    S_province = s;
    // This repeats what the setter already did: the text is the province alone.
    text = S_province;

    UpdateUI();
    ColorUtility.TryParseHtmlString ("#73af10", out var c);
    a.imageView.color = c;
    a.textView.color  = Color.white;

    // lastBtn may belong to another level or another instance; it is restored to grey text on
    // white either way.
    if (lastBtn != null)
    {
    ColorUtility.TryParseHtmlString ("#666666", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var c1);
    lastBtn.imageView.color = c1;
    lastBtn.textView.color  = tc;
    }
    lastBtn = a;
    panel_city_content_ScrollView.gameObject.SetActive (true);
    panel_city_content.Show ();
    panel_province_content.Hide ();
    panel_county_content.Hide ();
    panel_county_content_ScrollView.gameObject.SetActive (false);
    try
    {
    // This throws KeyNotFoundException if the data is not parsed yet or the name is absent. The
    // catch below then leaves the old city buttons in place.
    string[] cityss;
    lock (citys) cityss = citys [s];
    // Old city buttons are unhooked from onclick_city and passed to Recovery. New ones are then
    // created from template_itembutton, one per city name, in the parsed order.
    panel_city_content.gameObject.ForEachOnlyRootChildren (
      item =>
      {
      var i = item.GetComponent <GalbevelUIButton> ();
      if (i != null)
      {
      i.OnPointerClickEvent -= onclick_city;
      i.Recovery ();
      }
      }
    );
    foreach (var city in cityss)
    {
    var itembutton = template_itembutton.CreateNew <GalbevelUIButton> (
      panel_city_content.transform
    );
    if (itembutton != null)
    {
    itembutton.Text              =  city;
    itembutton.OnPointerClickEvent += onclick_city;
    }
    }
    }
    catch (Exception ex)
    {
    Debug.Log ("click  ex" + ex);
    }
    // Runs the city tab handler so the tab colours match the page just shown and the county tab
    // handler is subscribed again.
    OnClick_CityButton (null, EventArgs.Empty);
    }

    /// <summary>
    /// Follows the same flow one level down: it records the city, highlights its button, switches
    /// to the county page and rebuilds the county buttons from countys, keyed by the city name.
    /// </summary>
    private void onclick_city (object sender, EventArgs e)
    {
    var a     = sender as GalbevelUIButton;
    var s     = a.Text;
    s_count      = null;   // a new city drops the county picked under the previous one
    // The setter still sees a null county, so the text becomes province/city and only
    // OnChanged_City fires.
    S_city       = s;
    text         = s_province + "/" + s_city;

    UpdateUI();
    ColorUtility.TryParseHtmlString ("#73af10", out var c);
    a.imageView.color = c;
    a.textView.color  = Color.white;

    if (lastBtn != null)
    {
    ColorUtility.TryParseHtmlString ("#666666", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var c1);
    lastBtn.imageView.color = c1;
    lastBtn.textView.color  = tc;
    }
    lastBtn = a;

    panel_county_content.Show ();
    panel_county_content_ScrollView.gameObject.SetActive (true);
    panel_province_content.Hide ();
    panel_city_content.Hide ();
    panel_city_content_ScrollView.gameObject.SetActive (false);
    try
    {
    string[] cityss;
    // An unknown city name, or data not yet parsed, throws here, and the catch leaves the previous
    // county buttons in place.
    lock (citys) cityss = countys [s];
    panel_county_content.gameObject.ForEachOnlyRootChildren (
      item =>
      {
      var i = item.GetComponent <GalbevelUIButton> ();
      if (i != null)
      {
      i.OnPointerClickEvent -= onclick_count;
      i.Recovery ();
      }
      }
    );
    foreach (var city in cityss)
    {
    var itembutton = template_itembutton.CreateNew <GalbevelUIButton> (
      panel_county_content.transform
    );
    itembutton.Text              =  city;
    itembutton.OnPointerClickEvent += onclick_count;
    }
    }
    catch (Exception ex)
    {
    Debug.Log ("click  ex" + ex);
    }
    OnClick_CountryButton (null, EventArgs.Empty);
    }

    /// <summary>
    /// The final level records the county, highlights its button, and then toggles the dropdown
    /// through button_arrow_Onclick, which hides it when it is showing.
    /// </summary>
    private void onclick_count (object sender, EventArgs e)
    {
    var a     = sender as GalbevelUIButton;
    var s     = a.Text;
    S_count      = s;
    text         = s_province + "/" + s_city + "/" + s_count;

    UpdateUI();
    ColorUtility.TryParseHtmlString ("#73af10", out var c);
    a.imageView.color = c;
    a.textView.color  = Color.white;

    // The extra test stops a second click on the same county from greying out the button just
    // highlighted.
    if (lastBtn != null && lastBtn != a)
    {
    ColorUtility.TryParseHtmlString ("#666666", out var tc);
    ColorUtility.TryParseHtmlString ("#ffffff", out var c1);
    lastBtn.imageView.color = c1;
    lastBtn.textView.color  = tc;
    }
    lastBtn = a;
    button_arrow_Onclick (null, EventArgs.Empty);
    Debug.Log ("点击县" + s);
    }

    #region UI绘制

    /// <summary>
    /// Writes the composed text to label_text, or the placeholder when the text is null or empty;
    /// both branches set the font style to Normal.
    /// </summary>
    public override void UpdateUI ()
    {
    base.UpdateUI ();
    if (label_text != null)
    {
    if (text == null || text == string.Empty)
    {
    label_text.Text            = placeholder;
    label_text.textView.fontStyle = FontStyle.Normal;
    }
    else
    {
    label_text.Text            = text;
    label_text.textView.fontStyle = FontStyle.Normal;
    }
    }
    }

    #endregion

    #region 镜头检测

    /// <summary>
    /// Raycasts every UI element under the mouse position through the current EventSystem and
    /// returns the GameObject of the first result, or null when nothing is hit.
    /// </summary>
    public GameObject OnePointColliderObject ()
    {
    var pointData = new PointerEventData (EventSystem.current)
    {
    position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y)
    };

    var ray = new List<RaycastResult> ();
    EventSystem.current.RaycastAll (pointData, ray);
    if (ray.Count > 0)
    {
    return ray [0].gameObject;
    }
    else
    {
    return null;
    }
    }


    /// <summary>
    /// The JSON shape for one city: its name, and in area the county names that end up in countys.
    /// </summary>
    public class City
    {
    public string   name;
    public string[] area;
    }

    /// <summary>
    /// The JSON shape for one province. getcitys projects its city names, in order, into the array
    /// stored in citys.
    /// </summary>
    public class Province
    {
    public string name;
    public City[] city;

    public string[] getcitys ()
    {
    var ss = city.Select (ct => ct.name);
    return ss.ToArray ();
    }
    }


    #endregion
  }

}
