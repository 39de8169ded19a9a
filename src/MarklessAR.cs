using UnityEngine;

public class MarklessAR : MonoBehaviour
{
    public WebCamTexture cam;

    // Opens the device camera for the AR view.
    void Start()
    {
        cam = new WebCamTexture();
        cam.Play();
    }
}
