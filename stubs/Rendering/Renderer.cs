// A stand-in for the engine's renderers, meshes and materials, not the engine: they hold the state they
// are given and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		// one material per renderer, made on first use
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// sharedMaterial reads back the same object as material, made on first read; in Unity,
		/// reading material first gives the renderer its own copy of the shared one, so the two
		/// differ.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		public Material[] materials => new Material[] { material };

		// missing art: a unit cube at the object, scaled and turned with it
		public Bounds bounds => Collider.WorldBounds(transform, Vector3.zero, Vector3.one);
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		Vector3[] points = new Vector3[0];

		public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) => points[index];
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
		public Mesh sharedMesh { get { return m; } set { m = value; } }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetMatrix(string name, Matrix4x4 value) { matrices[name] = value; }
		public Matrix4x4 GetMatrix(string name) { Matrix4x4 m; return matrices.TryGetValue(name, out m) ? m : Matrix4x4.identity; }
	}

	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public static class GL
	{
		/// <summary>
		/// Does nothing here; in Unity it clears the active render target.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor, ambientSkyColor;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// an asset: Resources.FindObjectsOfTypeAll finds the sprites made so far
	public class Sprite : Object
	{
		public Sprite() { EngineHost.assets.Add(this); }
	}

	public class Font : Object
	{
	}
}
