/*
 * Central tuning values for the 2D plan editor. They give default, minimum and maximum sizes for
 * parapet and main walls, wall thickness and length, door holes, three door kinds, three window
 * kinds and structural objects, plus a few shared settings that can be changed. The main wall
 * height has the same default, minimum and maximum of 2.8, so it is fixed. The lookup methods map
 * a door or window type to its default height, height range or default sill height; an unknown
 * type logs an error and yields 0. The height lookups return literals equal to the constants, so
 * changing a height constant alone leaves those results unchanged.
 */
namespace PelteVio.DrawBlue
{ 
    /// <summary>
    /// Static only. The consts are fixed at compile time, while the plain static fields below can
    /// be changed at run time and every reader sees the change.
    /// </summary>
    public static class MiaoDraw2DConfig
    { 
        //@墙体Height默认值
        public const float  s_wallParapetDefHeight      = 1.2f;
        //@墙体Height最小值
        public const float  s_wallParapetMinHeight      = 0.8f;
        //@墙体Height最大值
        public const float  s_wallParapetMaxHeight      = 1.5f;

        //@墙体Height默认值
        public const float  s_wallMainDefHeight         = 2.8f;
        //@墙体Height最小值
        public const float  s_wallMainMinHeight         = 2.8f;
        //@墙体Height最大值
        public const float  s_wallMainMaxHeight         = 2.8f;

        //墙体Thickness最小值
        public const float  s_wallMinThickness = 0.010f;
        //墙体Thickness最大值
        public const float  s_wallMaxThickness = 0.500f;

        //墙体Length最小值
        public const float  s_wallMinLength = 0.1f;
        //墙体Length最大值
        public const float  s_wallMaxLength = 10.000f;

        //@洞口Hight默认值
        public const float  s_doorHoleDefHeight = 2.2f;
        //@洞口Hight最小值
        public const float  s_doorHoleMinHight = 0.1f;
        //@洞口Hight最大值
        public const float  s_doorHoleMaxHight = 2.8f;

        //@门--洞口Width默认值
        public const float  s_doorHoleDefWidth = 1.5f;
        //@门--洞口Width最小值
        public const float  s_doorHoleMinWidth = 1.2f;
        //@门--洞口Width最大值
        public const float  s_doorHoleMaxWidth = 100f;

        //@门－推拉Width默认值
        public const float  s_doorOneDefWidth = 0.8f;
        //@门－推拉Width最小值
        public const float  s_doorOneMinWidth = 0.1f;
        //@门－推拉Width最大值
        public const float  s_doorOneMaxWidth = 10f;
        //@门－推拉Height默认值
        public const float  s_doorOneDefHeight = 2.2f;
        //@门－推拉Height最小值
        public const float  s_doorOneMinHeight = 1.8f;
        //@门－推拉Height最大值
        public const float  s_doorOneMaxHeight = 2.2f;

        //@门－双开Width默认值
        public const float  s_doorDoubleDefWidth = 1.55f;
        //@门－双开Width最小值
        public const float  s_doorDoubleMinWidth = 0.1f;
        //@门－双开Width最大值
        public const float  s_doorDoubleMaxWidth = 10f;
        //@门－双开Height默认值
        public const float  s_doorDoubleDefHeight = 2.2f;
        //@门－双开Height最小值
        public const float  s_doorDoubleMinHeight = 1.8f;
        //@门－双开Height最大值
        public const float  s_doorDoubleMaxHeight = 2.2f;

        //@门－移门Width默认值
        public const float  s_doorPashDefWidth = 1.55f;
        //@门－移门Width最小值
        public const float  s_doorPashMinWidth = 0.1f;
        //@门－移门Width最大值
        public const float  s_doorPashMaxWidth = 10f;
        //@门－移门Height默认值
        public const float  s_doorPashDefHeight = 2.2f;
        //@门－移门Height最小值
        public const float  s_doorPashMinHeight = 1.8f;
        //@门－移门Height最大值
        public const float  s_doorPashMaxHeight = 2.2f;

