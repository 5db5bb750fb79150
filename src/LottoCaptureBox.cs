/*
 * Catches the first sphere-collider ball to enter the trigger, freezes its physics, stops the
 * lottery machine and plays a particle effect. Each frame the caught ball is then eased to the
 * box, shrunk toward quarter scale and spun. The ball is unlocked by its name, or 250 coins are
 * awarded when the unlock returns false, and analytics gets the outcome. SetCaptured can clear the
 * flag so another ball is accepted.
 */
using UnityEngine;

public class LottoCaptureBox : MonoBehaviour {

    public GameObject lottomachine;
    public GameObject lottoparticle1;
    private LottoMachineController lscript;
    private GameObject capturedballobj;
    private bool captured;
    private Rigidbody rb;
    private Vector3 toscale = new Vector3(0.25f,0.25f,0.25f);
    private Vector3 vel = Vector3.zero;
    private Vector3 scalevel = Vector3.zero;

    // Use this for initialization
    void Start () {
        lscript = lottomachine.GetComponent<LottoMachineController>();
    }

    void Update()
    {
        if(captured)
        {
            // SmoothDamp with 0.1 s smoothing keeps its running speed in vel and scalevel, so
            // these must persist between frames.
            capturedballobj.transform.position = Vector3.SmoothDamp(capturedballobj.transform.position,transform.position,ref vel, 0.1f);
            capturedballobj.transform.localScale = Vector3.SmoothDamp(capturedballobj.transform.localScale, toscale,ref scalevel, 0.1f);
            // A fixed -0.5 degrees per frame, so spin speed depends on frame rate.
            capturedballobj.transform.Rotate(new Vector3(0f, -0.5f, 0f));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        SphereCollider sp = other.GetComponent<SphereCollider>();
        if (sp != null && !captured)
        {
            capturedballobj = other.gameObject;
            rb = other.gameObject.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            // Kinematic with gravity off stops physics from moving the ball while Update positions
            // it.
            rb.isKinematic = true;
            rb.useGravity = false;
            other.gameObject.transform.rotation = transform.rotation;
            captured = true;
            lscript.StopMachine();

            ParticleSystem ps = lottoparticle1.GetComponent<ParticleSystem>();
            ps.Play();

            if(!Singleton<BallSelection>.Instance.UnlockBallByName(capturedballobj.name))
            {
                Singleton<GameControl>.Instance.AwardLotteryCoins(250);
                Singleton<AnalyticsController>.Instance.CustomEvent_LotteryResult("COINS");
            }
            else {
                Singleton<AnalyticsController>.Instance.CustomEvent_LotteryResult(capturedballobj.name);
            }
        }
    }

    public void SetCaptured(bool bcap)
    {
        captured = bcap;
    }

    public bool GetCaptured()
    {
        return captured;
    }


}
