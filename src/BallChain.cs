/*
 * Pins this object to the player, copying the player object's position and rotation every frame.
 */
using UnityEngine;

public class BallChain : MonoBehaviour {


    void Start()
    {

    }


    void Update()
    {
        // Attach chain to player.
        this.transform.position = Singleton<GameControl>.Instance.getPlayerObj().transform.position;
        this.transform.rotation = Singleton<GameControl>.Instance.getPlayerObj().transform.rotation;
    }

}
