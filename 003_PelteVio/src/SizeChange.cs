/*
 * Keeps the RectTransform at the width-to-height ratio it had in Start. Each managed update that
 * finds the width changed by 0.01 or more resets the height to match. Example: 200 by 100 widened
 * to 300 becomes 300 by 150.
 */
using PelteVio;
using UnityEngine;
using PelteVio.Manager.Update;

/// <summary>
/// 按初始宽高比随宽度调整高度
/// </summary>
public class SizeChange : FrameWorkBoxUpdateBase
{
    private float m_initW;
    private float m_initH;
    private float m_UpWide;
    RectTransform r;

    void Start()
    {
        r = GetComponent<RectTransform>();
        m_initW = r.rect.width;
        m_initH = r.rect.height;
    }

    public override void ManagedUpdate()
    {

        m_UpWide = r.rect.width;

        if (Mathf.Abs(m_UpWide - m_initW) < 0.01)
        {
            return;
        }
        WideToSize(m_UpWide);
    }

    private void WideToSize(float wide)
    {
        float ratio = m_initH / m_initW;

        float high = wide * ratio;

        r.sizeDelta = new Vector2(wide, high);
    }
}
