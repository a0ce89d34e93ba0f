/*
 * Renders the plan with a dedicated camera into a picture of fixed pixel size with margins. The
 * result is a texture passed to a callback, a texture returned at once, or a PNG file. All three
 * paths frame the camera on the plan rectangle the same way and hide the wall sizes, room names,
 * room sizes, rotate tool and ruler picture. They then capture the centred picture area, turn back
 * on only the labels that were on, and restore the ruler scale. The two coroutines wait for the
 * end of the frame between framing and capture; the direct method captures within the same call.
 */
namespace PelteVio.DrawBlue
{
    using DrawBlue.UI;
    using System.Collections;
    using UnityEngine;

    public class GalbevelDraw2DCameraScreenshots : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; the last component to wake wins.
        /// </summary>
        public static GalbevelDraw2DCameraScreenshots instance;
        [SerializeField]
        private UnityEngine.Camera m_pCamera;
        /// <summary>
        /// Picture size and margins are in pixels of the captured image; the margins widen the view
        /// so the plan keeps clear of the edges.
        /// </summary>
        [SerializeField]
        private uint m_nPictureWidth = 400;
        [SerializeField]
        private uint m_nPictureHight = 300;
        [SerializeField]
        private uint m_nLWhiteSpace = 20;
        [SerializeField]
        private uint m_nRWhiteSpace = 20;
        [SerializeField]
        private uint m_nTWhiteSpace = 20;
        [SerializeField]
        private uint m_nBWhiteSpace = 20;

        private void Awake()
        {
            instance = this;
            InitCamera();
        }

        private void InitCamera()
        {
            string[] layerString =
            {
                "Galbevel2dFloor",
                "Galbevel2dUIShow",
            };

            m_pCamera.cullingMask = LayerMask.GetMask(layerString);

            // Adds layer 5, Unity's built-in UI layer, so UI on that layer also appears in the
            // picture.
            m_pCamera.cullingMask |= (1 << 5);
        }


        public void Screenshots(string path)
        {
            // Returns at once; the file is written only after the coroutine resumes at the end of
            // the frame.
            StartCoroutine(IEScreenshots(path));
        }

        public void GetTextureHouse(System.Action<Texture2D> callback)
        {
            // The callback runs later, after the end-of-frame wait, and is not called at all if
            // the plan rectangle is empty.
            StartCoroutine(IEGetTextureHouse(callback));
        }

        IEnumerator IEGetTextureHouse(System.Action<Texture2D> callback)
        {
            Rect houseRect = GalbevelDraw2DManage.GetBlueRect();
            // Stops only when neither the width nor the height is positive.
            if (houseRect.width <= 0f && houseRect.height <= 0f)
            {
                Debug.LogError("error:视野为null");
                yield break;
            }

            float Rw = houseRect.width;
            float Rh = houseRect.height;
            float Pw = m_nPictureWidth;
            float Ph = m_nPictureHight;


            // Compares aspect ratios to find which side of the plan limits the picture; the
            // resulting Rh is the world height the picture must show, margins included.
            if (Rw / Rh > Pw / Ph)
            {
                Rh = Rw * Ph / Pw;
                // Wide plan: e.g. a plan 8 by 3 into 400 by 300 gives Rh = 8 * 300 / 400 = 6, then
                // 6 * 440 / 400 = 6.6 with 20-pixel side margins.
                Rh *= (Pw + m_nLWhiteSpace + m_nRWhiteSpace) / Pw;
            }
            else
            {
                // Tall plan: e.g. a plan 4 by 6 gives Rh = 6 * 340 / 300 = 6.8 with 20-pixel top
                // and bottom margins.
                Rh *= (Ph + m_nTWhiteSpace + m_nBWhiteSpace) / Ph;
            }

            // Makes Rh world units span m_nPictureHight pixels of the camera's pixel height, since
            // the orthographic size is half the view height.
            m_pCamera.orthographicSize = Rh * 0.5f / m_pCamera.rect.height * m_pCamera.pixelHeight / m_nPictureHight;
            // The int casts keep the uint margin differences from wrapping when one margin is
            // larger; with equal margins the offset is zero.
            Vector2 camOffest = new Vector2((int)m_nLWhiteSpace - (int)m_nRWhiteSpace, (int)m_nBWhiteSpace - (int)m_nTWhiteSpace) * 0.5f * Rh / Ph;
            // Centres on the plan rectangle at z = -5, minus the margin offset, so uneven margins
            // shift the plan within the picture.
            m_pCamera.transform.position = new Vector3((houseRect.x + houseRect.xMax) * 0.5f, (houseRect.y + houseRect.yMax) * 0.5f, -5) - (Vector3)camOffest;

            // Waits until the current frame has finished rendering before changing labels and
            // capturing.
            yield return new WaitForEndOfFrame();

            UIShotsCanvas.instane.ShowInfo();

            // Remembers the label switches so that only those that were on are turned back on
            // after the capture.
            bool enableWall = GalbevelDraw2DManage.enableAllWallSize;
            bool enableRoomName = GalbevelDraw2DManage.enableAllRoomName;
            bool enableRoomSize = GalbevelDraw2DManage.enableAllRoomSize;

            if (GalbevelDrawToolRotate.s_instance != null)
            {
                // The rotate tool is hidden and is not shown again afterwards.
                GalbevelDrawToolRotate.instance.Hide();
            }

            Vector2 scalePic = GalbevelDrawToolRulerPicture.instance.GetScale();

            GalbevelDraw2DManage.EnableAllWallSize(false);
            GalbevelDraw2DManage.EnableAllRoomName(false);
            GalbevelDraw2DManage.EnableAllRoomSize(false);
            // A zero scale hides the ruler picture for the capture; the saved scale is put back
            // afterwards.
            GalbevelDrawToolRulerPicture.instance.SetScale(Vector2.zero);

            // Centres the picture-sized rect in the camera's pixel area, e.g. a 1000 by 700 pixel
            // camera gives (300, 200, 400, 300).
            Rect rect = new Rect((m_pCamera.pixelWidth - m_nPictureWidth) / 2, (m_pCamera.pixelHeight - m_nPictureHight) / 2, Pw, Ph);
            var tex = CaptureCamera(m_pCamera, rect);

            if (enableWall)
            {
                GalbevelDraw2DManage.EnableAllWallSize(true);
            }
            if (enableRoomName)
            {
                GalbevelDraw2DManage.EnableAllRoomName(true);
            }
            if (enableRoomSize)
            {
                GalbevelDraw2DManage.EnableAllRoomSize(true);
            }
            GalbevelDrawToolRulerPicture.instance.SetScale(scalePic);

            // Runs after the labels and the ruler are restored.
            callback(tex);
        }

