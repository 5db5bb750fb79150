using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// The camera rig: stays distance behind the ball and height above it, following its x unless
	/// frozen at zero. While a spline is set, x and the base height come from the spline's object.
	/// </summary>
	public class AutoCam : MonoBehaviour
	{
		public Transform target;
		public float distance = 6f;
		public float height = 3f;
		public float followspeed = 5f;
		public float shakeduration = 0.3f;
		// shake size per mph
		public float shakescale = 0.002f;

		private bool freezexatzero = false;
		private BezierPath spline = null;
		private float shaketimer = 0f;
		private float shakesize = 0f;

		void LateUpdate()
		{
			if (target == null)
			{
				GameObject playerobj = GameObject.Find("Player");
				if (playerobj == null)
					return;
				target = playerobj.transform;
			}

			Vector3 guide = (spline != null) ? spline.transform.position : target.position;
			Vector3 pos = transform.position;
			float t = Mathf.Clamp(followspeed * Time.deltaTime, 0f, 1f);
			pos.x = Mathf.Lerp(pos.x, freezexatzero ? 0f : guide.x, t);
			pos.y = Mathf.Lerp(pos.y, guide.y + height, t);
			pos.z = target.position.z - distance;

			if (shaketimer > 0f)
			{
				shaketimer -= Time.deltaTime;
				float s = shakesize * Mathf.Clamp(shaketimer / shakeduration, 0f, 1f);
				pos += new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0f);
			}
			transform.position = pos;
		}

		public void StartShake(float mph)
		{
			shakesize = Mathf.Abs(mph) * shakescale;
			shaketimer = shakeduration;
		}

		public void SetFreezeXatZero(bool freeze)
		{
			freezexatzero = freeze;
		}

		public void SetHeight(float newheight)
		{
			height = newheight;
		}

		public void SetSpline(BezierPath newspline)
		{
			spline = newspline;
		}
	}
}
