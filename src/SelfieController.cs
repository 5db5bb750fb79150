/*
 * Shows the default webcam feed on this object's renderer: Start creates a WebCamTexture, sets it
 * as the material's main texture and starts capture, and OnDestroy stops it.
 */
using UnityEngine;
using UnityEngine.UI;


public class SelfieController : MonoBehaviour {


    private WebCamTexture wcTexture;
    private Renderer wcRenderer;
    // Use this for initialization
    void Start () {

        wcTexture = new WebCamTexture();
        wcRenderer = GetComponent<Renderer>();

        wcRenderer.material.mainTexture = wcTexture;

        wcTexture.Play();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy () {
        if (wcTexture != null)
        {
            wcTexture.Stop();
        }
    }
}
