// A stand-in for a third-party tween component, not that component: it holds its tween's name and
// whether Play was called; nothing moves.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";

	public bool isPlaying { get; private set; }

	public void Play() { isPlaying = true; }
}
