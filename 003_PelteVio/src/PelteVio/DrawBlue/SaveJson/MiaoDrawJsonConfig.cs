namespace PelteVio.DrawBlue.SaveJson
{
    /// <summary>
    /// Settings of the plan drawn for a JSON save (missing from the tree; written from its callers): when
    /// s_bJsonSave is on, a wall end placed from a start point has its length (plus s_fWallAdd) cut to
    /// centimetres; drawing the next wall resets s_fWallAdd to 0. Off by default.
    /// </summary>
    public static class MiaoDrawJsonConfig
    {
        public static bool s_bJsonSave;
        public static float s_fWallAdd;
    }
}
