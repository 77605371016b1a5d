// Stand-in for what the Unity player does as host (not Unity's code): it holds the scene, runs frames,
// delivers taps, sets the device and the network, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1 / 30f;
		public const float ScreenHalfSize = 50;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading, buildingPrefab;

		public static string PrefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Sounds = new List<string>();

		static Host()
		{
			SetDevice(RuntimePlatform.WindowsPlayer, 4, 8192);
			SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		}

		public static void SetDevice(RuntimePlatform platform, int cores, int memoryMB)
		{
			Application.platform = platform;
			SystemInfo.processorCount = cores;
			SystemInfo.systemMemorySize = memoryMB;
		}

		public static void SetReachability(NetworkReachability reachability)
		{
			Application.internetReachability = reachability;
		}

		/// <summary>Quits the running game (saving PlayerPrefs, as Unity does) and starts afresh on the
		/// given PlayerPrefs file.</summary>
		public static void Restart(string prefsPath)
		{
			scene.Where(go => go.transform.parent == null).ToList().ForEach(Object.Destroy);
			DestroyQueued();
			PlayerPrefs.Unload();
			PrefsPath = prefsPath;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Log.Clear();
			Sounds.Clear();
		}

		/// <summary>Builds a scene: the objects made in build wake only once all of them are made and
		/// their references set, as when Unity loads a scene file.</summary>
		public static void LoadScene(Action build)
		{
			int first = scene.Count;
			loading = true;
			build();
			loading = false;
			scene.Skip(first).Where(go => go.transform.parent == null).ToList().ForEach(Wake);
		}

		/// <summary>Makes a prefab: an object outside the scene that Instantiate copies.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			buildingPrefab = true;
			try { return build(); }
			finally { buildingPrefab = false; }
		}

		public static void Run(float seconds)
		{
			for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end - 0.0001f;) Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += FrameTime;
			// Every frame advances by the fixed FrameTime whatever Application.targetFrameRate
			// holds, unlike a Unity player, whose frame times vary.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// What a Start enables starts in the same frame.
			for (List<MonoBehaviour> starting; (starting = Live().Where(mb => !mb.started && mb.enabled).ToList()).Count > 0;)
			{
				foreach (MonoBehaviour mb in starting)
				{
					mb.started = true;
					if (mb.gameObject.activeInHierarchy) mb.Call("Start");
				}
			}
			// A frame here runs only Start, Update and coroutines. LateUpdate and FixedUpdate,
			// which a Unity player also sends, are never called.
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("Update");
			}
			foreach (MonoBehaviour mb in Behaviours(scene.Where(go => go.activeInHierarchy).ToList()))
			{
				foreach (Coroutine c in mb.coroutines.ToList().Where(c => c.Ready)) c.Advance();
				mb.coroutines.RemoveAll(c => c.done);
			}
			DestroyQueued();
		}

		/// <summary>A touch on the named object: it reaches the object unless a collider lies in front of it.</summary>
		public static bool Tap(string name)
		{
			GameObject target = scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy && OnScreen(go));
			if (target == null) return false;
			Vector3 point = target.transform.position;
			bool blocked = scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>())
				.Any(c => c.transform.position.z + c.center.z < point.z && c.Contains(point));
			if (blocked) return false;
			// Only OnMouseUpAsButton is sent, and the tapped object needs no collider of its own.
			// Unity also sends OnMouseDown and OnMouseUp and reaches only objects that have
			// colliders.
			foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList()) mb.Call("OnMouseUpAsButton");
			return true;
		}

		public static string ScreenText()
		{
			List<string> lines = new List<string>();
			foreach (GameObject root in scene.Where(go => go.transform.parent == null).ToList()) AddScreenLines(root, 0, lines);
			return string.Join("\n", lines);
		}

		static void AddScreenLines(GameObject go, int depth, List<string> lines)
		{
			if (!go.activeInHierarchy || !OnScreen(go)) return;
			string text = string.Join(" ", go.components.Where(c => !(c is Behaviour b) || b.enabled).Select(c => c.ScreenText).Where(t => !string.IsNullOrEmpty(t)));
			if (text.Length > 0) lines.Add(new string(' ', depth * 2) + text.Replace("\n", " / "));
			foreach (Transform child in go.transform) AddScreenLines(child.gameObject, depth + 1, lines);
		}

		static bool OnScreen(GameObject go)
		{
			Vector3 p = go.transform.position;
			return Math.Abs(p.x) <= ScreenHalfSize && Math.Abs(p.y) <= ScreenHalfSize;
		}

		static List<MonoBehaviour> Live()
		{
			return Behaviours(scene.Where(go => go.activeInHierarchy).ToList()).Where(mb => mb.awoken).ToList();
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform) all.AddRange(Subtree(child.gameObject));
			return all;
		}

		internal static void Wake(GameObject root)
		{
			foreach (GameObject go in Subtree(root).Where(go => !go.inScene))
			{
				go.inScene = true;
				scene.Add(go);
			}
			foreach (MonoBehaviour mb in Behaviours(Subtree(root).Where(go => go.activeInHierarchy))) Wake(mb);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				mb.Call("Awake");
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("OnEnable");
		}

		/// <summary>Runs change, then sends OnEnable or OnDisable to what it activated or deactivated.</summary>
		internal static void Transition(GameObject root, Action change)
		{
			if (!root.inScene || loading)
			{
				change();
				return;
			}
			List<GameObject> objects = Subtree(root);
			List<bool> before = objects.Select(go => go.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < objects.Count; i++)
			{
				bool after = objects[i].activeInHierarchy;
				if (after == before[i]) continue;
				foreach (MonoBehaviour mb in Behaviours(new[] { objects[i] }))
				{
					if (after) Wake(mb);
					else if (mb.awoken)
					{
						if (mb.enabled) mb.Call("OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				GameObject go = o as GameObject;
				if (go != null)
				{
					go.SetActive(false);
					foreach (GameObject g in Subtree(go))
					{
						Behaviours(new[] { g }).Where(mb => mb.awoken).ToList().ForEach(mb => mb.Call("OnDestroy"));
						g.components.ForEach(c => c.destroyed = true);
						g.destroyed = true;
						scene.Remove(g);
					}
					go.transform.SetParentQuiet(null);
				}
				else if (o is Component c)
				{
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("OnDisable");
					if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}
	}
}
