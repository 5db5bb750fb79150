using UnityEngine;


/// <summary>
/// Holds a reference object and an offset, both serialized for the Inspector; Start and Update do
/// nothing.
/// </summary>
public class ReferencePosition : MonoBehaviour
{
	//============================
	// Properties
	//============================
    public GameObject referenceobject;
    public Vector3 offset = new Vector3(0, 0, 0);
    

	// Use this for initialization
	void Start () {
		
	}//End Start()
	
	
	// Update is called once per frame
	void Update () 
	{
        
    }//End Update()
}
