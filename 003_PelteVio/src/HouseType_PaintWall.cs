/*
 * Drives the floor-plan user guide as a chain of button handlers. Each handler hides the current
 * guide panel and activates the next one. It then finds that panel's child widgets by path with
 * FindChild, schedules FlickerTool effects on them and attaches the handler for the following
 * step. The chain runs: paint-wall icon, five green points, a right-mouse double click, a step
 * notice, the single door and its red dot, the rectangular columns and their red dot, then 3D
 * decoration, which destroys the guide canvas and sends UseGuide_QuitPaintUI. Green point buttons
 * found early and the shared knowButton stay in fields because later steps reuse them, so the
 * steps must run in this order.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using PelteVio;
using System.Collections.Generic;
using PelteVio.UserGuide;

/// <summary>
/// 户型界面的新手引导
/// </summary>
public class HouseType_PaintWall : MonoBehaviour
{
    //退出当前引导按钮
    public Button exitButton;
    //左键绘制墙体引导
    public GameObject houseType_LeftMouseButtonPaintWall14;
    //按钮图片
    Image image;
    //绘制墙体的按钮
    Button button;
    //绿点一
    public GameObject HouseType_PaintWallDotOne15;
    //绿点一的Image
    Image greenPintOneImage;
    //绿点一的按钮
    Button greenPointBgButton;
    //绿点二引导
    public GameObject HouseType_PaintWallFollowArrowsDirec16;
    //绿点二的按钮组件
    Button greenPointTwoBgButton;
    //绿点三引导
    public GameObject HouseType_PaintWallFollowArrowsTwoThree18;
    //绿点三的按钮组件
    Button greenPointThreeButton;
    //绿点四的引导
    public GameObject HouseType_PaintWallFollowArrowsThreeFour21;
    //绿点四的按钮
    Button greenPointFourButton;
    //绿点五引导
    public GameObject HouseType_PaintWallFollowArrowsFourOne22;
    //绿点五的按钮
    Button greenPointOneFinishButton;
    //完成绘制墙体引导
    public GameObject HouseType_PaintWallFinish26;
    //判断是否进入了关闭事件
    public bool flag = false;
    //双击事件
    OnClickRightMouseButtonFinish onClickRightMouse;
    //步骤提示
    public GameObject HouseType_LastTwoOneStepNotice27;
    //按钮组件
    Button knowButton;
    //开门事件
    public GameObject HouseType_PaintSingleDoor29;
    /// <summary>
    /// Null until OnClickedLastTwoOneStepKnowButton assigns it; DelayControl and
    /// OnClickedSingleDoor read it after that.
    /// </summary>
    Button OnClickSingleDoorButton;
    //透明绑定事件
    Button redDotBgIconButton;
    //绘制柱子事件
    public GameObject HouseType_PaintRectangularColumns33;
    /// <summary>
    /// Assigned in OnClickedMonitorPaintColumn; DelayOpen turns its Outline on and
    /// OnClickedRedDotBgIconButton turns it off again.
    /// </summary>
    Button PaintRectangularColumnsIconButton;
    /// <summary>
    /// Differs from redDotBgIconButton only in letter case: this is the column step's red dot,
    /// looked up late by DelayFind, whose null check stops the listener being added twice.
    /// </summary>
    Button RedDotBgIconButton;
    //3D装修
    public GameObject HouseType_3DDecoration;
    /// <summary>
    /// Found and wired only in the last step, OnClickedFinishPaintHouseType.
    /// </summary>
    Button decorationButton;

    //绿点一的延迟时间
    public float repeatRate = 0.5f;
    //橙黄色范围区域的闪烁
    public float intervalTime = 0.3f;
    //开始延迟时间
    public float InitDelay = 0.5f;
    //下一步闪烁延迟时间
    public float InitDelaylater = 0.7f;
    //绿点一的坐标
    Vector2 pointOnePosition;
    //绿点二的坐标
    Vector2 pointTwoPosition;
    //绿点三的坐标
    Vector2 pointThreePosition;
    //绿点四的坐标
    Vector2 pointFourPosition;
    //绿点五的坐标
    Vector2 pointOneEndPosition;
   
    private void Awake()
    {

    }
    /// <summary>
    /// Wires only the entry step: the exit button and the paint-wall icon. Every later panel is
    /// looked up when its own step begins.
    /// </summary>
    void Start()
    {
        //退出本次户型引导
        exitButton.onClick.AddListener(() =>
        {
            // Same event as the final 3D decoration step, but here the UserGuidePaintUI_Canvas UI
            // is not destroyed first.
            PelteVio.PelteVio.SendEvent("UseGuide_QuitPaintUI");
        });
        //左键绘制墙体框闪烁
        FlickerTool.Delay(houseType_LeftMouseButtonPaintWall14.transform.FindChild("NoticeInfoBg/PaintWall").GetComponent<Image>(), InitDelay);
        FlickerTool.Delay(houseType_LeftMouseButtonPaintWall14.transform.FindChild("NoticeInfoBg/OnClickedLeftmousePaintWall").GetComponent<Image>(), InitDelay);
        FlickerTool.Delay(houseType_LeftMouseButtonPaintWall14.transform.FindChild("PaintWallIconButton/GreenPointBg").GetComponent<Image>(), InitDelay);
        //绿色按钮外环出现
        image = houseType_LeftMouseButtonPaintWall14.transform.FindChild("PaintWallIconButton/GreenPointBg/GreenDot").GetComponent<Image>();
        //绘制墙体的按钮
        button = houseType_LeftMouseButtonPaintWall14.transform.FindChild("PaintWallIconButton").GetComponent<Button>();
        //橙黄色范围区域的闪烁
        FlickerTool.DelayFoo(image, 1f, repeatRate);
        // The only way into the chain: OnClickedButton swaps this panel for green point one.
        button.onClick.AddListener(OnClickedButton);
    }
    /// <summary>
    /// 点击绿点一
    /// </summary>
    void OnClickedGreenPointOneButton()
    {
        //绿点一隐藏，绿点二出现,箭头出现
        HouseType_PaintWallDotOne15.gameObject.SetActive(false);
        // The point one panel is already hidden when point two's panel and its arrows are
        // activated, so only one point panel shows at a time.
        HouseType_PaintWallFollowArrowsDirec16.gameObject.SetActive(true);
        //获取当前绿点二的按钮
        greenPointTwoBgButton = HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("GreenPointTwoBgButton").GetComponent<Button>();
        // If the found child has no Button, no listener is attached and the guide cannot advance
        // past point two, but the flicker effects below still run.
        if (greenPointTwoBgButton != null)
        {
            //因为屏幕坐标之前获取的是原点的坐标，是（322，31）是以窗口左下角为起始坐标，而实际中的（0，0）是左上角，所以改变坐标系值，让（0.0）变为左上角
            pointTwoPosition = new Vector2(greenPointTwoBgButton.GetComponent<RectTransform>().anchoredPosition.x, Screen.height + (greenPointTwoBgButton.GetComponent<RectTransform>().anchoredPosition.y - 31));
            // Same conversion as for point one, so vec holds Screen.height + y - 31 with x
            // unchanged. Both flag and vec are set on the button's UserGuidePassEvent.
            greenPointTwoBgButton.GetComponent<UserGuidePassEvent>().flag = true;
            Debug.Log(pointTwoPosition + "绿点2在屏幕的位置");
            greenPointTwoBgButton.GetComponent<UserGuidePassEvent>().vec = pointTwoPosition;
            //引导绿点二事件
            greenPointTwoBgButton.onClick.AddListener(OnClickedgreenPointTwoBgButton);
            //延迟绿色按钮外环出现
            FlickerTool.Delay(greenPointTwoBgButton, 0.5f);
        }


        //方框的闪烁
        //按钮橙色范围内的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("GreenPointTwoBgButton/GreenPointTwoImage").GetComponent<Image>(),1f, repeatRate);
        //区域一的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("AreaOneNotice").GetComponent<Image>(),1.5f);
        //区域一的后面的橙黄色范围的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("AreaOneNotice/AreaOne").GetComponent<Image>(), 2f, repeatRate);
        //区域二的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("AreaTwoNotice").GetComponent<Image>(),2f);
        //区域二的后面的橙黄色范围的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("AreaTwoNotice/Image").GetComponent<Image>(), 3f);
        // The area effects above start at 1.5, 2 and 3 seconds, after the dot's 1 second; the four
        // arrows start with area one at 1.5 seconds.
        FlickerTool.UIArrowEffect(HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("ArrowsOne").GetComponent<Image>(),HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("ArrowsTwo").GetComponent<Image>(), HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("ArrowsThree").GetComponent<Image>(), HouseType_PaintWallFollowArrowsDirec16.transform.FindChild("ArrowsFour").GetComponent<Image>(),1.5f,repeatRate);
    }
    /// <summary>
    /// 点击绿点二按钮响应事件
    /// </summary>
    private void OnClickedgreenPointTwoBgButton()
    {
        //停止协程
        HouseType_PaintWallFollowArrowsDirec16.gameObject.SetActive(false);
        // StopCol runs after the previous panel is hidden and before any of the next panel's
        // effects are scheduled. Moving it below the Delay calls would place those calls before
        // it.
        FlickerTool.StopCol();
        // Each step turns on only the panel for the next point, which keeps one set of arrows
        // visible.
        HouseType_PaintWallFollowArrowsTwoThree18.gameObject.SetActive(true);
        //获取绿点三的按钮组件
        greenPointThreeButton = HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("GreenPointThreeButton").GetComponent<Button>();
        if (greenPointThreeButton != null)
        {
            // Point three's vec uses the same conversion as the earlier points: x kept, y =
            // Screen.height + y - 31.
            pointThreePosition = new  Vector2(greenPointThreeButton.GetComponent<RectTransform>().anchoredPosition.x, Screen.height + (greenPointThreeButton.GetComponent<RectTransform>().anchoredPosition.y - 31));
            greenPointThreeButton.GetComponent<UserGuidePassEvent>().flag = true;
            Debug.Log(pointThreePosition + "绿点3在屏幕的位置");
            greenPointThreeButton.GetComponent<UserGuidePassEvent>().vec = pointThreePosition;
            // Advances to OnClickedGreenPointThreeButton; the 0.5 second button delay matches
            // point two.
            greenPointThreeButton.onClick.AddListener(OnClickedGreenPointThreeButton);
            FlickerTool.Delay(greenPointThreeButton, 0.5f);


        }


        //绿点三的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("GreenPointThreeButton/Image").GetComponent<Image>(),1f, repeatRate);
        //区域一的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("AreaOneNotice").GetComponent<Image>(),1.5f);
        //区域一的后面的橙黄色范围的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("AreaOneNotice/AreaOneNoticeImage").GetComponent<Image>(), 2f, repeatRate);
        //区域二的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("AreaTwoNotice").GetComponent<Image>(),2f);
        //区域二的后面的橙黄色范围的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("AreaTwoNotice/AreaTwoNoticeImage").GetComponent<Image>(), 2.3f);
        // This panel's fourth arrow is named ArrowFour, not ArrowsFour as on point two's panel. A
        // FindChild path that does not match returns null, and the chained GetComponent then
        // throws.
        FlickerTool.UIArrowEffect(HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("ArrowsOne").GetComponent<Image>(), HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("ArrowsTwo").GetComponent<Image>(), HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("ArrowsThree").GetComponent<Image>(), HouseType_PaintWallFollowArrowsTwoThree18.transform.FindChild("ArrowFour").GetComponent<Image>(),1.5f,repeatRate);


    }
    /// <summary>
    /// 绿点三按钮响应点击事件
    /// </summary>
    private void OnClickedGreenPointThreeButton()
    {
        //停止协程
        HouseType_PaintWallFollowArrowsTwoThree18.gameObject.SetActive(false);
        // Same transition order as the previous step: hide, StopCol, then show the next panel.
        FlickerTool.StopCol();
        HouseType_PaintWallFollowArrowsThreeFour21.gameObject.SetActive(true);
        //获取当前绿点四的按钮组件
        greenPointFourButton = HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("GreenPointFourButton").GetComponent<Button>();
        if (greenPointFourButton != null)
        {
            // Converted with the same Screen.height + y - 31 rule before being handed to
            // UserGuidePassEvent.
            pointFourPosition = new Vector2(greenPointFourButton.GetComponent<RectTransform>().anchoredPosition.x, Screen.height + (greenPointFourButton.GetComponent<RectTransform>().anchoredPosition.y - 31));
            greenPointFourButton.GetComponent<UserGuidePassEvent>().flag = true;
            Debug.Log(pointFourPosition + "绿点4在屏幕的位置");
            greenPointFourButton.GetComponent<UserGuidePassEvent>().vec = pointFourPosition;
            // Leads to OnClickedGreenPointFourButton, which opens the point five panel.
            greenPointFourButton.onClick.AddListener(OnClickedGreenPointFourButton);
            FlickerTool.Delay(greenPointFourButton, 0.5f);

        }

        //绿点四的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("GreenPointFourButton/Image").GetComponent<Image>(),1f, repeatRate);
        //方框一的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("AreaOneNotice").GetComponent<Image>(),1.5f);
        //方框一的范围的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("AreaOneNotice/Image").GetComponent<Image>(), 2.5f, repeatRate);
        //方框二的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("AreaTwoNotice").GetComponent<Image>(),3f);
        //方框二的范围的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("AreaTwoNotice/Image").GetComponent<Image>(), 3f);
        // The arrow effect starts at 2 seconds here, not 1.5, and the area frames run until 3
        // seconds.
        FlickerTool.UIArrowEffect(HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("ArrowsOne").GetComponent<Image>(), HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("ArrowsTwo").GetComponent<Image>(), HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("ArrowsThree").GetComponent<Image>(), HouseType_PaintWallFollowArrowsThreeFour21.transform.FindChild("ArrowFour").GetComponent<Image>(),2f,repeatRate);

    }
    /// <summary>
    /// 绿点四的按钮响应事件
    /// </summary>
    private void OnClickedGreenPointFourButton()
    {
        //停止协程
        HouseType_PaintWallFollowArrowsThreeFour21.gameObject.SetActive(false);
        // Stops effects before the point five panel is activated, keeping the same order as the
        // earlier steps.
        FlickerTool.StopCol();
        HouseType_PaintWallFollowArrowsFourOne22.gameObject.SetActive(true);
        //获取当前绿点五的按钮
        greenPointOneFinishButton = HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("GreenPointOneFinishButton").GetComponent<Button>();
        if (greenPointOneFinishButton != null)
        {
            // Point five's position uses the same conversion as points one to four.
            pointOneEndPosition = new Vector2(greenPointOneFinishButton.GetComponent<RectTransform>().anchoredPosition.x, Screen.height + (greenPointOneFinishButton.GetComponent<RectTransform>().anchoredPosition.y - 31));

            greenPointOneFinishButton.GetComponent<UserGuidePassEvent>().flag = true;
            Debug.Log(pointOneEndPosition + "绿点5在屏幕的位置");
            greenPointOneFinishButton.GetComponent<UserGuidePassEvent>().vec = pointOneEndPosition;
            FlickerTool.Delay(greenPointOneFinishButton, 0.5f);
            // Here the listener is added after the Delay call; both are plain synchronous calls,
            // so this order changes nothing.
            greenPointOneFinishButton.onClick.AddListener(OnClickedGreenPointOneFinishButton);

        }

        //绿点五的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("GreenPointOneFinishButton/Image").GetComponent<Image>(),1f, repeatRate);
        //区域一的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("AreaOneNotice").GetComponent<Image>(),1.5f);
        //区域一的边框的闪烁
        FlickerTool.DelayFoo(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("AreaOneNotice/Image").GetComponent<Image>(), 2f, repeatRate);
        //区域二的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("AreaTwoNotice").GetComponent<Image>(),2f);
        //区域二的边框的闪烁
        FlickerTool.Delay(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("AreaTwoNotice/Image").GetComponent<Image>(), 2.5f);
        // Timings match point two's panel: dot at 1, areas at 1.5 to 2.5 seconds and arrows at 1.5
        // seconds.
        FlickerTool.UIArrowEffect(HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("ArrowsOne").GetComponent<Image>(), HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("ArrowsTwo").GetComponent<Image>(), HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("ArrowsThree").GetComponent<Image>(), HouseType_PaintWallFollowArrowsFourOne22.transform.FindChild("ArrowsFour").GetComponent<Image>(),1.5f,repeatRate);
    }
    /// <summary>
    /// 绿点五的点击响应事件
    /// </summary>
    private void OnClickedGreenPointOneFinishButton()
    {
        // Last point panel hidden; no green point follows, and the finish panel waits for a
        // right-mouse double click.
        HouseType_PaintWallFollowArrowsFourOne22.gameObject.SetActive(false);
        FlickerTool.StopCol();
        HouseType_PaintWallFinish26.gameObject.SetActive(true);
        // The Image child must carry OnClickRightMouseButtonFinish. Its
        // OnClicikRightMouseTwiceEvent, subscribed below, is the only way past this step.
        onClickRightMouse = HouseType_PaintWallFinish26.transform.FindChild("Image").GetComponent<OnClickRightMouseButtonFinish>();
        //下一步通知闪烁
        FlickerTool.Delay(HouseType_PaintWallFinish26.transform.FindChild("NoticeInfoBg").GetComponent<Image>(), 0.3f);
        // The notice text starts at 0.7 seconds, 0.4 seconds after its background at 0.3.
        FlickerTool.DelayFoo(HouseType_PaintWallFinish26.transform.FindChild("NoticeInfo").GetComponent<Image>(), 0.7f, repeatRate);
        // Set only here and not read in this class. The subscription that follows makes the
        // double-click handler run whenever the component raises its event.
        flag = true;
        //订阅双击鼠标右键事件
        onClickRightMouse.OnClicikRightMouseTwiceEvent += onClickRightMouse_OnClicikRightMouseTwiceEvent;
    }
    /// <summary>
    /// 订阅双击鼠标右键事件
    /// </summary>
    void onClickRightMouse_OnClicikRightMouseTwiceEvent(object sender, EventArgs e)
    {
        Debug.Log("双击鼠标右键");
        // Swaps the finish panel for the step notice, whose knowButton is wired to three different
        // steps over the guide.
        HouseType_PaintWallFinish26.gameObject.SetActive(false);
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(true);
        knowButton = HouseType_LastTwoOneStepNotice27.transform.FindChild("KnowButton").GetComponent<Button>();
        // First of three handlers on knowButton. OnClickedRedDotButton and
        // OnClickedRedDotBgIconButton later clear it with RemoveAllListeners before adding their
        // own.
        knowButton.onClick.AddListener(OnClickedLastTwoOneStepKnowButton);
    }
    /// <summary>
    /// Paint-wall icon handler: replaces the first panel with green point one and wires point one's
    /// button.
    /// </summary>
    void OnClickedButton()
    {
        houseType_LeftMouseButtonPaintWall14.gameObject.SetActive(false);
        HouseType_PaintWallDotOne15.gameObject.SetActive(true);
        greenPintOneImage = HouseType_PaintWallDotOne15.transform.FindChild("GreenPointBg/GreenPointOne").GetComponent<Image>();
        if (greenPintOneImage != null)
        {
            // Point one's dot starts at 0.6 seconds; the later points' dots all start at 1 second.
            FlickerTool.DelayFoo(greenPintOneImage, 0.6f, repeatRate);

        }
        //获取绿点一的按钮组件
        greenPointBgButton = HouseType_PaintWallDotOne15.transform.FindChild("GreenPointBg").GetComponent<Button>();
        // If the GreenPointBg child has no Button, nothing is wired, and clicks on point one
        // cannot advance the guide.
        if (greenPointBgButton != null)
        {
            Debug.Log("==============");
            // The Y flip, for example: anchoredPosition (322, -200) on a 1080-pixel-high screen
            // gives (322, 1080 + (-200 - 31)) = (322, 849), while y = 31 maps to the full screen
            // height.
            pointOnePosition = new Vector2(greenPointBgButton.GetComponent<RectTransform>().anchoredPosition.x,Screen.height + (greenPointBgButton.GetComponent<RectTransform>().anchoredPosition.y - 31));//因为之前获取的是原点相对于画布的坐标
            Debug.Log(pointOnePosition+"绿点1在屏幕的位置");
            // flag and vec are set before the listener is added; points two to five follow the
            // same pattern with their own converted positions.
            greenPointBgButton.GetComponent<UserGuidePassEvent>().flag = true;
            greenPointBgButton.GetComponent<UserGuidePassEvent>().vec = pointOnePosition;
            // Clicking point one runs OnClickedGreenPointOneButton, the start of the
            // point-to-point chain.
            greenPointBgButton.onClick.AddListener(OnClickedGreenPointOneButton);
        }
        else
        {
            // Logging does not return, so the Delay call below still runs with the same button
            // reference.
            Debug.LogError("空");
        }
        // Zero delay here, while points two to five give their buttons 0.5 seconds.
        FlickerTool.Delay(greenPointBgButton,0);
        // InitDelay (0.5) for the background, then InitDelaylater (0.7) for the text, so the text
        // follows by 0.2 seconds.
        FlickerTool.Delay(HouseType_PaintWallDotOne15.transform.FindChild("NoticeInfoBg").GetComponent<Image>(),InitDelay);
        FlickerTool.Delay(HouseType_PaintWallDotOne15.transform.FindChild("NoticeInfoBg/NoticeInfo").GetComponent<Image>(), InitDelaylater);
    }
    /// <summary>
    /// First knowButton handler: leaves the step notice and opens the single-door step.
    /// </summary>
    private void OnClickedLastTwoOneStepKnowButton()
    {
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(false);
        // The door panel opens but its NoticeInfoBg_2 and GreenArea stay as the prefab has them
        // until the door button is clicked.
        HouseType_PaintSingleDoor29.gameObject.SetActive(true);
        //开门按钮组件
        OnClickSingleDoorButton = HouseType_PaintSingleDoor29.transform.FindChild("PaintSingleDoorIconButton").GetComponent<Button>();
        //获取组件按钮
        redDotBgIconButton = HouseType_PaintSingleDoor29.transform.FindChild("GreenArea/RedDotBgIconButton").GetComponent<Button>();
        //开门区域闪烁前区域闪烁
        FlickerTool.Delay(HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg/NoticeInfo1").GetComponent<Image>(), 1f);
        // The SetPosition call that follows reads greenPointBgButton and greenPointTwoBgButton, so
        // points one and two must already have been clicked. It centres GreenArea between them and
        // rotates it along that line.
        FlickerTool.Delay(HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg/NoticeInfo2").GetComponent<Image>(), 1.2f);
        //设置出绿色区域的位置和夹角
        SetPosition(greenPointBgButton.GetComponent<RectTransform>().anchoredPosition, greenPointTwoBgButton.GetComponent<RectTransform>().anchoredPosition, HouseType_PaintSingleDoor29.transform.FindChild("GreenArea").GetComponent<RectTransform>());
        // Invoke above names DelayControl as a string, so renaming that method stops the outline
        // from appearing. Its 1.2 seconds matches the button flicker delays.
        if (OnClickSingleDoorButton != null)
        {
            //延迟开启开门按钮的描边
            Invoke("DelayControl", 1.2f);

            //开门按钮延迟闪烁
            FlickerTool.Delay(OnClickSingleDoorButton.transform.FindChild("GreenDotBg").GetComponent<Image>(),1.2f);
            FlickerTool.DelayFoo(OnClickSingleDoorButton.transform.FindChild("GreenDotBg/GreenDot").GetComponent<Image>(), 1.2f, repeatRate);

            // The door button leads to OnClickedSingleDoor, which shows the green area and its red
            // dot.
            OnClickSingleDoorButton.onClick.AddListener(OnClickedSingleDoor);
        }
    }
    /// <summary>
    /// 开门事件
    /// </summary>
    private void OnClickedSingleDoor()
    {
        // Hides the first door notice and the button's green ring, then shows the second notice
        // and the green area placed by SetPosition.
        HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg").gameObject.SetActive(false);
        OnClickSingleDoorButton.transform.FindChild("GreenDotBg").gameObject.SetActive(false);
        HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg_2").gameObject.SetActive(true);
        HouseType_PaintSingleDoor29.transform.FindChild("GreenArea").gameObject.SetActive(true);
        FlickerTool.Delay(HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg_2/NoticeInfo_2").GetComponent<Image>(),0.5f);
        //绿色区域的绑定按钮闪烁
        FlickerTool.Delay(redDotBgIconButton,0.5f);
        // The red dot image starts at 0.5 seconds, together with its button.
        FlickerTool.DelayFoo(redDotBgIconButton.transform.FindChild("RedDot").GetComponent<Image>(), 0.5f, repeatRate);
        // A new listener goes on every time this handler runs, and each click starts its own
        // coroutine.
        redDotBgIconButton.onClick.AddListener(() =>
        {
            StartCoroutine(DelayOnClicked(1.5f));
        });


    }
    /// <summary>
    /// Waits delayTime before OnClickedRedDotButton; the door step passes 1.5 seconds, so the
    /// notice only changes after that pause.
    /// </summary>
    IEnumerator DelayOnClicked(float delayTime)//增加延迟时间，避免冲突
    {
        Debug.Log("点击了按钮");
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the step here.
        yield return new WaitForSeconds(delayTime);
        Debug.Log("延迟事件到开始点击");
        // Runs on the frame after the wait ends, on this MonoBehaviour; disabling or destroying
        // the object stops the coroutine first.
        OnClickedRedDotButton();
    }
    /// <summary>
    /// 红点响应事件
    /// </summary>
    private void OnClickedRedDotButton()
    {
        //区域展示
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(true);
        // Reuses the step notice panel and swaps which text child shows, instead of opening a
        // separate panel.
        HouseType_LastTwoOneStepNotice27.transform.FindChild("LastTwoStepNoticeInfo").gameObject.SetActive(false);
        HouseType_LastTwoOneStepNotice27.transform.FindChild("LastOneStepNoticeInfo").gameObject.SetActive(true);
        // Flickers the door step's second notice again at 1 second while the step notice is shown.
        FlickerTool.Delay(HouseType_PaintSingleDoor29.transform.FindChild("NoticeInfoBg_2").GetComponent<Image>(),1f);
        //知道按钮改为进入绘制柱子
        knowButton.onClick.RemoveAllListeners();
        // knowButton now leads to the column step; without RemoveAllListeners, a click would also
        // rerun the door step handler.
        knowButton.onClick.AddListener(OnClickedMonitorPaintColumn);
    }
    /// <summary>
    /// Second knowButton handler: opens the column panel and hides the notice and door panels.
    /// </summary>
    private void OnClickedMonitorPaintColumn()
    {
        HouseType_PaintRectangularColumns33.gameObject.SetActive(true);
        //获取组件按钮
        PaintRectangularColumnsIconButton = HouseType_PaintRectangularColumns33.transform.FindChild("PaintRectangularColumnsIconButton").GetComponent<Button>();
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(false);
        // The door panel is turned off only here, so it stays visible behind the step notice until
        // this click.
        HouseType_PaintSingleDoor29.gameObject.SetActive(false);
        //绘制柱子提示闪烁
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_1/BeginPaintColumn").GetComponent<Image>(),1f);
        // Both column notices start at 1 second; the button's outline and flicker follow at 1.2
        // seconds.
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_1/OperationNotice_1").GetComponent<Image>(), 1f);
        //1.2s后打开按钮描边
        
        Invoke("DelayOpen",1.2f);
        //按钮闪烁
        FlickerTool.Delay(PaintRectangularColumnsIconButton.transform.FindChild("GreenArea").GetComponent<Image>(),1.2f);
        FlickerTool.DelayFoo(PaintRectangularColumnsIconButton.transform.FindChild("GreenArea/GreenDot").GetComponent<Image>(),1.2f, repeatRate);
        // Column button clicks go to OnClickedPaintColumnsButton.
        PaintRectangularColumnsIconButton.onClick.AddListener(OnClickedPaintColumnsButton);

    }
    /// <summary>
    /// Hides the button's green ring and the first notice, then shows the green area with its red
    /// dot.
    /// </summary>
    private void OnClickedPaintColumnsButton()
    {
        PaintRectangularColumnsIconButton.transform.FindChild("GreenArea").gameObject.SetActive(false);
        HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_1").gameObject.SetActive(false);
        //绑定按钮区域闪烁前区域闪烁
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_2").GetComponent<Image>(),0.5f);
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("GreenAreaBg").GetComponent<Image>(), 0.5f);
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("GreenAreaBg/RedDotBgIconButton").GetComponent<Image>(), 1f);
        // DelayFind is invoked by name after 1.2 seconds. Until then the red dot has no listener
        // from this class, so earlier clicks do not advance the guide.
        Invoke("DelayFind",1.2f);
        //操作引导
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_2/OperationNotice_2").GetComponent<Image>(),1f);
        // The red dot starts at 1.5 seconds, after DelayFind has wired its button at 1.2.
        FlickerTool.DelayFoo(HouseType_PaintRectangularColumns33.transform.FindChild("GreenAreaBg/RedDotBgIconButton/RedDot").GetComponent<Image>(), 1.5f, repeatRate);
      
        
    }
    /// <summary>
    /// 绑定按钮响应事件
    /// </summary>
    private void OnClickedRedDotBgIconButton()
    {
        // Hides the column green area; the Outline turned on by DelayOpen is switched off below,
        // so the button must carry an Outline component.
        HouseType_PaintRectangularColumns33.transform.FindChild("GreenAreaBg").gameObject.SetActive(false);
        FlickerTool.Delay(HouseType_PaintRectangularColumns33.transform.FindChild("NoticeInfoBg_2").GetComponent<Image>(), 1f);
        PaintRectangularColumnsIconButton.GetComponent<Outline>().enabled = false;
        //引导子第四步
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(true);
        // Of the notice's text children, these lines leave only Enter3DdecoratedNotice and its
        // background showing.
        HouseType_LastTwoOneStepNotice27.transform.FindChild("NoticeInfoBg").gameObject.SetActive(true);
        HouseType_LastTwoOneStepNotice27.transform.FindChild("LastTwoStepNoticeInfo").gameObject.SetActive(false);
        HouseType_LastTwoOneStepNotice27.transform.FindChild("LastOneStepNoticeInfo").gameObject.SetActive(false);
        HouseType_LastTwoOneStepNotice27.transform.FindChild("Enter3DdecoratedNotice").gameObject.SetActive(true);

        //给按钮添加退出，绘制户型事件
        knowButton.onClick.RemoveAllListeners();
        // The third and last handler on knowButton leads to the 3D decoration step.
        knowButton.onClick.AddListener(OnClickedFinishPaintHouseType);
    }
    /// <summary>
    /// 完成绘制户型
    /// </summary>
    private void OnClickedFinishPaintHouseType()
    {
        // Closes the column panel and the notice before showing the 3D decoration panel.
        HouseType_PaintRectangularColumns33.gameObject.SetActive(false);
        //关闭提示
        HouseType_LastTwoOneStepNotice27.gameObject.SetActive(false);
        //3D装修业务
        HouseType_3DDecoration.gameObject.SetActive(true);
        decorationButton = HouseType_3DDecoration.transform.FindChild("Button").GetComponent<Button>();
        // Only the decoration button's image flickers, starting at 0.5 seconds.
        FlickerTool.DelayFoo(decorationButton.transform.FindChild("Image").GetComponent<Image>(), 0.5f,repeatRate);
        // The final click both destroys the guide canvas and sends the quit event.
        decorationButton.onClick.AddListener(OnClicked3DDecoration);
    }

   
    /// <summary>
    /// 装修按钮事件
    /// </summary>
    private void OnClicked3DDecoration()
    {
        Debug.Log("点击了3D装修按钮");
        // The UI is destroyed by its canvas name before the quit event is sent, which is the
        // reverse of the exit button, which only sends the event.
        GalbevelUIManager.Instance.DestoryUI("UserGuidePaintUI_Canvas");
        PelteVio.PelteVio.SendEvent("UseGuide_QuitPaintUI");
    
      
    }
    /// <summary>
    /// 延迟打开门的按钮
    /// </summary>
    private void DelayControl()
    {
        // Invoked 1.2 seconds after the button is assigned; the null check covers a button whose
        // child had no Button component.
        if(OnClickSingleDoorButton!=null)
        {
            OnClickSingleDoorButton.GetComponent<Outline>().enabled = true;
        }
    }
    /// <summary>
    /// 延迟打开绘制柱子按钮
    /// </summary>
    private void DelayOpen()
    {
        // Same pattern as DelayControl, for the column button; it needs an Outline component on
        // the button.
        if (PaintRectangularColumnsIconButton != null)
        {
            PaintRectangularColumnsIconButton.GetComponent<Outline>().enabled = true;
        }
    }
    /// <summary>
    /// 延迟查找绿色按钮
    /// </summary>
    private void DelayFind()
    {
        // The null check means a second invoke does not look the button up again or add a second
        // listener.
        if (RedDotBgIconButton == null)
        {
            RedDotBgIconButton = HouseType_PaintRectangularColumns33.transform.FindChild("GreenAreaBg/RedDotBgIconButton").GetComponent<Button>();
            // Only this line connects the column red dot to OnClickedRedDotBgIconButton.
            RedDotBgIconButton.onClick.AddListener(OnClickedRedDotBgIconButton);
        }
    }
    /// <summary>
    /// 设置出绿色区域
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="endPoint"></param>
    /// <param name="rect"></param>
    public void SetPosition(Vector3 startPoint, Vector3 endPoint, RectTransform rect)
    {
        // The Vector3 arguments come from Vector2 anchoredPosition values with z = 0, so value
        // lies in the UI plane.
        Vector3 value = endPoint - startPoint;
        // Vector2.Angle is unsigned, 0 to 180 degrees. The value (100, 100) gives 45, and (100,
        // -100) also gives 45.
        float angle = Vector2.Angle(Vector2.right, value);
        // Makes the angle negative when the end point is left of the start: (-100, 100) gives 135,
        // then -135.
        if (endPoint.x < startPoint.x)
        {
            angle = -angle;
        }

    
        //左下，右上时候的条件
        if (value.y / value.x <= 0)
        {
        
            // Applies when the slope y/x is zero or negative. (100, -100) gives 180 - 45 = 135,
            // (-100, 100) gives 180 - (-135) = 315, and a horizontal (100, 0) gives 180. Equal
            // points give 0/0, NaN, so this branch is skipped.
            angle = 180 - angle;
           
        }

        // Only the z rotation is set, so the area turns in the canvas plane.
        rect.eulerAngles = new Vector3(0, 0, angle);
        // Centres the area at the midpoint: start (0, 0) and end (100, 100) give (50, 50).
        rect.anchoredPosition = (startPoint + endPoint) / 2;
    }

  
}
