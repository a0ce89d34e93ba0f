/*
 * Test behaviour that logs on Start and runs test3, which does nothing. test2 is not called here;
 * it serializes two sample entries with LitJson and logs the resulting JSON.
 */
using MelviVex;
using ElraNix;
using System.Collections.Generic;
using UnityEngine;


public class TestJson2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debuger.Log("Start: TestJson3!");
        test3();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void test3()
    {
        

    }
    private void test2()
    {
        GameObjectInstance2 data12 = new GameObjectInstance2();
        data12.name = "name";
        // Vector3.ToString produces text such as "(0.0, 0.0, 0.0)", so positions, rotations and
        // scales are stored as plain strings rather than numbers.
        data12.position = new Vector3(0.0f, 0.0f, 0.0f).ToString();
        data12.rotation = new Vector3(1.0f, 1.0f, 1.0f).ToString();
        data12.scale = new Vector3(2.0f, 2.0f, 2.0f).ToString();

        GameObjectInstance2 data22 = new GameObjectInstance2();
        data22.name = "name2";
        data22.position = new Vector3(0.0f, 0.0f, 0.0f).ToString();
        data22.rotation = new Vector3(1.0f, 1.0f, 1.0f).ToString();
        data22.scale = new Vector3(2.0f, 2.0f, 2.0f).ToString();

        List<GameObjectInstance2> list = new List<GameObjectInstance2>();
        list.Add(data12);
        list.Add(data22);

        string instanceJson = LitJson.JsonMapper.ToJson(list);
        Debuger.Log("instance json: " + instanceJson);
    }
    /// <summary>
    /// LitJson's JsonMapper writes these public string fields, giving one JSON object per entry
    /// with name, position, rotation and scale.
    /// </summary>
    public class GameObjectInstance2 {
        public string name;
        public string position;
        public string rotation;
        public string scale;
    }
}
