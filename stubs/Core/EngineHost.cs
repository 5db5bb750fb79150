// A stand-in for the engine's player loop, driven by the host program: not the engine.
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

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> assets = new List<Object>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		private static bool loading;
		private static double fixedAcc;
		internal static int frame;
		internal static Action<float> PhysicsStep;

		/// <summary>Every live scene object, active or not, in creation order.</summary>
		internal static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed);

		public static void LoadScene(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray())
						Activate(b);
		}

		/// <summary>Exceptions thrown by scripts since the last Reset (printed, and the frame goes on).</summary>
		public static int Errors;

		public static void Reset()
		{
			foreach (GameObject g in objects.Concat(assets.OfType<GameObject>()))
				MarkDestroyed(g.Tree());
			foreach (Object o in assets) o.destroyed = true;
			objects.Clear(); assets.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear();
			Resources.cache.Clear();
			loading = false;
			fixedAcc = 0; frame = 0; Errors = 0;
			Time.t = 0; Time.deltaTime = 0f; Time.timeScale = 1f;
			Input.Reset();
			Application.dataDir = null;
			PlayerPrefs.Load();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--) Step();
		}

		public static void Step()
		{
			frame++;
			Input.NewFrame();
			// Each frame is exactly 1/60 s of game time times timeScale, whereas Unity's deltaTime
			// follows the measured length of the real frame.
			float dt = 1f / 60f * Time.timeScale;
			Time.deltaTime = dt;
			Time.t += dt;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			float fdt = Time.fixedDeltaTime;
			for (fixedAcc += dt; fixedAcc >= fdt - 1e-6; fixedAcc -= fdt)
			{
				Time.deltaTime = fdt;
				Message("FixedUpdate");
				PhysicsStep?.Invoke(fdt);
			}
			Time.deltaTime = dt;
			Message("Update");
			Resume(false);
			Message("LateUpdate");
			// End-of-frame waits resume straight after LateUpdate because nothing is rendered
			// here; Unity resumes them after the frame has been drawn.
			Resume(true);
			routines.RemoveAll(c => c.done);
			var due = doomed.Where(d => d.at <= Time.t).ToList();
			doomed.RemoveAll(due.Contains);
			foreach (var d in due) Kill(d.obj);
			if (due.Count > 0)
			{
				objects.RemoveAll(g => g.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
			}
		}

		private static bool Live(MonoBehaviour b) => b.m_enabled && !b.destroyed && b.go.activeInHierarchy;

		private static void Message(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, name);
		}

		internal static void Register(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
		}

		/// <summary>Places an asset of the scene's art at a Resources path (missing art: a blank one), for Load and LoadAll.</summary>
		public static void AddResource(string path, Object asset)
		{
			assets.Add(asset);
			Resources.cache[path] = asset;
		}

		internal static void MakeAsset(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			assets.Add(g);
		}

		internal static void JoinAsset(GameObject child)
		{
			foreach (GameObject g in child.Tree())
			{
				g.inScene = false;
				objects.Remove(g);
			}
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b) || !c.go.inScene) return;
			behaviours.Add(b);
			if (!loading && b.go.activeInHierarchy) Activate(b);
		}

		private static void Activate(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.m_enabled && !b.enableSent && !b.destroyed && b.go.activeInHierarchy) { b.enableSent = true; Call(b, "OnEnable"); }
		}

		private static void Deactivate(MonoBehaviour b)
		{
			if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable"); }
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.m_enabled) Deactivate(b);
			else if (b.awoken && !loading && b.go.activeInHierarchy) Activate(b);
		}

		// Runs a change that may activate or deactivate root's subtree, then sends the messages.
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> tree = root.Tree();
			bool[] was = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (MonoBehaviour b in tree[i].comps.OfType<MonoBehaviour>().ToArray())
				{
					if (now) { if (!loading) Activate(b); }
					else { Deactivate(b); StopRoutines(c => ReferenceEquals(c.owner, b)); }
				}
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters);
				methods[(type, name)] = m;
			}
			return m;
		}

		// Calls a message on a behaviour if it has one; an exception is printed, as the engine logs it.
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			object result;
			try { result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null); }
			catch (Exception e) { Errors++; Console.Error.WriteLine(e); return; }
			if (result is IEnumerator routine) StartRoutine(b, routine);
		}

		// method: the name it was started by, which alone StopCoroutine(string) stops
		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator routine, string method = null)
		{
			if (!b.go.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b, routine = routine, method = method };
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines)
				if (which(c)) c.done = true;
		}

		private static void Advance(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Errors++; Console.Error.WriteLine(e); more = false; }
			if (c.done) return;
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = StartRoutine(c.owner, nested);
			if (y is WaitForSeconds w) c.until = Time.t + w.seconds;
			c.wait = y;
		}

		private static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && c.frame == frame) continue;
				if (c.wait is WaitForSeconds && Time.t < c.until - 1e-9) continue;
				if (c.wait is Coroutine child && !child.done) continue;
				Advance(c);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (Object.Alive(obj)) doomed.Add((obj, delay > 0f ? Time.t + delay : double.MinValue));
		}

		private static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				List<GameObject> tree = g.Tree();
				foreach (GameObject t in tree)
					foreach (MonoBehaviour b in t.comps.OfType<MonoBehaviour>().ToArray()) Deactivate(b);
				foreach (GameObject t in tree)
					foreach (MonoBehaviour b in t.comps.OfType<MonoBehaviour>().ToArray())
						if (b.awoken) Call(b, "OnDestroy");
				g.transform.p?.kids.Remove(g.transform);
				MarkDestroyed(tree);
				StopRoutines(c => c.owner.destroyed);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently skipped here, while Unity refuses it and logs
				// an error.
				if (c is Transform) return;
				if (c is MonoBehaviour b)
				{
					Deactivate(b);
					if (b.awoken) Call(b, "OnDestroy");
					StopRoutines(r => ReferenceEquals(r.owner, b));
				}
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else obj.destroyed = true;
		}

		private static void MarkDestroyed(List<GameObject> tree)
		{
			foreach (GameObject t in tree)
			{
				t.destroyed = true;
				foreach (Component c in t.comps) c.destroyed = true;
			}
		}

		internal static IEnumerable<Object> Find(Type type, bool all)
		{
			IEnumerable<GameObject> gos = all ? SceneObjects.Concat(assets.OfType<GameObject>().SelectMany(a => a.Tree())) : objects.Where(g => g.activeInHierarchy);
			foreach (GameObject g in gos)
			{
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.comps)
					if (type.IsInstanceOfType(c)) yield return c;
			}
			if (all)
				foreach (Object o in assets)
					if (!(o is GameObject) && type.IsInstanceOfType(o)) yield return o;
		}

		// Instantiate: copies the hierarchy, each component member-wise, remapping references into the copy.
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null)
			{
				Object copy = original.ShallowCopy();
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, made);
			root.m_name = src.m_name + "(Clone)";
			root.transform.lp = src.transform.position;
			root.transform.lr = src.transform.rotation;
			foreach (object o in map.Values.ToArray())
				if (o is Component c && !(c is Transform))
					foreach (FieldInfo f in Fields(c.GetType()))
					{
						object v = f.GetValue(c), nv = Remap(v, map);
						if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
					}
			foreach (GameObject g in made)
				foreach (Component c in g.comps.Skip(1)) Added(c);
			return (Object)map[original];
		}

		private static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			var t = (Transform)Activator.CreateInstance(s.transform.GetType(), true);
			var g = new GameObject(s.m_name, t) { m_active = s.m_active, layer = s.layer, tag = s.tag };
			made.Add(g);
			map[s] = g;
			map[s.transform] = t;
			t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls; t.p = parent;
			parent?.kids.Add(t);
			foreach (Component c in s.comps.Skip(1))
			{
				// A member-wise copy carries every field, private and unserialized ones too,
				// whereas Unity's Instantiate copies only serialized fields and leaves the rest at
				// their initial values.
				var copy = (Component)c.ShallowCopy();
				copy.go = g;
				if (copy is MonoBehaviour b) b.awoken = b.started = b.enableSent = false;
				g.comps.Add(copy);
				map[c] = copy;
			}
			foreach (Transform k in s.transform.kids) CopyTree(k.go, t, map, made);
			return g;
		}

		private static FieldInfo[] Fields(Type type)
		{
			if (!fields.TryGetValue(type, out FieldInfo[] list))
			{
				var l = new List<FieldInfo>();
				for (Type t = type; t != typeof(Component); t = t.BaseType)
					l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fields[type] = list = l.Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)).ToArray();
			}
			return list;
		}

		// Arrays and lists are copied (as the engine copies serialized data); references into the copied hierarchy are remapped.
		private static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(Remap(e, map));
				return nl;
			}
			// Any other reference, such as an instance of a [Serializable] class, is shared with
			// the original here, whereas Unity gives the clone its own copy.
			return v;
		}
	}
}
