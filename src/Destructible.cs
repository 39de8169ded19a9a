/*
 * Turns a clicked object into its destroyed version when the referenced Shooting component is
 * ready, puts the debris under the same parent, scales it by tag, reports the shot and removes the
 * clicked object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Destructible : MonoBehaviour
{
    public Shooting _shooting;
    public GameObject destroyedVersion;
    public GameObject destroyedObj;

    private void OnMouseDown()
    {
        if (_shooting._canShoot)
        {
            // Show destroyed version
            destroyedObj = Instantiate(destroyedVersion, transform.position, transform.rotation);
            destroyedObj.transform.SetParent(gameObject.transform.parent);

            // Only bottle-tagged objects report true, which Shooting counts as a bottle hit.
            if (gameObject.tag == "bottle")
            {
                destroyedObj.transform.localScale = new Vector3(300, 300, 300);
                _shooting.Shoot(true);
            }
            else
            {
                destroyedObj.transform.localScale = new Vector3(100, 100, 100);
                _shooting.Shoot(false);
            }
            Destroy(gameObject);
        }
    }
}