        //@窗厚度
        public const float  s_doorWinThickness = 0.1f;

        //@窗--常规Width默认值
        public const float  s_windowGeneralDefWidth = 0.8f;
        //@窗--常规Width最小值
        public const float  s_windowGeneralMinWidth = 0.1f;
        //@窗--常规Width最大值
        public const float  s_windowGeneralMaxWidth = 10f;
        //@窗--常规Height默认值
        public const float  s_windowGeneralDefHeight = 1.5f;
        //@窗--常规Height最小值
        public const float  s_windowGeneralMinHeight = 1.2f;
        //@窗--常规Height最大值
        public const float  s_windowGeneralMaxHeight = 2f;
        //@窗--常规GroundLevel默认值
        public const float s_windowGeneralDefGroundLevel = 0.9f;

        //@窗--飘窗Width默认值
        public const float  s_windowWaveDefWidth = 1.75f;
        //@窗--飘窗Width最小值
        public const float  s_windowWaveMinWidth = 0.1f;
        //@窗--飘窗Width最大值
        public const float  s_windowWaveMaxWidth = 10f;
        //@窗--飘窗Height默认值
        public const float  s_windowWaveDefHeight = 1.75f;
        //@窗--飘窗Height最小值
        public const float  s_windowWaveMinHeight = 1.2f;
        //@窗--飘窗Height最大值
        public const float  s_windowWaveMaxHeight = 2f;
        //@窗--飘窗ExtendWide默认值
        public const float  s_windowWaveDefWide = 0.6f;
        //@窗--飘窗GroundLevel默认值
        public const float      s_windowWaveDefGroundLevel = 0.5f;

        //@窗--落地窗Width默认值
        public const float  s_windowFrenchDefWidth = 2.3f;
        //@窗--落地窗Width最小值
        public const float  s_windowFrenchMinWidth = 0.1f;
        //@窗--落地窗Width最大值
        public const float  s_windowFrenchMaxWidth = 10f;
        //@窗--落地窗Height默认值
        public const float  s_windowFrenchDefHeight = 2.3f;
        //@窗--落地窗Height最小值
        public const float  s_windowFrenchMinHeight = 2f;
        //@窗--落地窗Height最大值
        public const float  s_windowFrenchMaxHeight = 2.8f;
        //@窗--落地窗GroundLevel默认值
        public const float s_windowFrenchDefGroundLevel = 0.1f;

        //@方形结构物Len默认值
        public const float      s_structuralRect = 0.65f;
        //@圆形结构物Radius默认值
        public const float      s_structuralCircular = 0.25f;
        //@结构物Rotate默认值
        public const float      s_structuralRotate = 5f;

        //版本号
        public const string s_sVersion = "2.0.0";

        //for Mag 
        public static MagGalbevelWallPoint s_mag;
        /// <summary>
        /// Shared orientation value, north until code assigns another.
        /// </summary>
        public static DataBlue.EOrientation s_eOrientation = DataBlue.EOrientation.north;
        /// <summary>
        /// Default wall thickness, inside the 0.01 to 0.5 thickness range above.
        /// </summary>
        public static float s_wallDefThickness = 0.12f;
        public static float s_fpointRadius = 0.1f;
        public static bool adsorbent = true;

        /// <summary>
        /// Each of the four door types tested gives 2.2, the same as its s_door...DefHeight
        /// constant; any other value logs and returns 0.
        /// </summary>
        public static float GetDoorHightDef( DataDoor.DoorType type )
        {
            //@门--洞口Height默认值
            if(type == DataDoor.DoorType.hole)
            {
                return 2.2f;
            }
           
            //@门－推拉Height默认值
            if (type == DataDoor.DoorType.onerotate)
            {
                return 2.2f;
            }
          
            //@门－双开Height默认值
            if (type == DataDoor.DoorType.tworotatte)
            {
                return 2.2f;
            }
          
            //@门－移门
            if (type == DataDoor.DoorType.pash)
            {
                return 2.2f;
            }

            // Reached by any DoorType value not tested above.
            UnityEngine.Debug.LogError( "error: no type of " + type );
            return 0;
        }

