/*
 * Gives a pooled freeze ray a short life: each enable turns its collider back on, and 0.12 seconds
 * later the collider is switched off and the object deactivated for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyFreeze : MonoBehaviour
{

    [TextArea(6, 10)]
    public string scriptDescription = "Disables the freeze ray after a set time limit. The ray is then repositioned and re-enabled once they are needed again, from the pooling system.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

    public Collider freezeCollider;

    void OnEnable()
    {
        if (!freezeCollider.enabled) freezeCollider.enabled = true;
        StartCoroutine("DestroyAfterTime");
    }

    void OnDisable()
    {
        CancelInvoke();

    }

    IEnumerator DestroyAfterTime()
    {
        yield return new WaitForSeconds(0.12f);
        // Turning the collider off before deactivating stops hits at once, and OnEnable switches
        // it back on.
        freezeCollider.enabled = false;
        gameObject.SetActive(false);
    }
}
