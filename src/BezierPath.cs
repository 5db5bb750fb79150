using UnityEngine;

/// <summary>
/// Marks a camera guide under a "camst" marker. AutoCam follows this object's transform while the
/// path is set.
/// </summary>
public class BezierPath : MonoBehaviour
{
}
