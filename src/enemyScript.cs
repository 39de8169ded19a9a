/*
 * Moves an enemy forward at the stored speed, turning it by a random 45 to 180 degrees every 2
 * seconds and when it enters a Finish-tagged trigger. Entering a Respawn-tagged trigger moves it
 * to the RespPoint object. A click on a live enemy plays its hit particles, reports the kill to
 * GameController, marks it dead so it stops moving and turning, and destroys it 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyScript : MonoBehaviour
{
    GameController gamecntrl;
    GameObject respPoint;

    bool dead;

    int speed;

    // Start is called before the first frame update
    void Start()
    {
        // With no stored "speed" the enemy walks forward at 1.
        speed = PlayerPrefs.GetInt("speed", 1);
        dead = false;
        gamecntrl = GameObject.Find("GameCntrl").GetComponent<GameController>();
        respPoint = GameObject.Find("RespPoint");

        // Child 0 stays hidden until Die shows it; child 1 holds the particles that play on a
        // click.
        transform.GetChild(0).gameObject.SetActive(false);

        ChangeDirection();
        StartCoroutine("Move");
    }

    // Update is called once per frame
    void Update()
    {
        if(!dead)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("TriggerEnter");
        if (other.gameObject.tag == "Finish")
        {
            ChangeDirection();
        }

        if (other.gameObject.tag == "Respawn")
        {
            gameObject.transform.position = respPoint.transform.position;
        }
    }

    IEnumerator Move()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            ChangeDirection();
        }

        
    }

    private void OnMouseDown()
    {
        if(!dead)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
            // dead is set inside Die, and the coroutine runs up to its first yield at once, so a
            // second click before destruction does not count again.
            StartCoroutine(Die());
        }
    }

    IEnumerator Die()
    {
        gamecntrl.UpdateCount();
        dead = true;
        transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

    void ChangeDirection()
    {
        // The turn is added to the current heading; e.g., 300 plus 90 gives 390, which faces the
        // same way as 30.
        if (!dead)
            transform.eulerAngles += new Vector3(0, Random.Range(45f, 180f), 0);
    }
}
