// A stand-in for the engine's camera, lights, canvas and animator, not the engine: they hold the state
// they are given and draw nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera found;

		public float farClipPlane = 1000f, nearClipPlane = 0.3f, fieldOfView = 60f;
		public Color backgroundColor;

		// the Camera on the first active object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				if (found != null && found.gameObject.activeInHierarchy && found.CompareTag("MainCamera")) return found;
				found = null;
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return found = c;
				}
				return null;
			}
		}

		// a perspective camera filling the screen; z is the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = position.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Canvas : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		// the state last passed to Play (0: none)
		public int lastPlayed { get; private set; }

		public static int StringToHash(string name)
		{
			int h = 17;
			foreach (char c in name) h = unchecked(h * 31 + c);
			return h;
		}

		public void Play(int stateNameHash, int layer = -1) { lastPlayed = stateNameHash; }
	}
}
