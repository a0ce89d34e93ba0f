/*
 * Loads house listings from text resources into a static list and serves searches and pages of
 * them as HouseBaseData. The first LocalSerchHouseType instance reads every TextAsset under
 * LocalData1 in Start and parses each one line by line into LocalDataHouseType records. It then
 * calls GetPartof and loadLocalData once. Each lookup filters the records with IsSerch or an index
 * rule and converts them with GetUIHouseData, which drops any record whose JsonData resource is
 * missing. Later instances destroy themselves, so only one object fills the list.
 */
using ElraNix.DataNotConfuser;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One parsed house record. Each field holds the raw string value read from the text, and fields
/// absent from the input stay null.
/// </summary>
public class LocalDataHouseType
{
    public string id;
    public string name;
    public string ju;
    public string space;
    public string place;
    public string commName;
    public string cityId;
    public string planCity;
    public string area;
    public string realArea;
    public string srcArea;
    public string specName;

    public string pics;

    public LocalDataHouseType()
    {

    }
    
    /// <summary>
    /// Case-sensitive substring test on commName, then name, then space, skipping null fields. An
    /// empty key matches any record that has at least one of them set.
    /// </summary>
    public bool IsSerch(string key)
    {
        if (commName != null && commName.Contains(key))
            return true;
        if (name != null && name.Contains(key))
            return true;
        if (space != null && space.Contains(key))
            return true;
        return false;
    }

