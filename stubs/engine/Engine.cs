// Stand-in of the engine's player loop (UnityEngine): scene loading through builders that the host
// registers, Awake/OnEnable/Start/Update/OnGUI, Invoke timers, coroutines, tweens and deferred destroys,
// on a simulated clock of fixed 1/30 s frames. Instantiate clones a whole hierarchy as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal bool dead;
		internal object waitFor;
		internal float resumeAt;
		internal int lastStepFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always reports done here; in Unity isDone stays false until the operation finishes.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public static class Engine
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Tween> tweens = new List<Tween>();
		static bool building;
		static string pendingLevel;

		public static readonly List<Exception> Errors = new List<Exception>();
		static int frameCount;

		// Forgets every object, coroutine and scene state, for a fresh start of the program.
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject g in all.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
			all.Clear(); pendingAwake.Clear(); pendingStart.Clear(); coroutines.Clear();
			pendingDestroy.Clear(); invokes.Clear(); tweens.Clear(); Errors.Clear();
			pendingLevel = null; building = false; frameCount = 0;
			Time.time = 0f;
			Application.loadedLevelName = string.Empty;
			Application.quitRequested = false;
			Screen.width = 480;
			Screen.height = 854;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reload();
			Input.Reset();
			GUI.Reset();
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		// Marks a builder-made object as a prefab: a template outside the scene, never awoken or found.
		public static GameObject Prefab(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
			{
				g.isPrefab = true;
				all.Remove(g);
				pendingAwake.RemoveAll(mb => mb.gameObject == g);
			}
			return root;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(g);
			Application.loadedLevelName = name;
			Action builder;
			// When the name is unknown, the old scene is already destroyed and loadedLevelName
			// already changed here, unlike Unity, which logs an error and keeps the current scene.
			if (!scenes.TryGetValue(name, out builder)) { Debug.Log("Level '" + name + "' couldn't be loaded"); return; }
			building = true;
			try { builder(); }
			finally { building = false; }
			foreach (MonoBehaviour mb in pendingAwake.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy && !mb.awoken) Awake(mb);
			pendingAwake.Clear();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / Time.deltaTime - 0.001f);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			RunStarts();
			foreach (var inv in invokes.Where(i => i.at <= Time.time + 0.0001f).ToArray())
			{
				invokes.Remove(inv);
				if (!inv.mb.destroyed) inv.mb.CallByName(inv.method, null, true);
			}
			foreach (MonoBehaviour mb in ActiveBehaviours()) if (mb.started) mb.CallByName("Update", null, true);
			foreach (Coroutine co in coroutines.ToArray()) if (!co.dead && !co.done && co.lastStepFrame < frameCount && Ready(co)) Step(co);
			foreach (Tween tw in tweens.ToArray()) tw.Advance(Time.deltaTime);
			tweens.RemoveAll(t => t.finished);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in ActiveBehaviours()) if (mb.started) mb.CallByName("OnGUI", null, true);
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void RunStarts()
		{
			while (true)
			{
				MonoBehaviour[] ready = pendingStart.Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy).ToArray();
				if (ready.Length == 0) break;
				foreach (MonoBehaviour mb in ready)
				{
					pendingStart.Remove(mb);
					mb.started = true;
					mb.CallByName("Start", null, true);
				}
			}
			pendingStart.RemoveAll(mb => mb.destroyed);
		}

		// Sends OnApplicationPause(paused) to every live behaviour, as when the app goes to background and back.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in ActiveBehaviours()) mb.CallByName("OnApplicationPause", paused, false);
		}

		internal static IEnumerable<GameObject> Live() { return all.Where(g => !g.destroyed).ToArray(); }

		// Host: the objects in the scene that are active, in the order they were made.
		public static GameObject[] ActiveObjects() { return all.Where(g => !g.destroyed && g.activeInHierarchy).ToArray(); }

		static IEnumerable<MonoBehaviour> ActiveBehaviours()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
				.Where(mb => !mb.destroyed && mb.enabled && mb.awoken).ToArray();
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform c in root.transform.children.ToArray())
				foreach (GameObject g in Subtree(c.gameObject)) yield return g;
		}

		internal static void Register(GameObject g) { all.Add(g); }

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			mb.CallByName("Awake", null, true);
			if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) mb.CallByName("OnEnable", null, true);
			pendingStart.Add(mb);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (c.gameObject.isPrefab) { Serialized(mb); return; }
			if (building) { Serialized(mb); pendingAwake.Add(mb); }
			else if (c.gameObject.activeInHierarchy) Awake(mb);
		}

		// As a scene file's loader does: public strings and arrays that were never set are empty, not null.
		static void Serialized(MonoBehaviour mb)
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(mb) != null || f.IsInitOnly) continue;
				if (f.FieldType == typeof(string)) f.SetValue(mb, string.Empty);
				else if (f.FieldType.IsArray) f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}

		internal static void Instantiated(GameObject root)
		{
			foreach (GameObject g in Subtree(root)) Register(g);
			foreach (GameObject g in Subtree(root).ToArray())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && g.activeInHierarchy && !mb.awoken) Awake(mb);
		}

		internal static void ChangeActive(GameObject go, bool value, bool recursive)
		{
			GameObject[] tree = Subtree(go).ToArray();
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			go.activeSelfValue = value;
			if (recursive) foreach (GameObject g in tree) g.activeSelfValue = value;
			if (go.isPrefab) return;
			for (int i = 0; i < tree.Length; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (MonoBehaviour mb in tree[i].components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.destroyed) continue;
					if (now)
					{
						if (!mb.awoken) Awake(mb);
						else if (mb.enabled) mb.CallByName("OnEnable", null, true);
					}
					else
					{
						if (mb.awoken && mb.enabled) mb.CallByName("OnDisable", null, true);
						StopCoroutines(mb, null);
					}
				}
			}
		}

		internal static void DestroyLater(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				GameObject[] tree = Subtree(go).ToArray();
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) DestroyComponent(c);
				foreach (GameObject g in tree) { g.destroyed = true; all.Remove(g); }
				go.transform.SetParentRaw(null);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) mb.CallByName("OnDisable", null, true);
				mb.CallByName("OnDestroy", null, true);
				StopCoroutines(mb, null);
			}
			c.destroyed = true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) { invokes.Add((mb, method, Time.time + time)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine = null)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && (name == null || c.name == name) && (routine == null || c.routine == routine)).ToArray())
			{
				co.dead = true;
				coroutines.Remove(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.dead = true; coroutines.Remove(co); return false; }
			if (co.waitFor is WaitForSeconds) return Time.time + 0.0001f >= co.resumeAt;
			if (co.waitFor is Coroutine child) return child.done;
			return true;
		}

		static void Step(Coroutine co)
		{
			co.lastStepFrame = frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (co.dead) return;
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object w = co.routine.Current;
			if (w is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
			if (w is IEnumerator nested) w = StartCoroutine(co.owner, nested, null);
			co.waitFor = w;
		}

		internal static void AddTween(Tween t) { tweens.Add(t); }
	}

	// Copies a GameObject hierarchy with fresh components, pointing references inside it at the copies.
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject go) return CloneTree(go, position, rotation);
			if (original is Component c)
			{
				GameObject copy = CloneTree(c.gameObject, position, rotation);
				return copy.components[c.gameObject.components.IndexOf(c)];
			}
			Object asset = original.CloneAsset();
			asset.name = original.name + "(Clone)";
			return asset;
		}

		static GameObject CloneTree(GameObject source, Vector3? position, Quaternion? rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			Engine.Instantiated(root);
			return root;
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name, false);
			g.tag = s.tag;
			g.activeSelfValue = s.activeSelfValue;
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			g.transform.SetParentRaw(parent);
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in s.transform.children.ToArray())
				if (!child.destroyed) Copy(child.gameObject, g.transform, map);
			return g;
		}

		// Copies what the engine would serialize: public or engine-held fields; private script state starts fresh.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			bool engineType = type.Assembly == typeof(Cloner).Assembly;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engineLevel = engineType || t.Assembly == typeof(Cloner).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly && !engineLevel) continue;
					// A private script field marked SerializeField is skipped too, so the copy
					// starts with its default, unlike Unity, which copies serialized private
					// fields.
					if (!engineLevel && !f.IsPublic) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !engineLevel) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
			if (v is Array a && !(v is string))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			// Types from the core library, such as List<T>, fall through and are returned as the
			// same object, so a clone shares such a list with its original, unlike Unity, which
			// copies a serialized list.
			if (!type.IsValueType && !(v is Object) && type.IsSerializable && !(v is string) && type.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(type);
				CopyFields(v, copy, type, map);
				return copy;
			}
			return v;
		}
	}
}