        /// <summary>
        /// Same framing and capture as the coroutine but without the end-of-frame wait; returns the
        /// texture, or null for an empty plan.
        /// </summary>
        public Texture2D GetTextureHouse()
        {
            Rect houseRect = GalbevelDraw2DManage.GetBlueRect();
            if (houseRect.width <= 0f && houseRect.height <= 0f)
            {
                Debug.LogError("error:视野为null");
                return null;
            }

            float Rw = houseRect.width;
            float Rh = houseRect.height;
            float Pw = m_nPictureWidth;
            float Ph = m_nPictureHight;


            if (Rw / Rh > Pw / Ph)
            {
                Rh = Rw * Ph / Pw;
                Rh *= (Pw + m_nLWhiteSpace + m_nRWhiteSpace) / Pw;
            }
            else
            {
                Rh *= (Ph + m_nTWhiteSpace + m_nBWhiteSpace) / Ph;
            }

            m_pCamera.orthographicSize = Rh * 0.5f / m_pCamera.rect.height * m_pCamera.pixelHeight / m_nPictureHight;
            Vector2 camOffest = new Vector2((int)m_nLWhiteSpace - (int)m_nRWhiteSpace, (int)m_nBWhiteSpace - (int)m_nTWhiteSpace) * 0.5f * Rh / Ph;
            m_pCamera.transform.position = new Vector3((houseRect.x + houseRect.xMax) * 0.5f, (houseRect.y + houseRect.yMax) * 0.5f, -5) - (Vector3)camOffest;

            UIShotsCanvas.instane.ShowInfo();

            bool enableWall = GalbevelDraw2DManage.enableAllWallSize;
            bool enableRoomName = GalbevelDraw2DManage.enableAllRoomName;
            bool enableRoomSize = GalbevelDraw2DManage.enableAllRoomSize;

            if (GalbevelDrawToolRotate.s_instance != null)
            {
                GalbevelDrawToolRotate.instance.Hide();
            }

            Vector2 scalePic = GalbevelDrawToolRulerPicture.instance.GetScale();

            GalbevelDraw2DManage.EnableAllWallSize(false);
            GalbevelDraw2DManage.EnableAllRoomName(false);
            GalbevelDraw2DManage.EnableAllRoomSize(false);
            GalbevelDrawToolRulerPicture.instance.SetScale(Vector2.zero);

            Rect rect = new Rect((m_pCamera.pixelWidth - m_nPictureWidth) / 2, (m_pCamera.pixelHeight - m_nPictureHight) / 2, Pw, Ph);
            var tex = CaptureCamera(m_pCamera, rect);

            if (enableWall)
            {
                GalbevelDraw2DManage.EnableAllWallSize(true);
            }
            if (enableRoomName)
            {
                GalbevelDraw2DManage.EnableAllRoomName(true);
            }
            if (enableRoomSize)
            {
                GalbevelDraw2DManage.EnableAllRoomSize(true);
            }
            GalbevelDrawToolRulerPicture.instance.SetScale(scalePic);
            return tex;
        }

