#if UNITY_EDITOR || UNITY_STANDALONE_WIN
using System.Media;


using GalbeZo;
using ElraNix;
using MelviVex._jsonData;
using TorlaDex;
using TorlaDex.Components;
using PelteVio;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace DraveVex
{
    public class mctrl_main : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
#endif
