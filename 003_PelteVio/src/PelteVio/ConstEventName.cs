/*
 * Central table of event-name strings, so senders and listeners share one spelling. Members mix
 * static fields, which are read at runtime and cannot be switch case labels, with const fields,
 * which are fixed at compile time and can. Listeners match the string value, not the field name,
 * and some values differ from their names: for example, ChangeWallParams carries "SetWallPara",
 * ChangeCopyPictureAlpha carries "ChangeCopyPicture" and CreateHouse3D carries
 * "CreateHouse3DJson".
 */
using UnityEngine;

namespace PelteVio
{
    public class ConstEventName
    {


        /// <summary>
        /// RefRoom, ChangeStateToEditor and ClickButton are static, while CloseEditorUIEvent is
        /// const; of these four, only CloseEditorUIEvent can be a case label.
        /// </summary>
        public static string RefRoom = "RefRoom";
        public static string ChangeStateToEditor = "ChangeStateToEditor";
        public static string ClickButton = "ClickButton";
        public const string CloseEditorUIEvent = "CloseEditorUIEvent";
        //长度单位切换
        public static string ChangeLengthUnit = "ChangeLengthUnit";
        //默认房屋
        public static string ChangeDefaultHouseHeight = "ChangeDefaultHouseHeight";
        //调整临摹图片透明度
        public static string ChangeCopyPictureAlpha = "ChangeCopyPicture";
        //当墙体数据完整时，设置可以进行房间生成
        public static string CanDecoration = "CanDecoration";
        //自动调整相机视角，让所有的房间都在屏幕范围内
        public static string CameraViewAdapt = "CameraViewAdapt";
        //设置场景可以进行复位
        public static string CanClearCanvas = "CanClearCanvas";
        /// <summary>
        /// There are two separate events, one for each end of the history.
        /// </summary>
        public static string NoPreviousHistory = "NoPreviousHistory";
        public static string NoNextHistory = "NoNextHistory";
        public static string ChangeAreaSize = "ChangeAreaSize";
        //旋转模块旋转
        public static string ChangeRotateToolRotation = "ChangeRotateToolRotation";
        //2D绘制场景的状态
        public static string ChangPaintHouseSceneState = "ChangPaintHouseSceneState";
        //弹出保存2D方案的界面
        public static string PaintHouse_OpenSavePaintJsonUI = "PaintHouse_OpenSavePaintJsonUI";
        //摆放拷贝家具
        public static string KeyCopy = "KeyCopy";
        public static string EnablePaintUIKey = "EnablePaintUIKey";
        public static string ChangeViewMode = "ChangeViewMode";
        //点击样板房显示的信息
        public static string SearchSampleHouse_DisplayInfo = "SearchSampleHouse_DisplayInfo";
        //搜索样板房收藏事件
        public static string SearchSampleHouse_Favor = "SearchSampleHouse_Favor";
        //搜索样板房逛店事件
        public static string SearchSampleHouse_GoToShop = "SearchSampleHouse_GoToShop";



        public static string EnableScrollWithPaintInterface = "EnableScrollWithPaintInterface";




        public static string UpdateHouseInfoFromHouseTypeInfoPanel = "UpdateHouseInfoFromHouseTypeInfoPanel";


        /// <summary>
        /// The UseGuide_ and UserGuide_ prefixes differ by one letter, and each value repeats its
        /// own field name, so referencing the constant avoids mismatched literals.
        /// </summary>
        public const string UseGuide_ClickSearchHouse = "UseGuide_ClickSearchHouse";
        public const string UseGuide_SearchHouseByProvinceAndKeyword = "UseGuide_SearchHouseByProvinceAndKeyword";
        public const string UseGuide_SearchHouseByProvinceAndKeyword2 = "UseGuide_SearchHouseByProvinceAndKeyword2";

        public const string UseGuide_SearchSampleHouseById = "UseGuide_SearchSampleHouseById";

