/*
 * Left sidebar that switches between the mall panel and the yangbanjian panel, and slides in and
 * out horizontally. InitUI stores this view in the static instantiate field and hooks the
 * detector's pointer-enter so that it slides the bar in while it is not fixed. OnPointerExit
 * slides the bar back out to minus its width, unless a fresh raycast shows the pointer is still
 * over the sidebar. Setting FixedPosition moves the bar at once: true docks it at x 0 and false
 * hides it.
 */
using System.Collections.Generic;
using PelteVio.UI;
using TorlaDex;
using TorlaDex.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TorsaNor.UI.sidebar;

namespace TorsaNor.UI.sidebar
{
	public class mui_leftsidebar : GalbevelUIView
	{
		public GalbevelUIButton galbevel_mallButton;
		public GalbevelUIButton galbevel_yangbanjian_Button;
		public mui_sidebar_left_mall galbevel_mallPanel;
		public GalbevelUIPanel galbevel_yangbanjianPanel;
		public GalbevelUIPanel detector;

		/// <summary>
		/// InitUI sets this to the most recently initialised sidebar; it is null until then.
		/// </summary>
		public static mui_leftsidebar instantiate = null;

		/// <summary>
		/// Starts true, but the field initializer runs no slide, because only the setter animates.
		/// </summary>
		private bool fixedPosition = true;
		public bool FixedPosition 
		{
			get { 
				return fixedPosition;
			}
			set {
				fixedPosition = value;
				// ���Ϊ�棬�˵����Զ����أ����Ϊfalse���˵�����۷�
				Debug.Log (" @@@@@@@@@@@@@@@@ FixedPosition Set=" + value);
				// Docking is a 0.05 s slide to x 0. Undocking is a 0.15 s slide to minus the bar's
				// own width, so a 300-wide bar ends at x -300.
				if (value)
				{
					Animate_SlideTo (0, LocalPosition.y, 0.05f);
				}
				else
				{
					Animate_SlideTo (-LocalRect.width, LocalPosition.y, 0.15f);
				}
			}
		}

		public override void InitUI ()
		{
			base.InitUI ();

			instantiate = this;

			if (detector != null)
			{
				// ��ʾ�˵�
				detector.OnPointerEnterEvent += (object sender, GalbevelUIEventArgs<PointerEventData> e) => {
					// Cancels every coroutine on this component before deciding whether to slide.
					StopAllCoroutines();
					// ֻ���˵�����ʱ����Ч����������������ʾ�˵���
					if(!FixedPosition)
					{
						Animate_SlideTo(0, LocalPosition.y, 0.15f);
					}
				};
			}
		}

		public void Show_galbevel_mall()
		{
			// ������״̬
			Color c1;
			// Highlights the mall button and gives the other button a white background with gray
			// text. It then shows the mall panel and vanishes the other one, skipping any panel
			// that is not assigned.
			bool s01 = ColorUtility.TryParseHtmlString ("#75b10c", out c1);
			galbevel_mallButton.imageView.color = c1;
			galbevel_mallButton.textView.color = Color.white;

			Color c2;
			bool s12 = ColorUtility.TryParseHtmlString ("#666666", out c2);
			galbevel_yangbanjian_Button.textView.color = c2;

			Color c3;
			bool s23 = ColorUtility.TryParseHtmlString ("#ffffff", out c3);
			galbevel_yangbanjian_Button.imageView.color = c3;

			if (galbevel_mallPanel != null)
			{
				galbevel_mallPanel.Show ();
			}
			if (galbevel_yangbanjianPanel != null)
			{
				galbevel_yangbanjianPanel.Vanish ();
			}
		}

		/// <summary>
		/// Same as Show_galbevel_mall with the two buttons and the two panels swapped.
		/// </summary>
		public void Show_galbevel_yangbanjian()
		{
			// ������״̬
			Color c1;
			bool s01 = ColorUtility.TryParseHtmlString ("#75b10c", out c1);
			galbevel_yangbanjian_Button.imageView.color = c1;
			galbevel_yangbanjian_Button.textView.color = Color.white;

			Color c2;
			bool s12 = ColorUtility.TryParseHtmlString ("#666666", out c2);
			galbevel_mallButton.textView.color = c2;

			Color c3;
			bool s23 = ColorUtility.TryParseHtmlString ("#ffffff", out c3);
			galbevel_mallButton.imageView.color = c3;

			if (galbevel_mallPanel != null)
			{
				galbevel_mallPanel.Vanish ();
			}
			if (galbevel_yangbanjianPanel != null)
			{
				galbevel_yangbanjianPanel.Show ();
			}
		}

		public override void OnPointerExit (PointerEventData eventData)
		{
			// Runs a new raycast at Input.mousePosition to check what is under the pointer now,
			// rather than relying on eventData.
			List<RaycastResult> resultList = new List<RaycastResult>();
			//射线碰撞检测  检测鼠标此时指向游戏物体
		//RaycastResult结构体，我们用它来检测射线碰撞的物体信息对象。
			PointerEventData eventdata = new PointerEventData(EventSystem.current);
			/*TorlaDex.GalbevelUIEventManager 中拦截了鼠标的抬起事件，不让对UI的事件方法有效！！！
			 * 所以这里直接使用Unity自带的事件数据结构中的数据
			*/
			eventdata.position = Input.mousePosition;
			EventSystem.current.RaycastAll(eventdata, resultList);

			foreach (var result in resultList)
			{
				// If any hit belongs to this sidebar or to one of its descendants, the exit is
				// ignored and nothing moves.
				var gobj = result.gameObject.GetComponentInParent<mui_leftsidebar>();
				if(gobj != null)
				{
					if(gobj == this)
						return;
				}
			}

			// Only a real exit reaches this point. The bar slides out only when it is not fixed.
			StopAllCoroutines();

			// ֻ���˵�����ʱ����Ч����������������ʾ�˵���
			if (!FixedPosition)
			{
				Animate_SlideTo(-LocalRect.width, LocalPosition.y, 0.15f);
			}
		}
	}
}
