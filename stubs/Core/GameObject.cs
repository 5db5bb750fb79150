// A stand-in for the engine's GameObject, not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool m_active = true, inScene;
		private string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Transform()) { }

		internal GameObject(string name, Transform t)
		{
			m_name = name;
			t.go = this;
			comps.Add(t);
			EngineHost.Register(this);
		}

		public Transform transform => (Transform)comps[0];
		public bool activeSelf => m_active;
		public bool activeInHierarchy => inScene && ActiveChain;
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }

		internal bool ActiveChain
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = transform; !(t is null); t = t.p)
					if (!t.go.m_active) return false;
				return true;
			}
		}

		// This object and its descendants, parents first.
		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				list.InsertRange(i + 1, list[i].transform.kids.Select(k => k.go));
			return list;
		}

		public void SetActive(bool value)
		{
			if (m_active != value) EngineHost.ChangeActive(this, () => m_active = value);
		}

		public bool CompareTag(string tag) => m_tag == tag;

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree().Where(g => includeInactive || g.ActiveChain).SelectMany(g => g.comps.OfType<T>()).ToArray();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.p)
				if (t.go.ActiveChain)
					foreach (Component c in t.go.comps)
						if (c is T found) return found;
			return default(T);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform nt)
			{
				Transform old = transform;
				nt.lp = old.lp; nt.lr = old.lr; nt.ls = old.ls; nt.p = old.p;
				nt.kids.AddRange(old.kids);
				foreach (Transform k in nt.kids) k.p = nt;
				if (!(old.p is null)) old.p.kids[old.p.kids.IndexOf(old)] = nt;
				nt.go = this;
				comps[0] = nt;
				old.destroyed = true;
				return nt;
			}
			c.go = this;
			comps.Add(c);
			EngineHost.Added(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray())
				EngineHost.Call(b, methodName, value);
		}

		/// <summary>
		/// Names are matched whole, so a path such as a/b finds nothing, unlike Unity's Find, which
		/// walks that path.
		/// </summary>
		public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.m_name == name && g.activeInHierarchy);

		/// <summary>
		/// An undefined tag gives an empty array here; Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(g => g.m_tag == tag && g.activeInHierarchy).ToArray();
	}
}
