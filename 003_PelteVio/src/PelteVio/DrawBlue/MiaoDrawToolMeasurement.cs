/*
 * Draws one measurement line with a length label, kept as a lazily built singleton under the
 * measurement plane. DrawLine stretches and turns a thin RectTransform between two points and
 * writes the length in millimetres. GetLen returns the last length in canvas units. Delete
 * destroys the object and clears the static, so the next access builds a new one.
 */
using UnityEngine;
using Threading = System.Threading;
using UnityEngine.UI;

namespace PelteVio.DrawBlue
{
	public class MiaoDrawToolMeasurement : MonoBehaviour
	{
		public RectTransform m_pRectTransform;
		[SerializeField]
		private Text	m_pTextLen;
		private Vector2		m_vFrom;
		private Vector2		m_vTo;
		private static MiaoDrawToolMeasurement	s_instance;
		
		public static MiaoDrawToolMeasurement instance{
			get{
				if (!s_instance){
					s_instance = Create();
				}
				return s_instance;
			}
		}
		
		static MiaoDrawToolMeasurement Create() {
			GameObject tParent = Resources.Load("Prefabs/Tool/MeasurementLine_2D", typeof(GameObject)) as GameObject;
			GameObject tGo = GameObject.Instantiate(tParent);
			tGo.name = "Measurement";
			tGo.transform.SetParent(MiaoDrawToolPlane_Measurement.instance.transform);
			tGo.transform.localScale = Vector3.one;
			MiaoDrawToolMeasurement curScript = tGo.GetComponent<MiaoDrawToolMeasurement>();
			
			// A prefab without this component logs an error and returns null, so the instance
			// getter builds again on its next call.
			if(!curScript){
				Debug.LogError("error: no find script");
			}
			return curScript;
		}

		public void DrawLine(Vector2 p1, Vector2 p2)
		{
			m_vFrom = p1;
			m_vTo = p2;

			RectTransform rt = GetComponent<RectTransform>();
			if (!rt)
			{
				Debuger.LogError("error: no find rectTransfrom");
				return;
			}

			// The rect sits at the midpoint and its width equals the segment length: from (0,0) to
			// (10,10) it is centered at (5,5), about 14.14 wide and 0.01 high.
			Vector3 v = (p1 + p2) * 0.5f;
			rt.anchoredPosition3D = v;
			rt.sizeDelta = new Vector2((p2 - p1).magnitude, 0.01f);


			v = p2 - p1;
			// Atan gives only -90 to 90 degrees, which is enough because a line looks the same
			// turned 180 degrees. A vertical segment gives y/x of plus or minus infinity and so 90
			// or -90 degrees, and the (10,10) example turns 45 degrees.
			if (v.y == 0) {
				this.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
			} else {
				this.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, Mathf.Atan(v.y / v.x) /3.1415927f * 180.0f );
			}

			// A length of 2.5 prints as 2500mm; F0 rounds to whole millimetres.
			m_pTextLen.text = ((m_vTo - m_vFrom).magnitude * 1000).ToString("F0")+"mm";
		}

		public float GetLen(){
			return (m_vTo - m_vFrom).magnitude;
		}
		
		public void Show(){
			this.gameObject.SetActive(true);
		}

		public void Hide(){
			this.gameObject.SetActive(false);
		}

		public void Delete(){
			Destroy (this.gameObject);
			s_instance = null;
		}
		
	}
}
