/*
 * Each frame, moves the first material's main texture offset along a sine and cosine path,
 * advancing both phases by their per-second speeds.
 */
using UnityEngine;

public class WormHole : MonoBehaviour
{
	Vector2 uvAnimationRate;

	public float uspeed = 0.01f;
	public float vspeed = 0.01f;

	public float udepth = 0.5f;
	public float vdepth = 0.5f;

	private Vector2 uvOffset = Vector2.zero;

	private Renderer rendcomp;

	void Start()
	{
		rendcomp = GetComponent<Renderer>();
	}

	void LateUpdate()
	{
		// Offsets stay within -1 to 1, so the starting phases of 0.5 give about (0.479, 0.878).
		uvOffset.x = Mathf.Sin(udepth);
		uvOffset.y = Mathf.Cos(vdepth);

		udepth += uspeed * Time.deltaTime;
		vdepth += vspeed * Time.deltaTime;

		if (rendcomp.enabled)
		{
			rendcomp.materials[0].SetTextureOffset("_MainTex", uvOffset);
		}
	}
}
