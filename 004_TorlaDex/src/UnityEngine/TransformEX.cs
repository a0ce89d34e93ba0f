using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Order of a walk below an object: each child's whole subtree before the next child, or level by level.
	/// </summary>
	public enum SearchStrategy
	{
		DepthFirst,
		BreadthFirst
	}

	/// <summary>
	/// Hierarchy walks over Transforms. Each object's children are listed before the action runs on them, so an
	/// action may reparent or destroy children; a child destroyed at once is skipped.
	/// </summary>
	public static class TransformEX
	{
		static Transform[] Children(Transform t)
		{
			var list = new Transform[t.childCount];
			for (int i = 0; i < list.Length; i++) list[i] = t.GetChild(i);
			return list;
		}

		static Transform[] Brothers(Transform me)
		{
			if (me.parent != null) return Children(me.parent);
			var roots = new List<Transform>();
			foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects()) roots.Add(go.transform);
			return roots.ToArray();
		}

		/// <summary>The object itself, then everything below it.</summary>
		public static void ForEach(this Transform me, Action<Transform> action, SearchStrategy searchStrategy = default(SearchStrategy))
		{
			action(me);
			me.ForEachOnlyChildren(action, searchStrategy);
		}

		/// <summary>Everything below the object, not the object itself.</summary>
		public static void ForEachOnlyChildren(this Transform me, Action<Transform> action, SearchStrategy searchStrategy = default(SearchStrategy))
		{
			if (searchStrategy == SearchStrategy.BreadthFirst)
			{
				var queue = new Queue<Transform>(Children(me));
				while (queue.Count > 0)
				{
					Transform child = queue.Dequeue();
					if (!child) continue;
					action(child);
					if (child) foreach (Transform c in Children(child)) queue.Enqueue(c);
				}
				return;
			}
			foreach (Transform child in Children(me))
			{
				if (!child) continue;
				action(child);
				if (child) child.ForEachOnlyChildren(action, searchStrategy);
			}
		}

		/// <summary>The direct children only.</summary>
		public static void ForEachOnlyRootChildren(this Transform me, Action<Transform> action)
		{
			foreach (Transform child in Children(me))
				if (child) action(child);
		}

		/// <summary>Every child of the object's parent (the scene's roots for a root), the object included.</summary>
		public static void ForEachBrother(this Transform me, Action<Transform> action)
		{
			foreach (Transform brother in Brothers(me))
				if (brother) action(brother);
		}

		/// <summary>As ForEachBrother, without the object itself.</summary>
		public static void ForEachOnlyOtherBrother(this Transform me, Action<Transform> action)
		{
			foreach (Transform brother in Brothers(me))
				if (brother && brother != me) action(brother);
		}

		/// <summary>The parent, its parent and so on up to the root.</summary>
		public static void ForEachParent(this Transform me, Action<Transform> action)
		{
			var parents = new List<Transform>();
			for (Transform p = me.parent; p != null; p = p.parent) parents.Add(p);
			foreach (Transform p in parents) action(p);
		}
	}

	public static class RectTransformEX
	{
		/// <summary>
		/// The rect's pivot in world space; under a screen-space overlay canvas that is its screen position.
		/// </summary>
		public static Vector2 GetGlobalPosition(this RectTransform rectTransform)
		{
			return rectTransform.position;
		}
	}
}
