/*
 * Gives an object a distance-based sound while the main camera is near it, selected by its
 * proximity type. Each frame Update measures the distance to Camera.main and turns it into a
 * volume and a left/right pan. The first time the camera comes within playrange, it asks the
 * MusicController singleton for a channel. After that, while still in range, it replays the
 * channel and pushes the volume and pan to it.
 */
using UnityEngine;


public class ProximitySound : MonoBehaviour
{
	//============================
	// Properties
	//============================
    public enum proximitytype
    {
        none,
        fire,
        smallvehicle, mediumvehicle, largevehicle,
    }

    public proximitytype type = proximitytype.none;
    public float playrange = 40;
    /// <summary>
    /// -1 means no channel has been requested yet. Once playSFX returns an index it is kept for the
    /// life of the component and is never reset to -1.
    /// </summary>
    private int channelindex = -1;

	// Use this for initialization
	void Start () {
		
	}//End Start()
	
	
	// Update is called once per frame
	void Update () {
        // The default type none makes the component do nothing, so a sound only plays once a type
        // is set.
        if(type!= proximitytype.none)
        {
            float fDistance = Vector3.Distance(transform.position, Camera.main.transform.position);

            // Volume falls off linearly to zero at playrange. With playrange 40 and a distance of
            // 10 it is 1 - 10/40 = 0.75, and at 40 or beyond it clamps to 0.
            float fVolume = Mathf.Clamp(1.0f - (1.0f / playrange) * fDistance, 0.0f, 1.0f);

            // Outside the camera's clip range the sound is muted, even when within playrange.
            if(fDistance> Camera.main.farClipPlane)
            {
                fVolume = 0.0f;
            }
            if(fDistance < Camera.main.nearClipPlane)
            {
                fVolume = 0.0f;
            }

            // Out of range nothing is sent to the channel, so it keeps the volume and pan it was
            // last given.
            if(fDistance < playrange)
            {
                switch(type)
                {
                    case proximitytype.fire:
                        {
                            // Requesting a channel only when none is held keeps each component to
                            // a single channel.
                            if(channelindex == -1)
                            {
                                channelindex = Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.fire, false);
                            }
                        }break;
                    case proximitytype.smallvehicle:
                        {
                            if (channelindex == -1)
                            {
                                channelindex = Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.smallv, false);
                            }
                        }
                        break;
                    case proximitytype.mediumvehicle:
                        {
                            if (channelindex == -1)
                            {
                                channelindex = Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.mediumv, false);
                            }
                        }
                        break;
                    case proximitytype.largevehicle:
                        {
                            if (channelindex == -1)
                            {
                                channelindex = Singleton<MusicController>.Instance.playSFX(MusicController.sfxtype.largev, false);
                            }
                        }
                        break;
                }

                // Skipped when the type matched no case and no channel was obtained.
                if(channelindex != -1)
                {
                    Singleton<MusicController>.Instance.playClip(channelindex);
                    Singleton<MusicController>.Instance.setVolume(channelindex, fVolume);

                    float x = transform.position.x - Camera.main.transform.position.x;
                    // Pan comes from the horizontal world-space offset only, scaled by the same
                    // playrange. With playrange 40, an object 20 units right of the camera pans to
                    // 0.5, and 40 or more units pans fully to 1.
                    float fPan = Mathf.Clamp((1.0f / playrange) * x, -1.0f, 1.0f);
                    Singleton<MusicController>.Instance.setPan(channelindex, fPan);
                }
            }
           
        }
        
    }//End Update()
}
