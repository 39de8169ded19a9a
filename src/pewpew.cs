/*
 * Plays the chosen weapon's fire sound and fires a shot on every frame the mouse drags over this
 * object, then stops the sound on release.
 */
using UnityEngine;


public class pewpew : MonoBehaviour
{

    public AudioSource machineGunAutoFire;
    public AudioSource chainsawFire;
    public pewpewRayShooter _rayShooter;
    private AudioSource Fire;

    // Use this for initialization
    void Start()
    {
        // Weapon 6 is used when no choice has been saved.
        switch (PlayerPrefs.GetInt("weapon", 6))
        {
            case 6: Fire = machineGunAutoFire; break;
            case 7: Fire = chainsawFire; break;
            default: break;
        }
    
}

    void OnMouseDrag()
    {
        if (!Fire.isPlaying)
        {
            Fire.Play();
        }
        _rayShooter.Shoot();
    }

    public void OnMouseUp()
    {
        Fire.Stop();
        Debug.Log("No PewPew");
    }
}
