using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives across the road along X and wraps at the edges. It only moves while prefabs are ready and
/// it is within the camera's clip range, and it pauses after the player hits it.
/// </summary>
public class Vehicle : MonoBehaviour
{
	public enum typeenums { TRUCK, BUS, CARAVAN, VAN, TRACTOR, TAXI, CAR, SPORTS }
	public typeenums type;

	private int direction = (int)directionenums.RIGHT;
	private float speed = 1;

	private Vector3 pos = Vector3.zero;
	private Vector3 wheelEuler = Vector3.zero;

	private List<GameObject> wheelPool;
	private List<int> wheelDirection;
	private List<float> wheelSpeed;

	private bool bHit = false;
	private float hittime = 0;

	private List<Rigidbody> rb;
	private bool physicsEnabled = false;
	private BoxCollider bcomp;

	private float distfromcam = 0;
	
	// Use this for initialization
	void Start()
	{
		pos = transform.position;

		wheelPool = new List<GameObject>();
		wheelDirection = new List<int>();
		rb = new List<Rigidbody>();
		wheelSpeed = new List<float>();

		// If prefabs are not ready here, isRunning sets up once they are.
		if (LevelSpawner.Instance.prefabsAreReady() == true)
		{
			bcomp = GetComponent<BoxCollider>();

			//start off randomly
			calcPosition(0);
		
			//getting the right direction to face - left is -, right is +
			direction = Random.Range((int)directionenums.LEFT, (int)directionenums.RIGHT + 1);

			//calc its speed
			calcSpeed();

			//match up the rotation so we can drive INTO the scene
			transform.rotation = Quaternion.identity;

			//align it properly
			if (direction == (int)directionenums.LEFT)
			{
				transform.Rotate(new Vector3(0, -90, 0));
			}
			else if (direction == (int)directionenums.RIGHT)
			{
				// Right-driving vehicles start from the mirrored X, the same negation
				// calcPosition(1) applies when they wrap.
				pos.x = -pos.x;
				transform.Rotate(new Vector3(0, 90, 0));
			}
		
			transform.position = pos;

			Rigidbody rb0 = GetComponent<Rigidbody>();
			if (rb0 != null)
			{
				rb.Add(rb0);
			}

			//pick up the different parts per vehicle - not all of them will have 4 wheels
			foreach (Transform gtrans0 in transform)
			{
				CheckIfWheel(gtrans0);

				foreach (Transform gtrans1 in gtrans0.transform)
				{
					CheckIfWheel(gtrans1);
				}

				rb0 = gtrans0.GetComponent<Rigidbody>();
				if (rb0 != null)
				{
					rb.Add(rb0);
				}
			}
		}
	}

	private void CheckIfWheel(Transform gtrans)
	{
		if (gtrans.name.Contains("Wheel")) 
		{
			//add it to the collection - don't do the rotation in LHS
			wheelPool.Add(gtrans.gameObject);

			Renderer rend = gtrans.gameObject.GetComponent<Renderer>();
			if (rend != null)
			{
				//circumference = 2pir
				float spinspeed = (60 * speed) / ((2 * Mathf.PI) * rend.bounds.size.y);

				//circumference * 10
				spinspeed *= 10;

				wheelSpeed.Add(spinspeed);
			}

			//now get the direction to rotate
			if (gtrans.transform.rotation.eulerAngles.y > 179)
			{
				wheelDirection.Add((int)directionenums.LEFT);
			}
			else
			{
				wheelDirection.Add((int)directionenums.RIGHT);
			}
		}
	}

	private bool isRunning()
	{
		//sometimes we have issues with the pooling - so noting running until its done
		if (LevelSpawner.Instance.prefabsAreReady() == false)
		{
			return false;
		}

		// Started before the prefabs were ready: set up now.
		if (bcomp == null)
		{
			Start();
		}

		//we need the distance from the camera
		distfromcam = transform.position.z - Camera.main.transform.position.z;

		//if we are not in view, lets hold off on activating - save perf.
		if (isInView() == false)
		{
			return false;
		}

		//if we got smashed, let's stop movement for a little while
		if (bHit == true)
		{
			// The pause lasts from the first hit. Further hits while paused do not reset hittime,
			// and pos is left alone so physics can knock the vehicle about.
			hittime += Time.deltaTime;
			if (hittime > 3)
			{
				bHit = false;
				hittime = 0;
				// Resume from where the hit left it rather than snapping back to the pre-hit spot.
				pos = transform.position;
			}

			return false;
		}
		//we don't want to conflic with using the position vs. movement - physics hates that
		transform.position = pos;

		return true;
	}

	void FixedUpdate()
	{
		//some times we need to pause movement so the player can see - or have other areas of the code fix up things
		if (isRunning() == false)
		{
			return;
		}

		pos += transform.forward * (speed * Time.deltaTime);

		if(direction == (int)directionenums.LEFT)
		{
			//are we at the left edge of the road already? then stop and reposition
			if (pos.x < -(GameSettings.Instance.Vehicle_TravelDist * 0.5f))
			{
				calcPosition(0);
			}
		}
		else if (pos.x > (GameSettings.Instance.Vehicle_TravelDist * 0.5f))
		{
			calcPosition(1);
		}
	}

