/*
 * Holds only a serialized Image reference, set in the Inspector, and defines no methods.
 */
using PelteVio.DrawBlue.Logic;
using PelteVio.DrawBlue.Wall.State;
using UnityEngine;
using UnityEngine.UI;

namespace PelteVio.DrawBlue.WallPoint.State
{
    public class GalbevelDraw2DWallPointState : MonoBehaviour
    {
        [SerializeField]
        private Image m_pPointImage;
    }
}