        /// <summary>
        /// Writes both out values on every path. Holes allow 0.1 to 2.8, and the other three door
        /// kinds allow 1.8 to 2.2, matching the constants.
        /// </summary>
        public static void GetDoorHightMinMax(out float min,out float max, DataDoor.DoorType type )
        {
            //@门--洞口Height最小值、最大值
            if ( type == DataDoor.DoorType.hole )
            {
                // Equal to s_doorHoleMinHight and s_doorHoleMaxHight.
                min = 0.1f;
                max = 2.8f;
            }
            else
            if ( type == DataDoor.DoorType.onerotate )
            {
                min = 1.8f;
                max = 2.2f;
            }
            else
            if ( type == DataDoor.DoorType.tworotatte )
            {
                min = 1.8f;
                max = 2.2f;
            }
            else
            if (type == DataDoor.DoorType.pash)
            {
                min = 1.8f;
                max = 2.2f;
            }
            else
            {
                UnityEngine.Debug.LogError( "error: no type of " + type );
                // Out parameters must be assigned on every path, so this path sets both to 0 along
                // with the log.
                min = max = 0;
            }
        }
  
        /// <summary>
        /// General gives 1.5, French 2.3 and wave 1.75, equal to the s_window...DefHeight
        /// constants; any other value logs and returns 0.
        /// </summary>
        public static float GetWindowDefHight( DataWindow.WindowType type )
        {
            if ( type == DataWindow.WindowType.general )
            {
                return 1.5f;
            }
            else
            if ( type == DataWindow.WindowType.frenchWindow )
            {
                return 2.3f;
            }
            else
            if ( type == DataWindow.WindowType.waveWindow )
            {
                return 1.75f;
            }

            UnityEngine.Debug.LogError( "error: no type of " + type );
            return 0;
        }

        /// <summary>
        /// General and wave windows share the range 1.2 to 2, and French windows use 2 to 2.8,
        /// matching the constants.
        /// </summary>
        public static void GetWindowHightMinMax(out float min,out float max, DataWindow.WindowType type)
        {
            if ( type == DataWindow.WindowType.general )
            {
                min = 1.2f;
                max = 2f;
            }
            else
            if ( type == DataWindow.WindowType.frenchWindow )
            {
                min = 2f;
                max = 2.8f;
            }
            else
            if ( type == DataWindow.WindowType.waveWindow )
            {
                min = 1.2f;
                max = 2f;
            }
            else
            {
                UnityEngine.Debug.LogError( "error: no type of " + type );
                min = max = 0;
            }
        }

        /// <summary>
        /// Unlike the height lookups, this one reads the constants, so editing them changes its
        /// results, currently 0.9, 0.1 and 0.5.
        /// </summary>
        public static float GetWindowDefGroundLevel(DataWindow.WindowType type)
        {
            if ( type == DataWindow.WindowType.general )
            {
                return MiaoDraw2DConfig.s_windowGeneralDefGroundLevel;
            }
            else
            if ( type == DataWindow.WindowType.frenchWindow )
            {
                return MiaoDraw2DConfig.s_windowFrenchDefGroundLevel;
            }
            else
            if ( type == DataWindow.WindowType.waveWindow )
            {
                return MiaoDraw2DConfig.s_windowWaveDefGroundLevel;
            }

            UnityEngine.Debug.LogError( "error: no type of " + type );
            return 0;
        }

        /// <summary>
        /// Absolute folder path ending in a slash; it is a static field, not a const, so it can be
        /// reassigned.
        /// </summary>
        public static string pathSaveData = "D:/画户型/";
        /// <summary>
        /// Shared alpha value, 0.5 unless code assigns another.
        /// </summary>
        public static float CopyPictureAlpha = 0.5f;
    }

}
