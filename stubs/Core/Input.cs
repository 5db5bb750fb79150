// A stand-in for the engine's input, set by the host program: not the engine.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static Touch[] m_touches = new Touch[0];
		private static bool held, wasHeld, down;

		public static int touchCount => m_touches.Length;
		public static Touch[] touches => (Touch[])m_touches.Clone();
		public static Touch GetTouch(int index) => m_touches[index];
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is ever held in this stub; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;

		public static void SetTouches(params Touch[] touches) => m_touches = touches ?? new Touch[0];

		public static void SetMouse(Vector3 position, bool held)
		{
			mousePosition = position;
			Input.held = held;
		}

		internal static void NewFrame()
		{
			down = held && !wasHeld;
			wasHeld = held;
		}

		internal static void Reset()
		{
			m_touches = new Touch[0];
			held = wasHeld = down = false;
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.Portrait;
		}
	}
}
