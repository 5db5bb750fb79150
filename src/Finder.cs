using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Looks scene objects and their parts up by name for Setter. A miss gives null, or an empty list.
/// </summary>
public class Finder : Singleton<Finder>
{
	/// <summary>
	/// GameObject.Find sees active objects only; includeinactive also searches inactive ones.
	/// </summary>
	public SpriteRenderer GetSpriteRenderer(string objname, bool includeinactive)
	{
		GameObject gobj = GameObject.Find(objname);
		if (gobj != null)
		{
			return gobj.GetComponent<SpriteRenderer>();
		}
		if (includeinactive)
		{
			foreach (SpriteRenderer sr in Resources.FindObjectsOfTypeAll(typeof(SpriteRenderer)))
			{
				if (sr.name == objname)
				{
					return sr;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Finds a loaded sprite by its name.
	/// </summary>
	public Sprite GetSprite(string spritename)
	{
		foreach (Sprite sp in Resources.FindObjectsOfTypeAll(typeof(Sprite)))
		{
			if (sp.name == spritename)
			{
				return sp;
			}
		}
		return null;
	}

	public ParticleSystem GetParticleSystem(string objname)
	{
		GameObject gobj = GameObject.Find(objname);
		if (gobj == null)
		{
			return null;
		}
		return gobj.GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// The tween of that name on the object or below it.
	/// </summary>
	public iTweenEvent GetTween(string objName, string tweenName)
	{
		GameObject gobj = GameObject.Find(objName);
		if (gobj == null)
		{
			return null;
		}
		foreach (iTweenEvent tween in gobj.GetComponentsInChildren<iTweenEvent>())
		{
			if (tween.tweenName == tweenName)
			{
				return tween;
			}
		}
		return null;
	}

	public List<GameObject> GetChildObjectsOf(string objname)
	{
		return GetChildObjectsOf(GameObject.Find(objname));
	}

	/// <summary>
	/// Every object below gobj, at any depth, without gobj itself.
	/// </summary>
	public List<GameObject> GetChildObjectsOf(GameObject gobj)
	{
		List<GameObject> children = new List<GameObject>();
		if (gobj != null)
		{
			foreach (Transform child in gobj.GetComponentsInChildren<Transform>(true))
			{
				if (child != gobj.transform)
				{
					children.Add(child.gameObject);
				}
			}
		}
		return children;
	}
}
