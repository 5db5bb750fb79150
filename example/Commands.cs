using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the frame loop: one typed command a call, as a finger or a scene's button
/// would do it, then as many frames as it takes.
/// </summary>
public static class Commands
{
	const float SwipePixels = 200f;
	const int HoldFrames = 6;	// 0.1 s at 60 frames a second

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;

		switch (words[0])
		{
		case "wait":
			float secs;
			if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out secs))
				EngineHost.Run(secs);
			else
				Console.WriteLine("usage: wait SECONDS");
			break;
		case "tap":
			Touch(Vector2.zero);
			break;
		case "swipe":
			Vector2 way = words.Length == 2 ? Direction(words[1]) : Vector2.zero;
			if (way == Vector2.zero)
				Console.WriteLine("usage: swipe left|right|up|down");
			else
				Touch(way * SwipePixels);
			break;
		case "click":
			if (words.Length >= 2)
				Click(words[1], words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : null);
			else
				Console.WriteLine("usage: click Class.method [arg]");
			break;
		case "contact":
			if (words.Length == 3 || words.Length == 4)
				Contact(words[1], words[2], words.Length == 4 ? words[3] : "Player");
			else
				Console.WriteLine("usage: contact enter|exit|hit NAME [ON]");
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("Unknown command: " + line.Trim());
			break;
		}
	}

	static Vector2 Direction(string word)
	{
		switch (word)
		{
		case "left": return new Vector2(-1f, 0f);
		case "right": return new Vector2(1f, 0f);
		case "up": return new Vector2(0f, 1f);
		case "down": return new Vector2(0f, -1f);
		}
		return Vector2.zero;
	}

	/// <summary>
	/// A touch from the middle of the screen that moves by `move` over 0.1 s (zero: a tap held
	/// still), then lifts; the frame after it has no touch. The mouse follows, as a device's
	/// touch-simulated mouse does.
	/// </summary>
	static void Touch(Vector2 move)
	{
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 pos = start;
		for (int frame = 0; frame <= HoldFrames + 1; frame++)
		{
			Vector2 prev = pos;
			TouchPhase phase = TouchPhase.Stationary;
			if (frame == 0)
				phase = TouchPhase.Began;
			else if (frame > HoldFrames)
				phase = TouchPhase.Ended;
			else if (move != Vector2.zero)
			{
				pos = start + move * ((float)frame / HoldFrames);
				phase = TouchPhase.Moved;
			}
			Touch touch = new Touch();
			touch.position = pos;
			touch.deltaPosition = pos - prev;
			touch.phase = phase;
			touch.fingerId = 0;
			Input.SetTouches(touch);
			Input.SetMouse(pos, phase != TouchPhase.Ended);
			EngineHost.Step();
		}
		Input.SetTouches();
		Input.SetMouse(pos, false);
		EngineHost.Step();
	}

	/// <summary>
	/// Calls a public handler of the scene's component of that class, as its button, slider or
	/// input field would, with the argument converted to the parameter's type. Only the handlers
	/// that a control of the scene calls can be clicked.
	/// </summary>
	static void Click(string target, string arg)
	{
		if (!SceneBuilder.Controls.Contains(target))
		{
			Console.WriteLine("click: no control of the scene calls " + target);
			return;
		}
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? FindType(target.Substring(0, dot)) : null;
		if (type == null)
		{
			Console.WriteLine("click: no such class: " + target);
			return;
		}
		Component comp = (Component)UnityEngine.Object.FindObjectOfType(type);
		if (comp == null)
		{
			foreach (UnityEngine.Object found in Resources.FindObjectsOfTypeAll(type))
			{
				comp = (Component)found;
				break;
			}
		}
		if (comp == null)
		{
			Console.WriteLine("click: no " + type.Name + " in the scene");
			return;
		}
		string name = target.Substring(dot + 1);
		foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
		{
			ParameterInfo[] pars = method.GetParameters();
			int given = arg == null ? 0 : 1;
			if (method.Name != name || pars.Length < given || (pars.Length > given && !pars[given].HasDefaultValue))
				continue;
			// parameters past the argument take their defaults, as the inspector's handler would
			object[] args = new object[pars.Length];
			for (int i = given; i < pars.Length; i++)
				args[i] = pars[i].DefaultValue;
			try
			{
				if (given == 1)
					args[0] = Convert(arg, pars[0].ParameterType);
			}
			catch (Exception e)
			{
				Console.WriteLine("click: cannot pass \"" + arg + "\" as " + pars[0].ParameterType.Name + ": " + e.Message);
				return;
			}
			try
			{
				method.Invoke(comp, args);
			}
			catch (TargetInvocationException e)
			{
				// as the engine does with a handler that throws: printed, counted, and the game goes on
				EngineHost.Errors++;
				Console.Error.WriteLine(e.InnerException);
			}
			return;
		}
		Console.WriteLine("click: no public method " + name + (arg == null ? "()" : "(arg)") + " in " + type.Name);
	}

	static Type FindType(string name)
	{
		foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
		{
			foreach (Type t in asm.GetTypes())
			{
				if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
					return t;
			}
		}
		return null;
	}

	static object Convert(string arg, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, arg, true);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reports a trigger entered or left, or a collision, to the object `on` (the one nearest the
	/// ball), as the engine does when the ball meets a course piece (the one nearest `on`). A
	/// missing piece is made as a box beside that object.
	/// </summary>
	static void Contact(string kind, string name, string on)
	{
		if (kind != "enter" && kind != "exit" && kind != "hit")
		{
			Console.WriteLine("usage: contact enter|exit|hit NAME [ON]");
			return;
		}
		GameObject ball = GameObject.Find("Player");
		GameObject target = Nearest(on, ball != null ? ball.transform.position : Vector3.zero);
		if (target == null)
		{
			Console.WriteLine("contact: no active object named " + on);
			return;
		}
		GameObject other = Nearest(name, target.transform.position);
		if (other == null)
		{
			other = new GameObject(name);
			other.transform.position = target.transform.position + Vector3.forward;
		}
		Collider col = other.GetComponent<Collider>();
		if (col == null)
		{
			col = other.AddComponent<BoxCollider>();
			col.isTrigger = kind != "hit";
		}
		if (kind == "hit")
		{
			Collision collision = new Collision();
			collision.collider = col;
			target.SendMessage("OnCollisionEnter", collision);
		}
		else
		{
			target.SendMessage(kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit", col);
		}
	}

	/// <summary>
	/// The active object named `name`, or a spawned copy of it (the name followed by "(Clone)"s),
	/// nearest to `near`; null if there is none.
	/// </summary>
	static GameObject Nearest(string name, Vector3 near)
	{
		GameObject best = null;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			string found = t.name;
			while (found.EndsWith("(Clone)"))
				found = found.Substring(0, found.Length - "(Clone)".Length);
			if (found == name && (best == null || (t.position - near).sqrMagnitude < (best.transform.position - near).sqrMagnitude))
				best = t.gameObject;
		}
		return best;
	}

	/// <summary>
	/// Prints every active UI Text as `ObjectName: text`.
	/// </summary>
	static void Show()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.enabled)
				Console.WriteLine(text.gameObject.name + ": " + text.text);
		}
	}
}
