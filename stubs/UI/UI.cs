// A stand-in for the engine's UI widgets, not the engine: they hold the state they are given and draw
// nothing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public float lineSpacing = 1f;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
	}

	public class Slider : MonoBehaviour
	{
		public float minValue, maxValue = 1f;
		float v;

		// kept within minValue..maxValue
		public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class GraphicRaycaster : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
