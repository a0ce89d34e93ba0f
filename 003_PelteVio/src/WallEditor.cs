/*
 * Holds a wall's type and dimensions and sends wall parameters over the PelteVio event
 * SetWallPara. The payload is a five-element object array: the GameObject, the type, then length,
 * thickness and height. TestRegister subscribes OnChangeWallPara, which accepts only arrays of
 * exactly five elements.
 */
using UnityEngine;

/// <summary>
/// 墙面管理器
/// 主要用于管理3D模式下的墙面
/// 这部分代码主要是设计与接口
/// 不需要实际赋数值
/// </summary>
public class WallEditor : MonoBehaviour{

    public enum WallType
    {
        MainWall,
        LowWall
    }

    #region === variable
    WallType                    m_pWallType;
    float                       m_fWallLength;
    float                       m_fWallThickness;
    float                       m_fWallHeight;

    public GameObject           m_pWall;

    public float WallLength { get => m_fWallLength; set => m_fWallLength = value; }
    public float WallThickness { get => m_fWallThickness; set => m_fWallThickness = value; }
    public float WallHeight { get => m_fWallHeight; set => m_fWallHeight = value; }
    #endregion 

    #region === function 
    /// <summary>
    /// 发送墙面参数
    /// </summary>
    /// <param name="_obj"></param>
    /// <param name="_type"></param>
    /// <param name="_length"></param>
    /// <param name="_thickness"></param>
    /// <param name="_height"></param>
    public static void SendMessage(GameObject _obj, WallType _type, float _length, float _thickness, float _height)
    {
        // The floats and the enum are boxed, so receivers must cast each element back to its exact
        // type.
        object[] _data = new object[] { _obj,_type,_length,_thickness,_height}; 
        PelteVio.PelteVio.SendEvent("SetWallPara", _data);
    }

    public void TestRegister()
    {
        PelteVio.PelteVio.RegisterEvent("SetWallPara", OnChangeWallPara);
    }

    public void OnChangeWallPara(object _para)
    {
        // Any payload that is not an object[] throws InvalidCastException. A null payload throws
        // at the Length check.
        object[] _para2 = (object[])_para;
        if (_para2.Length != 5)
            return;

        GameObject _wall = (GameObject)_para2[0];
    }
    #endregion 
}
