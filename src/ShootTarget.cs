/*
 * Runs a fire-and-reload cycle for the stored weapon. Start picks the shot sound, animation and
 * magazine size, and Shoot fires one round when ready, then blocks further shots for half a
 * second. A ready Shoot call on an empty magazine starts a 2.2-second reload that refills it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootTarget : MonoBehaviour
{
    public AudioSource coltShoot;
    public AudioSource akShoot;
    public AudioSource uziShoot;
    public AudioSource revolverShoot;
    public AudioSource reloadAudio;
    AudioSource shootAudio;

    int ammoLeft;
    int ammo;

    public Animation colt;
    public Animation ak;
    public Animation uzi;
    public Animation revolver;

    Animation _anim;

    bool _canShoot = true;

    // Start is called before the first frame update
    void Start()
    {
        // Numbers 1, 2, 3 and 5 are handled here; for any other number ammo stays 0 and nothing is
        // assigned.
        switch (PlayerPrefs.GetInt("weapon", 1))
        {
            case 1: // Colt
                shootAudio = coltShoot;
                _anim = colt;
                ammo = 7;
                break;

            case 2: // AK-47
                shootAudio = akShoot;
                _anim = ak;
                ammo = 30;
                break;

            case 3: // uzi
                shootAudio = uziShoot;
                _anim = uzi;
                ammo = 30;
                break;

            case 5: // revolver
                shootAudio = revolverShoot;
                _anim = revolver;
                ammo = 6;
                break;
        }

        ammoLeft = ammo;
    }

    public void Shoot()
    {
        if(_canShoot && ammoLeft > 0)
        {
            _anim.Play();
            ammoLeft -= 1;
            _canShoot = false;
            StartCoroutine("shootDelay");
            shootAudio.Play();
        }

        // The firing branch above has just cleared _canShoot, so a reload starts only on a later
        // ready call; e.g., the Colt fires on 7 calls and the eighth starts the reload.
        if(_canShoot && ammoLeft <= 0)
        {
            _canShoot = false;
            StartCoroutine("Reload");
        }
    }

    IEnumerator Reload()
    {
        reloadAudio.Play();
        yield return new WaitForSeconds(2.2f);

        _canShoot = true;
        ammoLeft = ammo;
    }

    IEnumerator shootDelay()
    {
        yield return new WaitForSeconds(0.5f);
        _canShoot = true;
        // Stopping here cuts off any shot sound still playing when the half-second lock ends.
        shootAudio.Stop();
    }
}
