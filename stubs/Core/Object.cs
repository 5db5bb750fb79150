// A stand-in for the engine's object model (Object, Component, Behaviour, MonoBehaviour), not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static implicit operator bool(Object o) => Alive(o);

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj, float t = 0f) => EngineHost.Destroy(obj, t);

		public static Object Instantiate(Object original) => EngineHost.Clone(original);

		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original);

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static Object FindObjectOfType(Type type) => EngineHost.Find(type, false).FirstOrDefault();

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.Find(typeof(T), false).Cast<T>().ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour b) EngineHost.EnabledChanged(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);

		/// <summary>
		/// A name with no matching method throws here, from invoking null, while Unity only logs
		/// that the coroutine could not be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) =>
			EngineHost.StartRoutine(this, (IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null), methodName);

		public void StopCoroutine(IEnumerator routine) => EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this) && c.routine == routine);

		public void StopCoroutine(string methodName) => EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this) && c.method == methodName);

		public void StopAllCoroutines() => EngineHost.StopRoutines(c => ReferenceEquals(c.owner, this));
	}
}
