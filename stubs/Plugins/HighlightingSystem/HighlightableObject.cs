// Stand-in for the Highlighting System plugin's HighlightableObject (older API, global namespace), written from
// its callers and the plugin's public method list: one-frame highlighting (On/OnParams), constant highlighting
// that fades in and out (ConstantOn/Off/Switch; the *Immediate forms skip the fade), occluder mode, Off.
// It keeps the highlight state; nothing is drawn.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	/// <summary>Seconds a constant highlight takes to fade fully in or out.</summary>
	public float constantFadeTime = 0.25f;

	Color m_onceColor = Color.red;
	int m_onceFrame = -1;
	bool m_constantly;
	Color m_constantColor = Color.yellow;
	float m_constantValue;
	bool m_occluder;

	/// <summary>Constant highlighting is on (it may still be fading in).</summary>
	internal bool Constantly { get { return m_constantly; } }
	internal Color ConstantColor { get { return m_constantColor; } }
	/// <summary>0 (not shown) .. 1 (fully faded in).</summary>
	internal float ConstantValue { get { return m_constantValue; } }
	internal bool Occluder { get { return m_occluder; } }

	public void OnParams(Color color) { m_onceColor = color; }
	public void On() { m_onceFrame = Time.frameCount; }

	public void ConstantOn() { m_constantly = true; }
	public void ConstantOn(Color color) { m_constantColor = color; ConstantOn(); }
	public void ConstantSwitch() { m_constantly = !m_constantly; }
	public void ConstantOnImmediate() { m_constantly = true; m_constantValue = 1f; }
	public void ConstantOnImmediate(Color color) { m_constantColor = color; ConstantOnImmediate(); }
	public void ConstantOffImmediate() { m_constantly = false; m_constantValue = 0f; }
	public void ConstantSwitchImmediate() { if (m_constantly) ConstantOffImmediate(); else ConstantOnImmediate(); }

	public void OccluderOn() { m_occluder = true; }
	public void OccluderSwitch() { m_occluder = !m_occluder; }

	/// <summary>Turns off every kind of highlighting (the occluder mode stays as it is).</summary>
	public void Off() { m_onceFrame = -1; m_constantly = false; m_constantValue = 0f; }

	void Update()
	{
		float step = constantFadeTime > 0 ? Time.deltaTime / constantFadeTime : 1f;
		m_constantValue = Mathf.Clamp01(m_constantValue + (m_constantly ? step : -step));
	}
}
