/*
 * Floor data for a room, holding only a texture path; GetDefData returns a new instance with a
 * fixed default texture name.
 */
namespace PelteVio.DrawBlue
{
    public class DataFloor
    {
        public static DataFloor GetDefData()
        {
            DataFloor data = new DataFloor();
            data.m_sTexture = "默认";
            return data;
        }
        //贴图路径
        public string m_sTexture;
    }
}