        public const string UseGuide_Search_GotoPaintHouseScene = "UseGuide_Search_GotoPaintHouseScene";
        public const string UseGuide_GotoPaintHouseSceneBySearchSampleHouse = "UseGuide_GotoPaintHouseSceneBySearchSampleHouse";
        public const string UseGuide_GotoDesignSceneBySearchSampleHouse = "UseGuide_GotoDesignSceneBySearchSampleHouse";

        public const string UseGuide_QuitViewUI = "UseGuide_QuitViewUI";


        public const string UseGuide_QuitDesignUI = "UseGuide_QuitDesignUI"; 

        public const string UserGuide_EnterDesignUI = "UserGuide_EnterDesignUI";
        public const string UserGuide_ClickedPaintWallButton = "UserGuide_ClickedPaintWallButton";
        public const string UserGuide_RightClickedOnScreen = "UserGuide_RightClickedOnScreen";
        public const string UserGuide_ReleasePaintWallState = "UserGuide_ReleasePaintWallState";
        public const string UseGuide_QuitPaintUI = "UseGuide_QuitPaintUI";
        public const string UserGuide_PaintHouseEnable = "UserGuide_PaintHouseEnable";

        /// <summary>
        /// Const, like the parameter-change events below it.
        /// </summary>
        public const string ChangeEditorMode = "ChangeEditorMode";


        //修改被选中的墙体的属性
        public const string ChangeWallParams = "SetWallPara";
        //修改被选中的门的属性
        public const string ChangeDoorParams = "ChangeDoorParams";
        //修改被选中的窗的属性
        public const string ChangeWindowParams = "ChangeWindowParams";
        //修改被选中的立柱的属性
        public const string ChangePillarParams = "ChangePillarParams";
        //修改被选中的房间的属性
        public const string ChangeRoomParams = "ChangeRoomParams";
        public const string ChangeRatioScaleParams = "ChangeRatioScaleParams";

        /// <summary>
        /// The value has a "0" after "Prefab" that the field name lacks; a listener must use this
        /// value.
        /// </summary>
        public static string SearchResultUIPrefabResultNum = "SearchResultUIPrefab0ResultNum";

        public static string ReturnButtonOnClick_ViewUI = "ReturnButtonOnClick_ViewUI";
        public static string DisplayHouseTypeInfo_ViewUI_SearchSampleHouseById = "DisplayHouseTypeInfo_ViewUI_SearchSampleHouseById";

        public static string HouseStyleListLoaded = "HouseStyleListLoaded";

        public static string CityDropDownListLoaded = "CityDropDownListLoaded";

        /// <summary>
        /// Const, unlike the static fields around it.
        /// </summary>
        public const string CreateBlue = "CreateBlue";


        //家装量房里的事件
        //对3D场景模型界面进行转动
        public static string TurnPageDesignList = "TurnPageDesignList";
        /// <summary>
        /// Static, like TurnPageDesignList above it.
        /// </summary>
        public static string RefreshMyDesignList = "RefreshMyDesignList";

        //创建三维自定义户型
        public static string CreateHouse3D = "CreateHouse3DJson";

        //对点击家具之外的部分取消选择
        public static string UnSelectProduct = "UnSelectProduct";

        /// <summary>
        /// These three image-list events are static, while ClosePopUIForm below is const.
        /// </summary>
        public static string AddNewEffectImage = "AddNewEffectImage";
        public static string RemoveEffectImage = "RemoveEffectImage";
        public static string RefreshRightImageList = "RefreshRightImageList";
        public const string ClosePopUIForm = "ClosePopUIForm";


        //-------消息中心所需事件-------
        // 全部清空
        public const string Message_RemoveAllReadMessage = "Message_RemoveAllReadMessage";
        //全部已读
        public const string Message_ReadAllMessage = "Message_ReadAllMessage";
        /// <summary>
        /// The message-centre events are const, so their values are copied into each place that
        /// uses them at compile time.
        /// </summary>
        public const string Message_ReadMessageId = "Message_ReadMessageId";
        //通知跳转
        public const string Message_GotoPage = "Message_GotoPage";
    }
}
