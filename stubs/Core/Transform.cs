// A stand-in for the engine's Transform hierarchy, not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return p is null ? lp : p.TransformPoint(lp); }
			set { lp = p is null ? value : p.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return p is null ? lr : p.rotation * lr; }
			set { lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies scales down the parent chain axis by axis, ignoring rotation; Unity reads it
		/// off the world matrix, so under a rotated, non-uniformly scaled parent the values differ.
		/// </summary>
		public Vector3 lossyScale => p is null ? ls : Vector3.Scale(p.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Transform parent { get { return p; } set { SetParent(value); } }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(newParent, p)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			EngineHost.ChangeActive(go, () =>
			{
				p?.kids.Remove(this);
				p = newParent;
				p?.kids.Add(this);
				// a child set under an asset (a placeholder prefab) becomes part of that asset
				if (!(p is null) && !p.go.inScene) EngineHost.JoinAsset(go);
				if (!worldPositionStays) return;
				position = wp;
				rotation = wr;
				ls = p is null ? ws : Div(ws, p.lossyScale);
			});
		}

		public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public Vector3 TransformPoint(Vector3 v) => position + rotation * Vector3.Scale(lossyScale, v);
		public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(rotation) * (v - position), lossyScale);

		private static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
	}

	/// <summary>
	/// Adds nothing to Transform in this stub, unlike Unity's RectTransform, which has anchors,
	/// pivot and size.
	/// </summary>
	public class RectTransform : Transform
	{
	}
}
