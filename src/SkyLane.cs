/*
 * While the game has started and is neither on hold nor in trial mode, moves this object each
 * frame to the player's height, keeping its own x and z. Below an altitude of 250 it is pinned at
 * 250 instead.
 */
using UnityEngine;
using UnityEngine.UI;




public class SkyLane : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (!Singleton<GameControl>.Instance.started || Singleton<GameControl>.Instance.isOnHold() || Singleton<GameControl>.Instance.getIsTrialMode())
        {
            return;
        }



        Vector3 tmppos = Singleton<GameControl>.Instance.getPlayerObj().transform.position;
        tmppos.x = transform.position.x;
        tmppos.z = transform.position.z;
        if (Singleton<GameControl>.Instance.getAltitude() < 250f)
        {
            tmppos.y = 250f;
        }
        else
        {
            // Squared distance under 32 means within about 5.66 units, and the x gap must be under
            // 0.1. The bonus fires on every frame this holds.
            if ((Singleton<GameControl>.Instance.getPlayerObj().transform.position - (transform.position)).sqrMagnitude < 32f)
            {
                float hordif = (Singleton<GameControl>.Instance.getPlayerObj().transform.position.x - transform.position.x);
            
                if (hordif > -0.1f && hordif < 0.1f)
                {
                    Singleton<SpaceControl>.Instance.increaseBonus(1);
                    Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.spacecollect, false);
                }
            }
        }
        transform.position = tmppos;



    }
}
