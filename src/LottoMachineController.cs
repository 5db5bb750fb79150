using UnityEngine;

/// <summary>
/// Spins the lottery machine's drum from the time it is shown until a ball is captured.
/// </summary>
public class LottoMachineController : MonoBehaviour
{
	public Transform drum;
	public float spinspeed = 90f;

	private bool spinning = true;

	void OnEnable()
	{
		spinning = true;
	}

	void Update()
	{
		if (spinning)
		{
			Transform t = (drum != null) ? drum : transform;
			t.Rotate(0f, 0f, spinspeed * Time.deltaTime);
		}
	}

	public void StopMachine()
	{
		spinning = false;
	}
}
