using UnityEngine;


public class PlayerParticles : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}//End Start()
	
	
	// Update is called once per frame
	void Update () {
		// Only position is copied from the player object each frame; rotation and scale stay as
		// they are.
		transform.position = Singleton<GameControl>.Instance.playerobj.transform.position;
	}//End Update()
}
