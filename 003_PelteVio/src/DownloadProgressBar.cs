/*
 * Drives one list item's download control through its states: not started, downloading, progress
 * shown, downloaded or data error. Each Set method switches the start button's visibility, its
 * enabled flag, the progress image and the label, while callers choose the state and supply the
 * progress. Start fills in either image left empty in the Inspector from the matching button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DownloadProgressBar : MonoBehaviour
{
    //此脚本挂载到Item上  最后Item加入对象池，一样Item脚本要设置数据
    //要做什么 ： 1 设计下载按钮点击及死亡当前进度条显示  
    //           2 获取下载进度设置fillAmount的值显示
    

    //改变状态的按钮  开始下载--->进度条--->完成下载
    public Button m_pStartDownloadBtn;
    public Button m_pFinishDownloadBtn;

    [SerializeField]
    private Image m_pProgressImage;      //进度条的图片
    [SerializeField]
    private Image m_pStartDownloadImage;      //开始下载按钮

    [SerializeField]
    private Text m_pText;               //按钮上的文本

    void Start()
    {
       
            // Each fallback reads the Image on the button's own GameObject, so without an
            // assignment the finish button's graphic serves as the progress bar.
            if (m_pProgressImage == null)
            {
                m_pProgressImage = m_pFinishDownloadBtn.GetComponent<Image>();
            }
            if (m_pStartDownloadImage == null)
            {
                m_pStartDownloadImage = m_pStartDownloadBtn.GetComponent<Image>();
            }
      

    }

  
    /// <summary>
    /// 没有下载准备下载
    /// </summary>
    public void SetNotStart()
    {
      
        m_pStartDownloadBtn.gameObject.SetActive(true);
        m_pStartDownloadBtn.enabled = true;
        m_pProgressImage.gameObject.SetActive(false);
        m_pText.text = "下载";

    }

    /// <summary>
    /// 正在下载/设置状态机--屏蔽逻辑错误-有逻辑错误
    /// </summary>
    public void SetDownloading()
    {
        m_pStartDownloadBtn.gameObject.SetActive(true);
       
        // Disabling the Button component rather than its GameObject keeps the button visible but
        // stops clicks during download. Every other state turns it back on.
        m_pStartDownloadBtn.enabled = false;
  
        m_pText.text = "下载中";
    }
    /// <summary>
    /// 设置进度条显示--此处为显示的主界面
    /// </summary>
    /// <param name="_progress">下载进度条</param>
    public void SetDownloadProgress(float _progress)
    {
        
        m_pProgressImage.gameObject.SetActive(true);
        // Unity clamps fillAmount to 0..1, so progress is a fraction: 0.25 fills a quarter. The
        // fill only shows if the image type is Filled.
        m_pProgressImage.fillAmount = _progress;
     
    }

    /// <summary>
    /// 下载完成--去渲染/进入设计
    /// </summary>
    /// <param name="_isDecroation"></param>
    public void SetDownloaded(bool _isDecroation = true)
    {
    
        m_pStartDownloadBtn.gameObject.SetActive(true);
     
        m_pStartDownloadBtn.enabled = true;
     
        m_pProgressImage.gameObject.SetActive(false);
        if (_isDecroation)
            m_pText.text = "3D装修";
        else
            m_pText.text = "进入设计";
    }

    /// <summary>
    /// 下载失败,则从新设置为
    /// </summary>
    public void SetDataError()
    {
     
        m_pStartDownloadBtn.gameObject.SetActive(true);
       
        m_pStartDownloadBtn.enabled = true;
      
        m_pProgressImage.gameObject.SetActive(false);
        m_pText.text = "数据错误";

    }

}
