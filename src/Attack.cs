/*
 * Spawns a projectile at a local offset from this object and launches it. Prefabs tagged
 * TrippleWaterBalloon, W4 or DBW12 are split into their children, and each child is launched on
 * its own.
 */
using UnityEngine;

public class Attack : MonoBehaviour
{
    public GameObject projectileToUse;
    public Vector3 spawnPoint;
    public float speed;
    public Vector3 dir;
    public AudioClip audioToPlay;

    public void ThrowWaterBalloons()
    {
        //play audio
        if (SoundManager.instance != null)
            SoundManager.instance.PlayAudio(audioToPlay);


        Vector3 offset = transform.TransformPoint(spawnPoint);

        GameObject go = (GameObject)Instantiate(projectileToUse, offset,Quaternion.identity);
 
        if (go.tag == "TrippleWaterBalloon" || go.tag=="W4" || go.tag=="DBW12")
        {
            Multiply( go);
        }

        else
        {
            // Keeps the thrower's own colliders from hitting the new projectile.
            if (go.collider.enabled && transform.root.collider.enabled)
                Physics.IgnoreCollision(go.collider, transform.root.collider);

            if (transform.collider != null && transform.collider.enabled && go.collider.enabled)
                Physics.IgnoreCollision(go.collider, transform.collider);

            go.rigidbody.AddRelativeForce(dir * speed);
        }
    }
  
    void Multiply(GameObject go)
    {
        int c = go.transform.childCount;
        for (int i = 0; i < c;i++ )
        {
            // Takes index 0 on every pass: unparenting removes the child from the list, so the
            // next child moves up. The count is read before the loop starts.
            Transform child = go.transform.GetChild(0);
            child.parent = null;
            child.rigidbody.AddRelativeForce(dir * speed);
            //ignore ccolider
            Physics.IgnoreCollision(child.collider, transform.root.collider);
        }
        // The emptied parent is then destroyed.
        Destroy(go);

    }
}
