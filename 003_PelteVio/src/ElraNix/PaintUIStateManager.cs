/*
 * Holds static state for the drawing screen: the current house record and a paint-house state that
 * starts at Store. It also provides a helper that asks AccountInterface for a token with a user
 * name and password.
 */
using UnityEngine;
using MelviVex._jsonData;
using TorlaDex.Components.Complex;
using MelviVex;



namespace ElraNix
{
    public class PaintUIStateManager : MonoBehaviour 
    {
        public static JsonHouseType currentJsonHouseType;

        public static PaintHouseState StaticPaintHouseState = PaintHouseState.Store;
        public SavePaintHouseDataPanel mSavePaintHouseDataPanel;



        // Use this for initialization
        void Start()
        {

        }

        // 获取JsonToken
        public static JsonToken GetJsonToken(string _user, string _password)
        {
            JsonToken _jsonData;
            // 请求token
            RequestState _state = AccountInterface.ClaimToken(out _jsonData, _user, _password);
            // Any result other than Successful is logged and returned as null. Callers must check
            // for null because they never see the request state.
            if (_state != RequestState.Successful)
            {
                Debug.Log("获取token错误: " + _state);
                return null;
            }
            else // _state = RequestState.Successful
            {
                return _jsonData;
            }
        }

        public static void ResetCurrentJsonHouseType()
        {
        }
    }
}
