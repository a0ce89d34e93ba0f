/*
 * Extension methods for GameObject: hierarchy walks that forward to Transform extensions of the
 * same name, handing each visited transform's gameObject to the callback; collider building and
 * clearing; bounds and pivot helpers; and component create, fetch and destroy helpers. The
 * bounds-based methods share one sequence: save the world pose, move the object to the origin with
 * no rotation and unit local scale, gather every Renderer that ForEach visits, merge their bounds,
 * then restore the pose. Bounds measured that way are relative to the pivot and the object's own
 * axes, so they don't depend on where the object stands or how it is turned.
 */
using NorreVia;
using System.Collections.Generic;
using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace UnityEngine
{
	public static class GameObjectEX
	{
		public static void ForEachBrother(this GameObject me, System.Action<GameObject> action)
		{
			me.transform.ForEachBrother(tf => action(tf.gameObject));
		}

		public static void ForEachOnlyOtherBrother(this GameObject me, System.Action<GameObject> action)
		{
			me.transform.ForEachOnlyOtherBrother(tf => action(tf.gameObject));
		}

		public static void ForEachParent(this GameObject me, System.Action<GameObject> action)
		{
			me.transform.ForEachParent(tf => action(tf.gameObject));
		}

		/// <summary>
		/// 遍历 只是当前节点下的根节点
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="action"></param>
		public static void ForEachOnlyRootChildren(this GameObject parent, System.Action<GameObject> action)
		{
			parent.transform.ForEachOnlyRootChildren((it) => { action(it.gameObject); });
		}

		public static void ForEachOnlyChildren(this GameObject parent, System.Action<GameObject> action, SearchStrategy searchStrategy = default(SearchStrategy))
		{
			parent.transform.ForEachOnlyChildren((it) => { action(it.gameObject); }, searchStrategy);
		}

		public static void ForEach(this GameObject parent, System.Action<GameObject> action, SearchStrategy searchStrategy = default(SearchStrategy))
		{
			parent.transform.ForEach((it) => { action(it.gameObject); }, searchStrategy);
		}

		/// <summary>
		/// 为游戏物体创建一个大的包裹bounds的碰撞器
		/// </summary>
		/// <param name="go"></param>
		public static void CreateBoxCollider_OneBig(this GameObject obj)
		{
			// Neutral pose so the world-aligned renderer bounds line up with the object's own
			// axes; both exits below restore the saved pose.
			var go = obj.transform;
			Vector3 position = go.position;
			Quaternion rotation = go.rotation;
			Vector3 scale = go.localScale;
			go.position = Vector3.zero;
			go.rotation = Quaternion.Euler(Vector3.zero);
			go.localScale = Vector3.one;
			// Existing colliders in the hierarchy go first; DestroyImmediate removes them now
			// rather than at frame end.
			go.ForEach(item =>
			{
				Collider c = item.GetComponent<Collider>();
				if (c)
					Object.DestroyImmediate(c);
			});
			Vector3 center = Vector3.zero;
			// 获取物体中心点
			List<Renderer> list = new List<Renderer>();
			go.ForEach(item =>
			{
				Renderer ren = item.GetComponent<Renderer>();
				if (ren)
					list.Add(ren);
			});
			Renderer[] rens = list.ToArray();
			int i = 0;
			foreach (var ren in rens)
			{
				i++;
				center += ren.bounds.center;
			}
			// No renderers: the pose is restored and no collider is added, but the colliders
			// removed above stay removed.
			if (rens.Length == 0)
			{
				go.position = position;
				go.rotation = rotation;
				go.localScale = scale;
				return;
			}
			center /= rens.Length;
			// 获取总体包裹碰撞盒bounds
			Bounds bounds = new Bounds(center, Vector3.zero);
			foreach (var ren in rens)
			{
				bounds.Encapsulate(ren.bounds);
			}
			// 添加碰撞器
			BoxCollider bc = go.gameObject.AddComponent<BoxCollider>();
			// The root sits at the origin here, so this is the local offset. Example: renderers
			// spanning x 1 to 3 give center 2 and size 2; once the scale is restored to 2 the box
			// spans 4 world units.
			bc.center = bounds.center - go.position;
			bc.size = bounds.size;
			go.position = position;
			go.rotation = rotation;
			go.localScale = scale;
		}

		/// <summary>
		/// 给游戏物体上的所有Mesh/Sker* 创建碰撞盒
		/// 注意重叠
		/// </summary>
		/// <param name="go"></param>
		public static void CreatAllBoxColliders(this GameObject obj)
		{
			//碰撞盒不用缩放到位置 它会自动偏移
			var go = obj.transform;
			// Every object in the hierarchy that has a mesh gets one more BoxCollider per call.
			if (go.GetComponent<MeshFilter>() || go.GetComponent<SkinnedMeshRenderer>())
			{
				var bc = go.gameObject.AddComponent<BoxCollider>();
			}
			// Recurses depth first into every child, to any depth.
			for (int i = 0; i < go.childCount; i++)
			{
				CreatAllBoxColliders(go.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// 清除所有碰撞器
		/// </summary>
		/// <param name="go"></param>
		public static void ClearAllColliders(this GameObject obj)
		{
			var go = obj.transform;
			// The true flag lets DestroyImmediate remove colliders even when obj is a prefab
			// asset, which changes the asset itself.
			var colliders = go.gameObject.GetComponents<Collider>();
			foreach (var collider in colliders)
			{
				Object.DestroyImmediate(collider, true);
			}
			for (int i = 0; i < go.childCount; i++)
			{
				ClearAllColliders(go.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// 是否标准模型
		/// </summary>
		/// <param name="element"></param>
		/// <param name="precise">精度</param>
		/// <returns></returns>
		public static bool IsCenterOfGravity(this GameObject obj, float precise = 1f)
		{
			// Bounds are taken in the neutral pose as in CreateBoxCollider_OneBig; the test is
			// whether the lowest point lies within precise of the pivot's height.
			var element = obj.transform;
			Vector3 position = element.position;
			Quaternion rotation = element.rotation;
			Vector3 scale = element.localScale;
			element.position = Vector3.zero;
			element.rotation = Quaternion.Euler(Vector3.zero);
			element.localScale = Vector3.one;
			Vector3 center = Vector3.zero;
			// 获取物体中心点
			List<Renderer> list = new List<Renderer>();
			element.ForEach(item =>
			{
				Renderer ren = item.GetComponent<Renderer>();
				if (ren)
					list.Add(ren);
			});
			Renderer[] rens = list.ToArray();
			int i = 0;
			foreach (var ren in rens)
			{
				i++;
				center += ren.bounds.center;
			}
			if (rens.Length == 0)
			{
				element.position = position;
				element.rotation = rotation;
				element.localScale = scale;
				// A hierarchy with no renderers counts as aligned.
				return true;
			}
			center /= rens.Length;
			// 获取总体包裹碰撞盒bounds
			Bounds bounds = new Bounds(center, Vector3.zero);
			foreach (var ren in rens)
			{
				bounds.Encapsulate(ren.bounds);
			}
			element.position = position;
			element.rotation = rotation;
			element.localScale = scale;
			// 判断物体轴心点y的同时是否在模型包围盒的min.y
			float y = bounds.min.y;
			// Example: min.y -0.3 with precise 1 passes; min.y -2 fails, as does 1.5.
			if (Mathf.Abs(y) < precise)//可以当成吻合包围盒
				return true;
			return false;
		}

		/// <summary>
		/// 修正物体轴心点位置至模型包围盒最低点
		/// </summary>
		/// <param name="element"></param>
		public static void SetCenterOfGravity(this GameObject obj)
		{
			// Finds the lowest point in the neutral pose and lifts the children so that point
			// meets the pivot; the root itself keeps its position.
			var element = obj.transform;
			Vector3 position = element.position;
			Quaternion rotation = element.rotation;
			Vector3 scale = element.localScale;
			element.position = Vector3.zero;
			element.rotation = Quaternion.Euler(Vector3.zero);
			element.localScale = Vector3.one;
			Vector3 center = Vector3.zero;
			// 获取物体中心点
			List<Renderer> list = new List<Renderer>();
			element.ForEach(item =>
			{
				Renderer ren = item.GetComponent<Renderer>();
				if (ren)
					list.Add(ren);
			});
			Renderer[] rens = list.ToArray();
			int i = 0;
			foreach (var ren in rens)
			{
				i++;
				center += ren.bounds.center;
			}
			if (rens.Length == 0)
			{
				element.position = position;
				element.rotation = rotation;
				element.localScale = scale;
				return;
			}
			center /= rens.Length;
			// 获取总体包裹碰撞盒bounds
			Bounds bounds = new Bounds(center, Vector3.zero);
			foreach (var ren in rens)
			{
				bounds.Encapsulate(ren.bounds);
			}
			// 处理轴心点target = z有误差的子物体Transform 偏移轴心点 实际上是偏移物体位置差额自动补差元素偏移为轴心点
			float y = bounds.min.y;
			// 判断物体下一级的的时候

			element.ForEachOnlyRootChildren(child =>
			{
				// Translate in Space.World, so the shift follows the world up axis; min.y -2 moves
				// each child 2 up.
				child.Translate(0f, -y, 0f, Space.World);
			});
			// Restoring after the shift means it was made while the root was unrotated, so it runs
			// along the root's own up axis once the pose is back.
			element.position = position;
			element.rotation = rotation;
			element.localScale = scale;
		}

		/// <summary>
		/// 获取包括子物体的bounds
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static Bounds GetBoundsIncludeChildren(this GameObject obj)
		{
			// Returns pivot-relative bounds in the object's own axes at unit local scale, not
			// world bounds; no renderers gives a zero-size box at the origin.
			Vector3 position = obj.transform.position;
			Quaternion rotation = obj.transform.rotation;
			Vector3 scale = obj.transform.localScale;
			var element = obj.transform;
			Vector3 pos = element.position;
			Quaternion rot = element.rotation;
			Vector3 localScale = element.localScale;
			element.position = Vector3.zero;
			element.rotation = Quaternion.Euler(Vector3.zero);
			element.localScale = Vector3.one;
			Vector3 center = Vector3.zero;
			// 获取物体中心点
			List<Renderer> list = new List<Renderer>();
			element.ForEach(item =>
			{
				Renderer ren = item.GetComponent<Renderer>();
				if (ren)
					list.Add(ren);
			});
			Renderer[] rens = list.ToArray();
			int i = 0;
			foreach (var ren in rens)
			{
				i++;
				center += ren.bounds.center;
			}
			if (rens.Length == 0)
			{
				obj.transform.position = position;
				obj.transform.rotation = rotation;
				obj.transform.localScale = scale;
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			center /= rens.Length;
			// 获取总体包裹碰撞盒bounds
			Bounds bounds = new Bounds(center, Vector3.zero);
			foreach (var ren in rens)
			{
				bounds.Encapsulate(ren.bounds);
			}
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.transform.localScale = scale;
			return bounds;
		}

		#region PoolMethod_Pool_池思想 创建的时候直接为单例

		/// <summary>
		/// 创建一个该游戏物体的新物体 针对Monobehaviour Layout
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <param name="parent">父物体的RectTransform</param>
		/// <returns></returns>
		public static T CreateNew<T>(this MonoBehaviour obj, Transform parent) where T : MonoBehaviour
		{
			// Instantiate copies obj's whole GameObject and returns the copy's matching component;
			// the cast throws if obj is not a T.
			T newT = (T)Object.Instantiate(obj);
			if (parent != null)
				newT.transform.SetParent(parent);
			// Local pose is reset after parenting; with a null parent the copy is a root object,
			// so these are world values.
			newT.transform.localPosition = Vector3.zero;
			newT.transform.localRotation = Quaternion.identity;
			newT.transform.localScale = Vector3.one;
			return newT;
		}

		/// <summary>
		/// Add the component to the game object: obj if not exist.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="t"></param>
		public static T GetOrAddComponent<T>(this GameObject obj) where T : Component
		{
			T t = obj.GetComponent<T>();
			// T is constrained to Component, so this uses Unity's null check, which also counts a
			// destroyed component as missing.
			if (t == null)
			{
				t = obj.AddComponent<T>();
			}
			return t;
		}

		/// <summary>
		/// 物体不会被删除
		/// </summary>
		/// <param name="obj"></param>
		public static void DontDistroyOnLoad(this GameObject obj)
		{
			// DontDestroyOnLoad works only in play mode, so edit-mode calls do nothing instead of
			// failing.
			if (Application.isPlaying)
			{
				Object.DontDestroyOnLoad(obj); //不会被删除
			}
		}

		#endregion PoolMethod_Pool_池思想 创建的时候直接为单例

		#region Destory

		/// <summary>
		/// Destroys the component: obj now..
		/// </summary>
		/// <param name="obj"></param>
		public static void Delete(this MonoBehaviour obj)
		{
			// Destroy removes only the component, and only after the current Update loop, not
			// immediately.
			Object.Destroy(obj); //comp
		}

		/// <summary>
		/// Destroys the game object attached to the component: obj now.
		/// </summary>
		/// <param name="obj"></param>
		public static void DeleteGameObject(this MonoBehaviour obj)
		{
			// Removes the whole GameObject with all its children, also deferred until after the
			// current Update loop.
			Object.Destroy(obj.gameObject);
		}

		#endregion Destory
	}
}
