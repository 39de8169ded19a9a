/*
 * Shows an ad and activates the weapon object for the stored weapon number. Each Shoot call then
 * plays that weapon's muzzle particles and casts a ray from the camera through the mouse position.
 * A hit on a Finish-tagged object spawns a bullet-hit marker at the hit point, turns the turret
 * toward it and counts the hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class RayShooter : MonoBehaviour
{
    Camera _camera;

    public ParticleSystem [] coltFiring;
    public ParticleSystem [] akFiring;
    public ParticleSystem [] uziFiring;
    public ParticleSystem [] revolverFiring;

    public GameObject bulletHit;
    public GameObject[] weapon;
    public GameObject turret;

    int _hitCounter;

    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Show();

        // Stored numbers 1 to 5 map to weapon[0] to weapon[4], and with nothing stored the first
        // weapon is shown; any other number activates none.
        switch (PlayerPrefs.GetInt("weapon", 1))
        {
            case 1:
                weapon[0].SetActive(true);
                break;
            case 2:
                weapon[1].SetActive(true);
                break;
            case 3:
                weapon[2].SetActive(true);
                break;
            case 4:
                weapon[3].SetActive(true);
                break;
            case 5:
                weapon[4].SetActive(true);
                break;
        }
        // The camera comes from this same object, so Shoot casts its ray from this object's
        // Camera.
        _camera = GetComponent<Camera>();
        _hitCounter = 0;
    }

    public void Shoot()
    {
        Vector3 point = Input.mousePosition;

        switch (PlayerPrefs.GetInt("weapon", 1))
        {
            case 1:
                foreach (ParticleSystem coltFire in coltFiring)
                {
                    coltFire.Play();
                }

                break;

            case 2:
                foreach (ParticleSystem akFire in akFiring)
                {
                    akFire.Play();
                }

                break;

            case 3:
                foreach (ParticleSystem uziFire in uziFiring)
                {
                    uziFire.Play();
                }

                break;

            // Number 5 plays the revolverFiring set here.
            case 5:
                foreach (ParticleSystem revolverFire in revolverFiring)
                {
                    revolverFire.Play();
                }

                break;
        }

        // ScreenPointToRay turns the pixel position from Input.mousePosition into a world-space
        // ray starting at this camera.
        Ray ray = _camera.ScreenPointToRay(point);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            Debug.Log("Hit" + hit.point);
            if (hit.transform.gameObject.tag == "Finish")
            {
                GameObject bulletHitObj = Instantiate(bulletHit);
                bulletHitObj.transform.position = hit.point;
                // LookAt points the turret's forward axis at the new marker's position.
                turret.transform.LookAt(bulletHitObj.GetComponent<Transform>());
                _hitCounter++;
                Debug.Log("Hits: " + _hitCounter);
            }
        }
        Debug.Log("Shooting!");
    }

    IEnumerator gamend()
    {
        yield return new WaitForSeconds(1.0f);
        Advertisement.Show();
    }
}