        IEnumerator IEScreenshots(string path)
        {
            Rect houseRect = GalbevelDraw2DManage.GetBlueRect();
            if (houseRect.width <= 0f && houseRect.height <= 0f)
            {
                Debug.LogError("error:视野为null");
                yield break;
            }

            float Rw = houseRect.width;
            float Rh = houseRect.height;
            float Pw = m_nPictureWidth;
            float Ph = m_nPictureHight;


            if (Rw / Rh > Pw / Ph)
            {
                Rh = Rw * Ph / Pw;
                Rh *= (Pw + m_nLWhiteSpace + m_nRWhiteSpace) / Pw;
            }
            else
            {
                Rh *= (Ph + m_nTWhiteSpace + m_nBWhiteSpace) / Ph;
            }

            m_pCamera.orthographicSize = Rh * 0.5f / m_pCamera.rect.height * m_pCamera.pixelHeight / m_nPictureHight;
            Vector2 camOffest = new Vector2((int)m_nLWhiteSpace - (int)m_nRWhiteSpace, (int)m_nBWhiteSpace - (int)m_nTWhiteSpace) * 0.5f * Rh / Ph;
            m_pCamera.transform.position = new Vector3((houseRect.x + houseRect.xMax) * 0.5f, (houseRect.y + houseRect.yMax) * 0.5f, -5) - (Vector3)camOffest;

            yield return new WaitForEndOfFrame();

            UIShotsCanvas.instane.ShowInfo();

            bool enableWall = GalbevelDraw2DManage.enableAllWallSize;
            bool enableRoomName = GalbevelDraw2DManage.enableAllRoomName;
            bool enableRoomSize = GalbevelDraw2DManage.enableAllRoomSize;

            if (GalbevelDrawToolRotate.s_instance != null)
            {
                GalbevelDrawToolRotate.instance.Hide();
            }

            Vector2 scalePic = GalbevelDrawToolRulerPicture.instance.GetScale();

            GalbevelDraw2DManage.EnableAllWallSize(false);
            GalbevelDraw2DManage.EnableAllRoomName(false);
            GalbevelDraw2DManage.EnableAllRoomSize(false);
            GalbevelDrawToolRulerPicture.instance.SetScale(Vector2.zero);

            Rect rect = new Rect((m_pCamera.pixelWidth - m_nPictureWidth) / 2, (m_pCamera.pixelHeight - m_nPictureHight) / 2, Pw, Ph);

            // Writes the PNG before the labels are restored; the returned texture is not kept.
            CaptureCamera(m_pCamera, rect, path);

            if (enableWall)
            {
                GalbevelDraw2DManage.EnableAllWallSize(true);
            }
            if (enableRoomName)
            {
                GalbevelDraw2DManage.EnableAllRoomName(true);
            }
            if (enableRoomSize)
            {
                GalbevelDraw2DManage.EnableAllRoomSize(true);
            }
            GalbevelDrawToolRulerPicture.instance.SetScale(scalePic);
            yield return null;
        }

        /// <summary>
        /// Renders the camera once into a temporary render texture of its full pixel size and
        /// copies the given rect into a new RGB24 texture; the caller owns that texture.
        /// </summary>
        private static Texture2D CaptureCamera(Camera camera, Rect rect)
        {
            // 创建一个RenderTexture对象  
            RenderTexture rt = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 24);
            // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
            camera.targetTexture = rt;
            // Render draws immediately into rt instead of the screen.
            camera.Render();
            // 激活这个rt, 并从中中读取像素。  
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // ReadPixels reads from RenderTexture.active, so rt must be active first; the pixels
            // land at (0,0) of the new texture.
            screenShot.ReadPixels(rect, 0, 0);
            // Apply uploads the read pixels so the texture can be drawn.
            screenShot.Apply();
            // Both are reset so the camera renders to the screen again and later reads do not
            // touch the destroyed rt.
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.DestroyImmediate(rt);
            return screenShot;
        }

        /// <summary>
        /// Same capture as above, then encodes the picture as PNG and writes it to path, replacing
        /// any file already there.
        /// </summary>
        private static Texture2D CaptureCamera(Camera camera, Rect rect, string path)
        {
            // 创建一个RenderTexture对象  
            RenderTexture rt = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 24);
            // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
            camera.targetTexture = rt;
            camera.Render();
            // 激活这个rt, 并从中中读取像素。  
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.DestroyImmediate(rt);
            var bytes = screenShot.EncodeToPNG();
            var filepath = path;
            System.IO.File.WriteAllBytes(filepath, bytes);
            return screenShot;
        }

        /// <summary>
        /// Gives direct access to the shot camera set in the inspector.
        /// </summary>
        public Camera CamerShots
        {
            get
            {
                return m_pCamera;
            }
        }

    }
}
