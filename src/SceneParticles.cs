/*
 * Keeps a particle effect at a fixed offset from the main camera and starts or stops it to match
 * the running flag. Start caches the particle system and its emission module, binds to the main
 * camera and deactivates the object, so Update only runs after something reactivates it. Each
 * frame Update compares running with isPlaying, then moves the object to the camera position plus
 * the offsets. ForceStop and ForcePlay switch emission directly, and SetSize resizes both future
 * and live particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneParticles : MonoBehaviour
{
    public GameObject attachToObject;
    public bool running;

    private Vector3 tmppos = Vector3.zero;
    private float startheight;

    /// <summary>
    /// Offsets added to the camera position, for example camera at (0, 2, -10) gives (0, 3, -4).
    /// </summary>
    public float height = 1f;
    public float depth = 6f;

    private ParticleSystem ps;
    private ParticleSystem.EmissionModule psemit;

    // Use this for initialization
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        psemit = ps.emission; 
        attachToObject = Camera.main.gameObject;
        gameObject.SetActive(false);
        startheight = height;
    }

    // Update is called once per frame
    void Update()
    {
        if (attachToObject != null)
        {
            if (running == true)
            {
                if (!ps.isPlaying)
                {
                    
                    // Restarting the simulation at time zero clears leftover particles before
                    // emission resumes.
                    ps.Simulate(0, true,true);
                    psemit.enabled = true;
                    ps.Play();
                }
            }
            else
            {
                if (ps.isPlaying)
                {
                    psemit.enabled = false;
                    ps.Stop();
                }
            }
            
            tmppos = attachToObject.transform.position;
            tmppos.y += height;
            tmppos.z += depth;
            transform.position = tmppos;
        }

    }


    public void SetSize(float size)
    {
        ps.startSize = size;
        // Sized to the live particle count, so the read and write-back cover exactly the existing
        // particles.
        ParticleSystem.Particle[] parts = new ParticleSystem.Particle[ps.particleCount];
        ps.GetParticles(parts);
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].startSize = size;
        }
        ps.SetParticles(parts, parts.Length);
    }

    public void ForceStop()
    {
        if (ps.isPlaying)
        { 
            psemit.enabled = false;
            ps.Stop();
        }
        running = false;
    }

    public void ForcePlay()
    {
        // This checks emission rather than isPlaying and leaves running unchanged, so Update stops
        // it again next frame unless running is true.
        if (!psemit.enabled)
        {
            
            ps.Simulate(0, true,true);
            psemit.enabled = true;
            ps.Play();
        }
    }

}
