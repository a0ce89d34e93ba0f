/*
 * Shared names for resource folders, canvases, UI prefabs, rich-text colour tags, the
 * StreamingAssets URL, design list keys and user guide steps. The values must match the asset and
 * object names exactly.
 */
using UnityEngine;


/// <summary>
/// 放置路径
/// </summary>
namespace PelteVio
{
    public class PathConst
    {
        /// <summary>
        /// Folder prefixes end with a slash so a name can be appended directly, e.g. Path_Prefabs +
        /// MainUI gives "Prefabs/MainUIPrefabsLoader".
        /// </summary>
        public  const string Path_Texture = "texture/";
        public const string Path_Prefabs = "Prefabs/";

        /// <summary>
        /// Names of the canvases that UI is placed under: a normal one and one for tips.
        /// </summary>
        public const string normalUICanvas = "UICanvas";
        public const string tipsUICanvas = "tipsUICanvas";

        public const string UICanvas_JsonCanvas = "UICanvas_Json";
        public const string MiniMapModule = "GalbevelMiniMap2DModule";

        public const string MiniMapUI = "MiniMapUI";
        public const string PaintWallInfoUI = "PaintWallInfoEditor";
        public const string PaintRulerSet = "SetRatioScaleUI";

        public const string PaintWindowInfoUI = "WindowEditorPrefab";

        public const string PaintDoorInfoUI = "DoorInfoEditor";

        public const string PaintDoorwayInfoUI = "DoorWayInfoEditor";

        public const string PaintRectanglurColumnUI = "RectangularColumnEditorPrefab";

        public const string PaintCircleColumn = "CircleColumnEditorPrefab";

        public const string RoomInfoEditorUI = "RoomInfoEditorPrefab";

        public const string PictureAlphaSettingUI = "PictureAlphaSettingPrefab";

        public const string TitleUIView = "TitleUIView";

        public const string UpdateUI = "UpdateBG";

        public const string BigHouseInfoView = "BigHouseInfoView";
        public const string UnreadMsgNumber = "UnreadMsgNumber";

        /// <summary>
        /// Several names differ from their constant names, so callers must go by the value, e.g.
        /// MyInfoUI is "mui_myinfo".
        /// </summary>
        public const string AboutUsUI = "mui_AboutRalvoVikApp_Info";
        public const string MyInfoUI = "mui_myinfo";
        public const string arCamera = "AR";
        public const string backImage = "backImage";

        //--小图UI
        public const string loadUI = "loadUI";
        public const string loadSlider = "LoadSlider";
        public const string MainUI = "MainUIPrefabsLoader";
        public const string LeftSideBar = "mui_leftsidebar";
        public const string CartPanelUI = "CartPanel"; 
        /// <summary>
        /// The parentheses and colour words are part of the prefab names and must be kept exactly.
        /// </summary>
        public const string SaveHouseDesignUI = "mui_dialog_saveto_mydesign(green)";
        public const string SnapShotUI ="SaveImagePanel";

        //---二维码
        public const string ShareQRCodeUI = "ShareQRCodeUI";
        public const string UploadProgressBar = "ProgressBar";
        public const string MyFavorPanelPrefab = "mui_myfavorites";
        public const string SearchUIPrefab = "SearchUIPrefab";
        public const string SearchResultUIPrefab = "SearchResultUIPrefab";
        public const string FeedbackUIPrefab = "FeedbackPrefab";
        public const string MiniMapAndGallery = "Sidebar_Right";
        public const string SavePaintResultPrefab = "mui_dialog_saveto_mydesign(orangee)";
        public const string SearchSampleHouseByIdPrefab = "mui_FamilySearch_Panel";
        public const string HouseTypeOrSampleHouseDetails = "mui_HouseType_Infor_Panel";
        public const string SmallDesignPrefab = "SmallDesignPrefab";
        public const string MyDesignPrefab = "MyDesignPrefab";
        //颜色
        public const string COLOR_RED = "<color=#ff0000>";
        public const string COLOR_END = "</color>";
        public const string COLOR_GRAY = "<color=#999999FF>";
        public const string COLOR_BLACK = "<color=#333333FF>";

        /// <summary>
        /// A bare hex colour string with no tag around it.
        /// </summary>
        public const string Gray = "#D8D8D8";
        public static readonly string ScenePathURL = "file://" + Application.dataPath + "/StreamingAssets/";

        public const string TwoCallBacksDialog = "TwoCallBackDialog";

        public const string NoticePrefab = "NoticePrefab";
        public const string NoEffectImagePrefab = "NoticePanelPrefab";

        public const string SearchByHouseId_DownloadButton = "SearchByHouseIdDownloadButton";
        //设计成果列表
        public const string DesignList_NoDesignData = "MyDesign";
        public const string DesignList_NoPublicData = "MyPublish";
        public const string DesignList_NoBuyData = "MyBuy";
        //----引导
        public const string UserGuideParent_ViewUI_Bg = "UserGuideParent_ViewUI";
        public const string UseGuide_ClickSearchHouse = "SelectHouseType1";
        public const string UseGuide_SearchHouseByProvinceAndKeyword = "SearchAnyoneHouseType2";
        public const string UseGuide_SearchHouseByProvinceAndKeyword2 = "SearchSampleHouse3";
        public const string UserGuideUI4 = "SelectHouseType4";
        public const string UserGuideUI5 = "PaintHouseType5";
        public const string UserGuideUI6 = "GoToPaintHouseType6";
        public const string UserGuideUI7 = "PaintedHouse3D7";
        public const string UserGuideUI8 = "GalbevelMallGuide8";
        public const string UserGuideUI9 = "GalbevelMallDragGoodsGuide9";
        public const string UserGuideUI10 = "GalbevelMallLeftRightRotation10"; //左右旋转
        public const string UserGuideUI11 = "OverUserGuide11";

        //--- paint
        public const string UserGuide_PaintUICanvas = "UserGuidePaintUI_Canvas";

        /// <summary>
        /// A load-finished marker.
        /// </summary>
        public const string loadend = "loadend";


    }
}
