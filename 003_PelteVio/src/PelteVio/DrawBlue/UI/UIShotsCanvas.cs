/*
 * Canvas for screenshot overlays. Awake publishes the component through the static instane field,
 * which UIRoomShow.Create uses as the parent source. ShowInfo rotates the compass to the shared
 * orientation, then rebuilds the wall-size labels and room labels from the shared wall and room
 * lists, destroying the earlier labels first.
 */
using UnityEngine;
using UnityEngine.UI;
using PelteVio.DrawBlue;
namespace PelteVio.DrawBlue.UI
{
    public class UIShotsCanvas : MonoBehaviour
    {
        [SerializeField]
        GameObject m_pPanleShowWallSize;
        [SerializeField]
        GameObject m_pPanleShowRoomInfo;


        [SerializeField]
        RectTransform m_pOrientation;

        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened UIShotsCanvas.
        /// </summary>
        public static UIShotsCanvas instane;
        void Awake()
        {
            instane = this;
        }
        public GameObject PanleWallSize
        {
            get { return m_pPanleShowWallSize; }
        }

        public GameObject PanleShowRoomInfo
        {
            get { return m_pPanleShowRoomInfo; }
        }


        public void ShowInfo()
        {
            // Order within ShowInfo: compass first, then the wall labels, then the room labels.
            ShowOrientatin();
            ShowWallSize();
            ShowRoomInfo();
        }

        public void ShowOrientatin()
        {
            // Same angle table as the orientation control: north 0, east 90, south 180, west 270,
            // with the diagonals at 45-degree steps in between.
            if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.north)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.south)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 180);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.west)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 270);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.east)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 90);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northeast)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 45);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.northwest)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 315);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southeast)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 135);
            }
            else if (GalbevelDraw2DManage.s_eOrientation == DataBlue.EOrientation.southwest)
            {
                m_pOrientation.rotation = Quaternion.Euler(0, 0, 225);
            }
        }

        public void ShowWallSize()
        {
            // Destroy takes effect at the end of the frame, so old labels still exist while the
            // new ones are created in the same call. GetComponentsInChildren without arguments
            // skips inactive children, so inactive old labels are not collected here.
            UIShotsWallShowSize[] arrPanle = m_pPanleShowWallSize.GetComponentsInChildren<UIShotsWallShowSize>();
            for (int index = 0; index < arrPanle.Length; index++)
            {
                Destroy(arrPanle[index].gameObject);
            }
            UIShotsWallShowSize panle;
            // One label per entry of the shared wall list, created in list order.
            for (int index = 0; index < GalbevelDraw2DManage.s_szGalbevelDraw2DWall.Count; index++)
            {
                panle = UIShotsWallShowSize.Create();
                panle.ShowWall(GalbevelDraw2DManage.s_szGalbevelDraw2DWall[index]);
            }
        }

        public void ShowRoomInfo()
        {

            // Clears the room labels the same way as the wall labels before rebuilding them.
            UIRoomShow[] arrPanle = m_pPanleShowRoomInfo.GetComponentsInChildren<UIRoomShow>();
            for (int index = 0; index < arrPanle.Length; index++)
            {
                Destroy(arrPanle[index].gameObject);
            }

            UIRoomShow panle;
            // One room label per entry of the shared room list; each label positions itself
            // through UIRoomShow.ShowRoom.
            for (int index = 0; index < GalbevelDraw2DManage.s_szGalbevelDraw2DRoom.Count; index++)
            {
                panle = UIRoomShow.Create();
                panle.ShowRoom(GalbevelDraw2DManage.s_szGalbevelDraw2DRoom[index]);
            }
        }


    }
}
