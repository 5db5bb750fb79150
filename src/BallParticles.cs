using UnityEngine;

/// <summary>
/// Follows attachToObject's position each frame; the start/stop speed gate and velocity blending
/// only run when that object is the player's object.
/// </summary>
public class BallParticles : MonoBehaviour {
	public GameObject attachToObject;
	public float velocitySmooth = 0.2f;
	public bool attachToRotation;
	public bool usePlayerVelocity;

	public float useAboveSpeed = 15;

	private ParticleSystemSimulationSpace psSimSpace;
	private ParticleSystem ps;
	private ParticleSystem.EmissionModule psemit;  //Unity 5.6 fix to enable/disable emission based on ball speed
	
	// Use this for initialization
	void Start ()
	{
		ps = GetComponent<ParticleSystem>();  //reference to particlesystem
		psemit = ps.emission;  //Unity 5.6 fix, get the component only for emission
		// Starts inactive, so Update does nothing until something reactivates this object.
		gameObject.SetActive(false);
	}
	
	void Update ()
	{
		if (attachToObject != null) //if there is an object then 
		{
			if (attachToObject == GameControl.Instance.getPlayerObj())  //if we are trying to attach to the local player.
			{
				if (GameControl.Instance.getMph() > useAboveSpeed)  //if above a speed.
				{
					if (!ps.isPlaying)  //if this particle system is not already playing then.
					{
						// Restarting from a zero-time simulation drops any particles left from the
						// previous run before emission resumes.
						ps.Simulate(0, true, true);  //reset the PS

						psemit.enabled = true;  //enable the emission
						ps.Play(); //play the particle system
					}
				}
				else  //else if below a speed
				{
					if (ps.isPlaying)  //if we are still playing then
					{
						// Only emission is turned off, so existing particles live out their
						// lifetime and fade instead of vanishing.
						psemit.enabled = false;  //disable the emmission to kill off the existing particles
						//just disable the emission and let the existing particles fade.
						ps.Stop();  //will stop emitting so we dont need to clear the ps
					}
				}
				if(usePlayerVelocity)
				{
					//do this to make the particles have a velocity that slightly follows the previous position of the ball rigidbody.
					ParticleSystem.Particle[] p = new ParticleSystem.Particle[ps.particleCount];
					ps.GetParticles (p);
					
					for (int i=0; i < p.Length; i++) {
						// velocitySmooth is the lerp fraction per frame: at 0.2, a particle moving
						// 0 toward a ball at 10 gets 2 this frame.
						p[i].velocity = Vector3.Lerp (p[i].velocity, GameControl.Instance.getPlayerRigidBody ().velocity, (velocitySmooth)); 
					}
					ps.SetParticles (p, p.Length);
				}
			}

			transform.position = attachToObject.transform.position;
			if(attachToRotation)
			transform.rotation = attachToObject.transform.rotation;
		}
	}

}
