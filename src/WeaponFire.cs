using UnityEngine;

public class WeaponFire : MonoBehaviour
{
	public ParticleSystem hitparticle;

	private float aliveTime = 0;
	private float speed = 0;

	private bool bFireing = true;

    // Use this for initialization
    void Start()
    {
		//get the current position of the player and set us equal to that
        transform.position = GameControl.Instance.playerobj.transform.position;

		Rigidbody rcomp = GameControl.Instance.getPlayerRigidBody();
		if (rcomp != null)
		{
			// Adding 40 to the player's forward velocity keeps the shot ahead of the player.
			// Example: 10 gives 50 units/s. With no rigidbody, speed stays 0 and the shot never
			// moves.
			speed = rcomp.velocity.z + 40;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (bFireing == true)
		{
			//let's start moving
			transform.position += Vector3.forward * (speed * Time.deltaTime);

			RaycastHit hit;
			int dk = 1 << 8;
			int pl = 1 << 9;
			int stop = 1 << 10;

			// Rays skip layers 8, 9 and 10 but still register trigger colliders.
			int layerMask = ~(dk | pl | stop);

			bool bhit = Physics.Raycast(transform.position, Vector3.forward, out hit, 1.0f, layerMask, QueryTriggerInteraction.Collide);
			if (bhit == true)
			{
				checkCollision(hit);
			}

			// The side rays at ±0.3 widen the hit area to about 0.6 units, so a duck slightly
			// off-centre still counts.
			bhit = Physics.Raycast(transform.position + (Vector3.left * 0.3f), Vector3.forward, out hit, 1.0f, layerMask, QueryTriggerInteraction.Collide);
			if (bhit == true)
			{
				checkCollision(hit);
			}

			bhit = Physics.Raycast(transform.position + (Vector3.right * 0.3f), Vector3.forward, out hit, 1.0f, layerMask, QueryTriggerInteraction.Collide);
			if (bhit == true)
			{
				checkCollision(hit);
			}
		}

		//keep track of how long we are alive? this object is too big to keep around
		aliveTime += Time.deltaTime;
		// Removed one second after spawning whether or not it hit. After stopFire it just sits
		// still until then.
		if (aliveTime > 1)
		{
			GameObject.Destroy(gameObject);
		}
	}

	private void checkCollision(RaycastHit hit)
	{
		if (hit.collider.name.Contains("DK"))
		{
			DuckShoot dkshot = hit.collider.gameObject.GetComponent<DuckShoot>();
			if (dkshot != null)
			{
				// Dead ducks are ignored, so the shot keeps flying past them.
				if(dkshot.getIsAlive() == true)
				{
					dkshot.ApplyDamage();
					hitparticle.Play();
					stopFire();
				}
			}
		}
	}

	public void stopFire()
	{
		bFireing = false;
	}
}