	private bool isInView()
	{
		// Only checks Z depth against the clip planes, not the side edges of the view.
		if (distfromcam > Camera.main.farClipPlane || distfromcam < Camera.main.nearClipPlane)
		{
			//too close - for us not in view
			return false;
		}

		return true;
	}

	private void calcSpeed()
	{
		//calc its speed
		switch (type)
		{
			case typeenums.CAR:
				speed = Random.Range(GameSettings.Instance.SV02_Minspeed, GameSettings.Instance.SV02_Maxspeed);
				break;

			case typeenums.TAXI:
				speed = Random.Range(GameSettings.Instance.SV01_Minspeed, GameSettings.Instance.SV01_Maxspeed);
				break;

			case typeenums.SPORTS:
				speed = Random.Range(GameSettings.Instance.SV03_Minspeed, GameSettings.Instance.SV03_Maxspeed);
				break;

			case typeenums.TRACTOR:
				speed = Random.Range(GameSettings.Instance.MV02_Minspeed, GameSettings.Instance.MV02_Maxspeed);
				break;
			case typeenums.VAN:
				speed = Random.Range(GameSettings.Instance.MV01_Minspeed, GameSettings.Instance.MV01_Maxspeed);
				break;

			case typeenums.TRUCK:
				speed = Random.Range(GameSettings.Instance.LV01_Minspeed, GameSettings.Instance.LV01_Maxspeed);
				break;
			case typeenums.BUS:
				speed = Random.Range(GameSettings.Instance.LV02_Minspeed, GameSettings.Instance.LV02_Maxspeed);
				break;
			case typeenums.CARAVAN:
				speed = Random.Range(GameSettings.Instance.LV03_Minspeed, GameSettings.Instance.LV03_Maxspeed);
				break;
			// Unlisted types keep the default speed of 1.
			default:
				break;
		}
	}

	private void calcPosition(int side)
	{
		pos.x = Random.Range(GameSettings.Instance.Vehicle_MinStart, GameSettings.Instance.Vehicle_MaxStart);

		//either poistive or negative depending on which side 0 = left, 1 = right
		if (side > 0)
		{
			pos.x = -pos.x;
		}

		// Lifts the collider's bottom 0.2 to 0.4 above the origin. Example: extents 0.5 gives Y
		// between 0.7 and 0.9.
		pos.y = Random.Range(0.4f + bcomp.bounds.extents.y, bcomp.bounds.extents.y + 0.2f);
	}

	// Update is called once per frame
	void Update()
	{
		// The pause is timed in FixedUpdate's isRunning; counting it here too would halve it.
		if (bHit == true || isRunning() == false)
		{
			return;
		}

		//check if the physics is enabled
		if (physicsEnabled == false)
		{
			//lets enale it now
			physicsEnabled = true;
			foreach(Rigidbody rcomp in rb)
			{
				if (rcomp.isKinematic == true)
					rcomp.isKinematic = false;
			}
		}
	}

	private void RotateWheels()
	{
		int cnt = 0;

		foreach (GameObject gobj in wheelPool)
		{
			//spin each of the wheels
			if (wheelDirection[cnt] == (int)directionenums.LEFT)
			{
				//left direction
				if (direction == (int)directionenums.LEFT)
				{
					//driving left
					wheelEuler.x = -wheelSpeed[cnt] * Time.deltaTime;
					gobj.transform.Rotate(wheelEuler);
				}
				else
				{
					//driving right
					wheelEuler.x = wheelSpeed[cnt] * Time.deltaTime;
					gobj.transform.Rotate(wheelEuler);
				}
			}
			else if (direction == (int)directionenums.LEFT)
			{
				//driving left
				wheelEuler.x = wheelSpeed[cnt] * Time.deltaTime;
				gobj.transform.Rotate(wheelEuler);
			}
			else
			{
				//driving right
				wheelEuler.x = -wheelSpeed[cnt] * Time.deltaTime;
				gobj.transform.Rotate(wheelEuler);
			}

			//goto the next one
			++cnt;
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		// Exact name match, so a collider named anything other than "Player" never pauses the
		// vehicle.
		if (other.collider.name == "Player")
		{
			//car hit by player
			bHit = true;
			MusicController.Instance.playSFX(MusicController.sfxtype.carhit, false);
		}
	}

	private void OnDestroy()
	{
		// The lists are null if the object is destroyed before Start runs.
		if (wheelPool != null)
		{
			wheelPool.Clear();
		}
		if (wheelSpeed != null)
		{
			wheelSpeed.Clear();
		}
		if (wheelDirection != null)
		{
			wheelDirection.Clear();
		}
		if (rb != null)
		{
			rb.Clear();
		}
	}
}