    public HouseBaseData GetUIHouseData()
    {
        HouseBaseData _data = new HouseBaseData();

        _data.house_id = id;
        _data.name = name;
        _data.area = realArea;
        _data.img_house = pics;
        // shi_num takes only the first character of ju, so a ju of "3x" gives "3".
        if (ju == null)
            _data.shi_num = "µ½";
        else
            _data.shi_num = ju.Substring(0, 1);
        _data.effect_img_big= pics;

        string path = "JsonData/" + id;

        // The record's layout text is looked up at Resources/JsonData/ followed by the id. When
        // none exists the whole result is null and every caller skips the record.
        TextAsset paint2djson = Resources.Load<TextAsset>(path);
        if (!paint2djson)
            return null;
        _data.paint2djson = paint2djson.text;
        return _data;
    }
}
public class LocalSerchHouseType : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and filled only by ReadLocalJson; every lookup below reads it.
    /// </summary>
    static List<LocalDataHouseType> s_szLocalDataHouseType = new List<LocalDataHouseType>();
    private static LocalSerchHouseType _instense = null;

    public static LocalSerchHouseType instense
    {
        get
        {
            if (_instense == null)
            {
                // With no instance yet, a new persistent object is made. AddComponent runs Awake
                // right away, which also sets _instense, and Start then loads the data before the
                // object's first update.
                GameObject go = new GameObject("LocalSerchHouseType");
                _instense = go.AddComponent<LocalSerchHouseType>();
                DontDestroyOnLoad(go);
            }
            return _instense;
        }
    }

    // Use this for initialization
    public void Awake()
    {
        // The first instance keeps the static reference; any later one is destroyed here.
        if (_instense != null && _instense != this)
        {
            Destroy(gameObject);
            return;
        }
        _instense = this;
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        if (_instense != this)
            return;
        ReadLocalJson();
    }

    private void ReadLocalJson()
    {        
        s_szLocalDataHouseType.Clear();   // read anew when the scene holding it loads again
        // Each file is split on newlines and parsed on its own, so a record never spans two files.
        TextAsset[] szText = Resources.LoadAll<TextAsset>("LocalData1");
        if (szText == null||szText.Length==0)
        {
            Debug.LogError("读取错误");
            return;
        }
        string textdata = string.Empty;
        foreach (var _Text in szText)
        {
            textdata = _Text.text;
            string[] szStr = textdata.Split('\n');


            List<LocalDataHouseType> _Data = GetData(szStr);

            s_szLocalDataHouseType.AddRange(_Data);
        }
        GetPartof();
        // The empty key matches every record with a commName, name or space set, so this asks for
        // page 1 with 200 records per page.
        loadLocalData(string.Empty,"200","1",string.Empty, string.Empty, string.Empty);
    }

    List<LocalDataHouseType> GetData(string[] szStr)
    {
        List<LocalDataHouseType> ret = new List<LocalDataHouseType>();
        LocalDataHouseType type = new LocalDataHouseType();
        for (int i = 0; i < szStr.Length; i++)
        {
            // Each line is split at every ':' and ','. The first piece is the key and the second
            // the value, so "name":"A", gives key "name", still quoted, and value A once quotes
            // and carriage returns are removed.
            string[] Param = szStr[i].Split(':', ',');

            if (Param == null || Param.Length < 2)
                continue;

            Param[1] = Param[1].Replace("\r", string.Empty);
            Param[1] = Param[1].Replace("\"", string.Empty);
            // An id key opens a new record, and a status key appends the current one. The list
            // holds the same object, so fields read after status still change the appended record.
            if (Param[0].Contains("id"))
            {
                type = new LocalDataHouseType();
                type.id = Param[1];
            }
            if (Param[0].Contains("name"))
            {
                type.name = Param[1];
            }
            if (Param[0].Contains("status"))
            {
                if (type.id != null )
                    ret.Add(type);
            }
            // Keys are matched by case-sensitive substring against each field name in turn, so one
            // line sets every field whose name its key contains.
            if (Param[0].Contains("ju"))
            {
                type.ju = Param[1];
            }
            if (Param[0].Contains("space"))
            {
                type.space = Param[1];
            }
            if (Param[0].Contains("place"))
            {
                type.place = Param[1];
            }
            if (Param[0].Contains("commName"))
            {
                type.commName = Param[1];
            }
            if (Param[0].Contains("cityId"))
            {
                type.cityId = Param[1];
            }

            if (Param[0].Contains("planCity"))
            {
                type.planCity = Param[1];
            }
            if (Param[0].Contains("area"))
            {
                type.area = Param[1];
            }
            if (Param[0].Contains("realArea"))
            {
                type.realArea = Param[1];
            }
            if (Param[0].Contains("srcArea"))
            {
                type.srcArea = Param[1];
            }
            if (Param[0].Contains("specName"))
            {
                type.specName = Param[1];
            }
            if (Param[0].Contains("pics"))
            {
                type.pics = Param[1];
            }
        }
        // The last record is appended if it has an id and its status line has not added it already.
        if (type.id != null && !ret.Contains(type))
            ret.Add(type);
        return ret;
    }

    public List<HouseBaseData> GetSerch(string key)
    {
        List<HouseBaseData> _Ret = new List<HouseBaseData>();
        for (int i = 0;i< s_szLocalDataHouseType.Count;i++)
        {
            if(s_szLocalDataHouseType[i].IsSerch(key))
            {
                // GetUIHouseData runs twice for each kept record, once for the null test and once
                // for the added value, and loads the resource each time.
                if(s_szLocalDataHouseType[i].GetUIHouseData()!=null)
                _Ret.Add(s_szLocalDataHouseType[i].GetUIHouseData());
            }
        }
        return _Ret;
    }
    public List<HouseBaseData> GetPartof()
    {
        List<HouseBaseData> _Ret = new List<HouseBaseData>();
        for (int i = 0; i < s_szLocalDataHouseType.Count; i++)
        {
            // Keeps indices divisible by 3, 5 or 7. Index 0 always passes, so for ten records
            // indices 0, 3, 5, 6, 7 and 9 are returned.
            if (i%3==0||i%7== 0||i%5== 0)
            {
                if (s_szLocalDataHouseType[i].GetUIHouseData() != null)
                    _Ret.Add(s_szLocalDataHouseType[i].GetUIHouseData());
            }
        }
        return _Ret;
    }
    public List<HouseBaseData> GetALL()
    {
        List<HouseBaseData> _Ret = new List<HouseBaseData>();
        for (int i = 0; i < s_szLocalDataHouseType.Count; i++)
        {
            if (s_szLocalDataHouseType[i].GetUIHouseData() != null)
                _Ret.Add(s_szLocalDataHouseType[i].GetUIHouseData());
        }
        return _Ret;
    }
    

    public HouseListData loadLocalData(string userid, string page_num, string page, string search_name, string search_style, string token)
    {
        // A null search becomes "1", which matches records whose commName, name or space contains
        // that character.
        if (search_name == null)
            search_name = "1";
        List<HouseBaseData> _AllList = GetSerch(search_name);

        List<HouseBaseData> _Ret = new List<HouseBaseData>();

        HouseListData _houseListData = new HouseListData();
        _houseListData.data = new HouseBaseData2();

        // page_num is the page size and page is one-based: size 200 and page 2 read indices 200 to
        // 399, stopping early at the end of the results. int.Parse throws on text that is not a
        // whole number, and a page size of zero or less becomes 1.
        int _page_num = int.Parse(page_num);
        if (_page_num <= 0)
            _page_num = 1;
        int _page = int.Parse(page);
        for (int i = _page_num * (_page - 1); i < _page_num * _page; i++)
        {
            if (i >= _AllList.Count)
                break;
            _Ret.Add(_AllList[i]);
        }
        _houseListData.data.count = _Ret.Count.ToString();
        // count holds how many records this page returned, while total_num repeats the page size
        // text.
        _houseListData.data.total_num = page_num;
        _houseListData.data.list = _Ret;


        return _houseListData;
        }
}
