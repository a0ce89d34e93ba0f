using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorreVia
{
	/// <summary>
	/// The main thread's frame hook. OnUpdateEvent is raised once a frame; Invok queues an action, from any
	/// thread, that runs on the main thread at the next update; StartCoroutineTask starts a coroutine there the same
	/// way. A hidden runner object that survives scene loads
	/// does the ticking; it is made at start-up, or on first use.
	/// </summary>
	public static class MainThread
	{
		static readonly Queue<Action> queue = new Queue<Action>();
		static EventHandler onUpdate;
		static Runner runner;

		public static event EventHandler OnUpdateEvent
		{
			add { Ensure(); onUpdate += value; }
			remove { onUpdate -= value; }
		}

		public static void Invok(Action action)
		{
			lock (queue) queue.Enqueue(action);
			Ensure();
		}

		public static void StartCoroutineTask(System.Collections.IEnumerator routine)
		{
			Invok(() => runner.StartCoroutine(routine));
		}

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		static void Ensure()
		{
			if (runner != null) return;
			var go = new GameObject("NorreVia.MainThread") { hideFlags = HideFlags.HideAndDontSave };
			runner = go.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}

		static void Tick()
		{
			onUpdate?.Invoke(null, EventArgs.Empty);
			Action[] actions;
			lock (queue) { actions = queue.ToArray(); queue.Clear(); }
			foreach (Action action in actions)
			{
				try { action(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		sealed class Runner : MonoBehaviour
		{
			void Update() { Tick(); }
		}
	}
}
