/*
 * Turns pointer drags into shots. On each drag frame, pewpew calls Shoot, which plays the selected
 * weapon's particles and casts a camera ray through the mouse position. When the ray hits a
 * Finish-tagged object, Shoot spawns an impact parented to the target and aims the turret at it.
 * Hits are counted, and the end sequence stops the sound, explodes and hides the target, then
 * shows the end panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class pewpewRayShooter : MonoBehaviour
{

    private Camera _camera;

    public ParticleSystem[] machineGunFiring;

    public ParticleSystem[] chainSawFiring;

    public ParticleSystem fire1;
    public ParticleSystem fire2;
    public ParticleSystem explosion;

    public GameObject bulletHit;

    public pewpew pewpew;

    public GameObject iphone;
    public AudioSource boom;
    int _hitCounter;

    public GameObject[] weapon;
    public GameObject turret;


    public GameObject gameEnd_panel;
    public GameObject gameEnd_text;

    // Use this for initialization
    void Start()
    {


        Advertisement.Show();

        // The ray is cast from the camera on this same object, so the script must sit on a Camera.
        _camera = GetComponent<Camera>();
        _hitCounter = 0;

        switch (PlayerPrefs.GetInt("weapon", 6))
        {
            case 6: weapon[0].SetActive(true); break;
            case 7: weapon[1].SetActive(true); break;
        }

    }

    public void Shoot()
    {
        Vector3 point = Input.mousePosition;

        switch (PlayerPrefs.GetInt("weapon", 6))
        {
            case 6:
                foreach (ParticleSystem fire in machineGunFiring)
                {
                    fire.Play();
                }
                break;
            case 7:
                foreach (ParticleSystem fire in chainSawFiring)
                {
                    fire.Play();
                }
                break;
            default:

                break;

        }



        Ray ray = _camera.ScreenPointToRay(point);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            Debug.Log("Hit" + hit.point);


            if (hit.transform.gameObject.tag == "Finish")
            {

                // With no stored weapon this reads 0, not 6, so it takes the same branch as the
                // default weapon.
                if (PlayerPrefs.GetInt("weapon") != 7)
                {
                    GameObject hitFX = Instantiate(bulletHit);
                    hitFX.transform.position = hit.point;

                    hitFX.transform.SetParent(this.iphone.GetComponent<Transform>());
                    turret.transform.LookAt(hitFX.GetComponent<Transform>());
                }
                else
                {
                    GameObject hitFX = Instantiate(bulletHit);
                    // The weapon 7 impact keeps its parent object but hides and disables its first
                    // child's mesh and collider.
                    hitFX.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                    hitFX.transform.GetChild(0).GetComponent<MeshCollider>().enabled = false;
                    hitFX.transform.GetChild(0).gameObject.SetActive(false);
                    hitFX.transform.position = hit.point;

                    hitFX.transform.SetParent(this.iphone.GetComponent<Transform>());
                    turret.transform.LookAt(hitFX.GetComponent<Transform>());
                }

                _hitCounter++;
                Debug.Log("Hits: " + _hitCounter);

                // Because these checks use equality on a rising counter, each threshold fires only
                // once: on the 5th, 20th and 40th hit. The 5th hit ends the game 15 seconds later,
                // whatever hits follow.
                if (_hitCounter == 5)
                {
                    StartCoroutine("autoend");
                }


                if (_hitCounter == 20)
                {
                    fire1.Play();
                }

                if (_hitCounter == 40)
                {
                    fire2.Play();
                }
            }

        }
        Debug.Log("Shooting!");

    }

    IEnumerator autoend()
    {
        yield return new WaitForSeconds(15);

        StartCoroutine("gamend");
    }

    IEnumerator gamend()
    {
        // Stops the fire sound as a mouse release would, since a drag may still be in progress.
        pewpew.OnMouseUp();
        explosion.Play();
        iphone.SetActive(false);
        boom.Play();
        yield return new WaitForSeconds(1);

        gameEnd_panel.SetActive(true);
        gameEnd_text.SetActive(true);
        Advertisement.Show();
    }


}
