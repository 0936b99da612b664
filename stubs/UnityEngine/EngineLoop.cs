// Stand-in for Unity's player loop: runs frames (Start, Update, coroutines, LateUpdate, end of frame, destroys) and queued plug-in answers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private static List<GameObject> s_objects = new List<GameObject>();
		private static List<Behaviour> s_behaviours = new List<Behaviour>();
		private static List<Action> s_posted = new List<Action>();
		private static List<Object> s_destroyQueue = new List<Object>();
		private static List<Coroutine> s_coroutines = new List<Coroutine>();

		public static int frameCount { get; private set; }

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			s_objects.Remove(go);
		}

		internal static void RegisterBehaviour(Behaviour b)
		{
			s_behaviours.Add(b);
		}

		internal static void QueueDestroy(Object o)
		{
			if (!s_destroyQueue.Contains(o))
				s_destroyQueue.Add(o);
		}

		internal static void AddCoroutine(Coroutine c)
		{
			if (!s_coroutines.Contains(c))
				s_coroutines.Add(c);
		}

		internal static void RemoveCoroutine(Coroutine c)
		{
			s_coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			s_coroutines.RemoveAll(c => ReferenceEquals(c.m_owner, owner));
		}

		public static void Post(Action callback)
		{
			lock (s_posted)
				s_posted.Add(callback);
		}

		public static List<GameObject> AllObjects()
		{
			return new List<GameObject>(s_objects);
		}

		public static void RunFrame(float seconds)
		{
			frameCount++;
			Time.BeginFrame(seconds);
			Input.BeginFrame();
			Action[] posted;
			lock (s_posted)
			{
				posted = s_posted.ToArray();
				s_posted.Clear();
			}
			foreach (Action a in posted)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
				}
			}
			// Only Start, Update, LateUpdate and coroutines are driven; Unity's loop also sends
			// FixedUpdate, OnGUI and other physics and rendering messages.
			RunStarts();
			RunMessage("Update");
			RunCoroutines(false);
			RunMessage("LateUpdate");
			RunCoroutines(true);
			Object[] doomed = s_destroyQueue.ToArray();
			s_destroyQueue.Clear();
			foreach (Object o in doomed)
				Object.DestroyImmediate(o);
			s_behaviours.RemoveAll(b => b.m_bDestroyed);
		}

		private static bool IsLive(Behaviour b)
		{
			return !b.m_bDestroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static void RunStarts()
		{
			bool bStarted = true;
			while (bStarted)
			{
				bStarted = false;
				foreach (Behaviour b in s_behaviours.ToArray())
				{
					if (!b.m_bStarted && IsLive(b))
					{
						b.m_bStarted = true;
						bStarted = true;
						Messages.Call(b, "Start");
					}
				}
			}
		}

		private static void RunMessage(string message)
		{
			foreach (Behaviour b in s_behaviours.ToArray())
			{
				if (b.m_bStarted && IsLive(b))
					Messages.Call(b, message);
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_bDone)
					continue;
				if (c.m_owner.m_bDestroyed || !c.m_owner.gameObject.activeInHierarchy)
					s_coroutines.Remove(c);
				else if (c.Ready(endOfFrame))
					c.Step();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.transform.parent == null)
					Object.DestroyImmediate(go);
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_destroyQueue.Clear();
			s_coroutines.Clear();
			lock (s_posted)
				s_posted.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			WWW.Reset();
			PreviewLabs.PlayerPrefs.Reset();
			UICamera.Reset();
			EtceteraAndroid.Reset();
			TwitterAndroid.Reset();
			FacebookAndroid.Reset();
			GoogleIAB.Reset();
			AmazonIAP.Reset();
			ChartBoostAndroid.Reset();
		}
	}
}
