/*
 * Moves a shot each frame toward a target, starting from a shooter, and destroys it on arrival or
 * once either object is gone. SetFromObject places the shot and sets its speed, then
 * SetTargetObject starts the flight; until then Update does nothing.
 */
using UnityEngine;

public class LineFire : MonoBehaviour {

    private GameObject fromobject;
    private GameObject targetobject;
    private float speed = 1f;
    private bool bFireing;
    private BoxCollider targetbcomp;

    void Start () {

    }


    // Update is called once per frame
    void Update () {
        if(bFireing && targetobject != null && fromobject != null)
        {
            Vector3 tgposition = Vector3.zero;
            if(targetbcomp != null)
            {
                tgposition = targetobject.transform.position + targetbcomp.center;
            }
            else 
            {
                tgposition = targetobject.transform.position;
            }

            Vector3 direction = tgposition - fromobject.transform.position;
            direction = Vector3.Normalize(direction);
            // The step is speed times frame time along the shooter-to-target direction, so the
            // path follows that line rather than homing from the shot's own position.
            transform.position = transform.position + (direction * (speed * Time.deltaTime));

            // Only the z gap is tested: with the target ahead on +z, the shot is removed once it
            // comes within 0.1 or passes it.
            if(tgposition.z-transform.position.z < 0.1f)
            {
                Destroy(gameObject);
            }

        }
        else if(bFireing)
        {
            // The shooter or the target is gone: nothing is left to fly at.
            Destroy(gameObject);
        }
	}

    public void SetFromObject(GameObject fobj)
    {
        speed = 1f;
        fromobject = fobj;
        transform.position = fromobject.transform.position;
        Rigidbody frb = fobj.GetComponent<Rigidbody>();
        if (frb != null)
        {
            // Speed is the shooter's forward z velocity plus 40; a shooter moving at 10 gives 50
            // units per second.
            speed = frb.velocity.z + 40;
        }
        else 
        {
            // A shooter without a Rigidbody takes its speed from the player's Rigidbody instead.
            frb = Singleton<GameControl>.Instance.getPlayerRigidBody();
            speed = frb.velocity.z + 40;
        }
    }

    public void SetTargetObject(GameObject tobj)
    {
        targetbcomp = tobj.GetComponent<BoxCollider>();
        targetobject = tobj;
        bFireing = true;
    }

}
