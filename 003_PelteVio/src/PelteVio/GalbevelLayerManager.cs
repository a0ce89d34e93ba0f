/*
 * Layer names for the 2D UI, floor, wall and door-window objects; each string matches its
 * constant's name without the s_s prefix.
 */
namespace PelteVio
{
    public static class GalbevelLayerManager
    {
        public const string s_sGalbevel2dUIShow = "Galbevel2dUIShow";
        public const string s_sGalbevel2dFloor="Galbevel2dFloor";
        public const string s_sGalbevel2dWall = "Galbevel2dWall";
        public const string s_sGalbevel2dDoorWin = "Galbevel2dDoorWin";

    }
}
