/*
 * Drives an on-screen tutorial hint: a three-point LineRenderer from the player toward the next
 * ramp or hole, and an animated finger showing which swipe or tap to make. Update draws hints only
 * while tutorialActive is set, GameControl reports the game started, and the finger is already
 * active, so StartTutorial is what lets hints begin. At most every lineRate seconds drawLines
 * box-casts ahead of the player, picks a ramp and a hole, repositions the line and requests a
 * finger animation through changeFinger. updateFinger then plays that request after a 0.25 second
 * delay, and changeFinger ignores further requests while one is pending.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

public class TutorialController : Singleton<TutorialController>
{
    public GameObject finger;
    /// <summary>
    /// Gates Update, StartTutorial and StopTutorial; when false, Update does nothing, so the line
    /// and finger stay in whatever state they were.
    /// </summary>
    public bool tutorialActive = true;
    private Animator fingeranim;
    private LineRenderer line;
    /// <summary>
    /// Targets found on the previous drawLines pass; a ramp or hole is only hinted when the same
    /// object is found on two passes in a row.
    /// </summary>
    private GameObject currentramp;
    private GameObject currenthole;
    /// <summary>
    /// Set in Start to (speed, 0): texture offset change per second, so with speed -1.5 the line
    /// texture scrolls 1.5 units per second toward negative x.
    /// </summary>
    private Vector2 uvAnimationRate;
    private float fmTimer;
    private int newFinger;
    /// <summary>
    /// Passed to Animator.Play, so they must match state names in the finger's Animator.
    /// </summary>
    private int fmupHash = Animator.StringToHash("FingerMovementUp");
    private int fmdownHash = Animator.StringToHash("FingerMovementDown");
    private int fmrightHash = Animator.StringToHash("FingerMovementRight");
    private int fmleftHash = Animator.StringToHash("FingerMovementLeft");
    private int fmtapHash = Animator.StringToHash("FingerMovementTapping");
    /// <summary>
    /// True while a requested animation waits out its delay in updateFinger.
    /// </summary>
    private bool bFingerChange;
    private Vector3 halfextent = Vector3.zero;
    private float lineTimer;
    private float speed = -1.5f;
    private Vector2 uvOffset = Vector2.zero;
    /// <summary>
    /// drawLines runs at most once per 0.01 seconds, which below 100 frames per second means once
    /// per hinted frame.
    /// </summary>
    private float lineRate = 0.01f;
    /// <summary>
    /// Cleared by turnofffinger; StartTutorial then no longer shows the finger, and because Update
    /// hints only while the finger is active, hints stop too.
    /// </summary>
    private bool fingeron = true;
    void Start()
    {
        fingeranim = finger.GetComponent<Animator>();
        uvAnimationRate = new Vector2(speed, 0);
        line = gameObject.GetComponent<LineRenderer>();
        // Parks all three vertices at z = -100 and disables the line so nothing shows before the
        // first drawLines pass.
        line.SetVertexCount(3);
        line.SetWidth(0.6f, 0.6f);
        Vector3 cachepos = new Vector3(0, 0, -100);
        line.SetPosition(0, cachepos);
        line.SetPosition(1, cachepos);
        line.SetPosition(2, cachepos);
        line.enabled = false;
        finger.SetActive(false);
    }
    void Update()
    {
        if (tutorialActive)
        {
            if (Singleton<GameControl>.Instance.started)
            {
                if (finger.activeSelf)
                {
                    // Hints run only below difficulty 2, outside trial mode and below altitude
                    // 100; otherwise the line and finger are hidden.
                    if (Singleton<GameControl>.Instance.getDifficulty() < 2 && !Singleton<GameControl>.Instance.getIsTrialMode() && Singleton<GameControl>.Instance.getAltitude() < 100)
                    {
                        // lineTimer counts down by frame time and is reset to lineRate when
                        // drawLines runs.
                        lineTimer -= Time.deltaTime;
                        if (lineTimer < 0)
                        {
                            lineTimer = lineRate;
                            drawLines();
                        }
                        updateFinger();
                    }
                    else
                    {
                        if (line.enabled)
                        {
                            line.enabled = false;
                        }
                        if (finger.activeSelf)
                        {
                            finger.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                if (line.enabled)
                {
                    line.enabled = false;
                }
                if (finger.activeSelf)
                {
                    finger.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Hides only the finger, and does nothing when the tutorial is off or in trial mode.
    /// </summary>
    public void StopTutorial()
    {
        if (!tutorialActive)
        {
            return;
        }
        if (Singleton<GameControl>.Instance.getIsTrialMode())
        {
            return;
        }
        finger.SetActive(false);
    }

    /// <summary>
    /// Shows the finger unless the tutorial is off, trial mode is on, or turnofffinger has been
    /// called.
    /// </summary>
    public void StartTutorial()
    {
        if (!tutorialActive)
        {
            return;
        }
        if (Singleton<GameControl>.Instance.getIsTrialMode())
        {
            return;
        }
        if (fingeron)
        {
            finger.SetActive(true);
        }
    }
    public bool GetActive()
    {
        return tutorialActive;
    }
    public void turnofffinger()
    {
        fingeron = false;
    }
    void drawLines()
    {
        RaycastHit[] hits = null;
        // The cast starts at the player's z but at fixed x 0 and y 4.5; with half extents (3, 4.5,
        // 5) it covers x -3..3 and y 0..9 and sweeps 60 units along +z.
        Vector3 castpos = Singleton<GameControl>.Instance.getPlayerObj().transform.position;
        castpos.x = 0;
        castpos.y = 4.5f;
        int layer_mask2 = 1 << 8;
        int layer_mask3 = 1 << 9;
        int layer_mask4 = 1 << 10;
        // Includes every layer except 8, 9 and 10; QueryTriggerInteraction.Collide also reports
        // triggers, which the hole search below relies on.
        int layer_mask = ~(layer_mask2 | layer_mask3 | layer_mask4);
        halfextent.x = 3;
        halfextent.y = 4.5f;
        halfextent.z = 5;
        hits = Physics.BoxCastAll(castpos, halfextent, Vector3.forward, Quaternion.identity, 60, layer_mask, QueryTriggerInteraction.Collide);
        GameObject tramp = null;
        GameObject thole = null;
        // For each kind, the first matching hit in the returned array is kept.
        foreach (RaycastHit Hit in hits)
        {

            // Non-trigger colliders whose names contain "SR", "MR" or "LR" count as ramps; trigger
            // colliders whose names contain "wlbcy" count as holes.
            if (Hit.collider.isTrigger == false)
            {
                if (tramp == null)
                {
                    if (Hit.collider.name.Contains("SR") || Hit.collider.name.Contains("MR") || Hit.collider.name.Contains("LR"))
                    {
                        tramp = Hit.collider.gameObject;
                    }
                }
            }
            else
            {
                if (thole == null)
                {
                    if (Hit.collider.name.Contains("wlbcy"))
                    {
                        thole = Hit.collider.gameObject;
                    }
                }
            }
        }
        line.enabled = true;

        // All vertices reset to the player so no vertex from an earlier pass lingers.
        Vector3 playerpos = Singleton<GameControl>.Instance.getPlayerObj().transform.position;
        line.SetPosition(0, playerpos);
        line.SetPosition(1, playerpos);
        line.SetPosition(2, playerpos);
        // Vertices 1 and 2 both go to the ramp; the hole branch below may move vertex 2 to extend
        // the line past it.
        if (currentramp == tramp && currentramp != null)
        {
            if (!finger.activeSelf)
            {
                finger.SetActive(true);
            }
            line.SetPosition(0, playerpos);
            line.SetPosition(1, currentramp.transform.position);
            line.SetPosition(2, currentramp.transform.position);
            // Horizontal offset beyond 1 unit wins over vertical: xdiff -1.5 with ydiff 3 gives
            // left; xdiff 0.5 with ydiff -2.5 gives down; within ±1 and ±2 gives tap.
            float xdiff = currentramp.transform.position.x - playerpos.x;
            float ydiff = currentramp.transform.position.y - playerpos.y;
            if (xdiff < -1.0f)
            {
                changeFinger(fmleftHash);
            }
            else if (xdiff > 1.0f)
            {
                changeFinger(fmrightHash);
            }
            else if (ydiff < -2.0f)
            {
                changeFinger(fmdownHash);
            }
            else if (ydiff > 2.0f)
            {
                changeFinger(fmupHash);
            }
            else
            {
                changeFinger(fmtapHash);
            }
        }
        // Stored only after the comparison above, so the next pass compares against this pass's
        // ramp.
        currentramp = tramp;
        //finger down = target is lower
        //finger up = target is higher
        //finger left or right = side ramps
        //finger tap = everything else
        if (currenthole == thole && currenthole != null)
        {
            if (!finger.activeSelf)
            {
                finger.SetActive(true);
            }
            // Hole point is the transform position offset by the BoxCollider's local center.
            BoxCollider myhole = currenthole.GetComponent<BoxCollider>();
            Vector3 hlpos = currenthole.transform.position + myhole.center;
            //if no ramp
            if (currentramp == null)
            {
                // With no ramp the line points straight at the hole until the hole is within 1.5
                // units ahead in z, then hides.
                if (hlpos.z - playerpos.z > 1.5f)
                {
                    line.SetPosition(1, hlpos);
                    line.SetPosition(2, hlpos);
                }
                else
                {
                    line.enabled = false;
                }
                // More than 0.5 below gives down, between 0.5 and 3 above gives up, anything else
                // gives tap, so a hole 4 units above gives tap.
                float holediffy = hlpos.y - playerpos.y;
                if (holediffy < -0.5f)
                {
                    changeFinger(fmdownHash);
                }
                else if (holediffy > 0.5f && holediffy < 3.0f)
                {
                    changeFinger(fmupHash);
                }
                else
                {
                    changeFinger(fmtapHash);
                }
            }
            else if (currentramp.transform.position.z > currenthole.transform.position.z)
            {
                //there is a ramp but the hole comes first
                if (hlpos.z - playerpos.z > 1.5f)
                {
                    // Ramp lies beyond the hole: the line targets the hole alone and the finger
                    // keeps what the ramp branch requested.
                    line.SetPosition(1, hlpos);
                    line.SetPosition(2, hlpos);
                }
                else
                {
                    line.enabled = false;
                }

            }
            else if (currentramp.transform.position.z < playerpos.z)
            {
                // Ramp already behind the player, so the line goes straight to the hole.
                line.SetPosition(1, hlpos);
                line.SetPosition(2, hlpos);
            }
            else
            {
                //the ramp comes before the hole
                line.SetPosition(2, hlpos);
            }
            //if you have passed
            if (playerpos.z > currenthole.transform.position.z)
            {
                // Once the player's z passes the hole's transform z, the line is hidden.
                line.enabled = false;
            }
        }
        // Stored after the comparison, as with currentramp.
        currenthole = thole;
        // Above height 12 the line is hidden whatever the targets.
        if (playerpos.y > 12)
        {
            line.enabled = false;
        }
        // With no target the finger asks for down above height 12 and tap below, and no line is
        // shown.
        if (currenthole == null && currentramp == null)
        {
            if (playerpos.y > 12)
            {
                changeFinger(fmdownHash);
            }
            else
            {
                changeFinger(fmtapHash);
            }
            line.enabled = false;
        }
        if (line.enabled)
        {
            // Scrolls the texture of the line's first material by the frame time each pass while
            // the line is visible.
            uvOffset += (uvAnimationRate * Time.deltaTime);
            line.materials[0].SetTextureOffset("_MainTex", uvOffset);
        }
    }
    /// <summary>
    /// Accepts a request only when none is pending, and restarts the delay timer.
    /// </summary>
    void changeFinger(int animHash)
    {
        if (bFingerChange == false)
        {
            bFingerChange = true;
            newFinger = animHash;
            fmTimer = 0;
        }
    }
    void updateFinger()
    {
        if (bFingerChange)
        {
            fmTimer += Time.deltaTime;
            // A request made at time 0 plays on the first frame whose accumulated time exceeds
            // 0.25 seconds.
            if (fmTimer > 0.25f)
            {
                fmTimer = 0;
                fingeranim.Play(newFinger);
                bFingerChange = false;
            }
        }
    }
    void FireLineParticle(GameObject fobj, GameObject tobj)
    {
    }
}
