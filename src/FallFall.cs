/*
 * Drops the object when Activate is called, and on the first collision during that fall freezes
 * it, spawns a particle lasting 2 seconds and then moves it back up each physics step to its local
 * origin.
 */
using UnityEngine;

public class FallFall : MonoBehaviour {
    bool isFalling;

    [SerializeField]
    float speed = 1;

    Rigidbody2D rigidbody;

    bool accending;

    [SerializeField]
    Transform FallFallParticle;
    // Use this for initialization
    void Start () {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate () {
        
        if (!isFalling)
            return;

        if (accending) {
            print("accending");
            if (transform.localPosition.y != 0) {
                // Rises by speed units per second while the next step stays below local y 0, then
                // snaps exactly to zero, which ends the cycle in the else branch.
                if (transform.localPosition.y + 1 * Time.deltaTime * speed<0)
                    transform.localPosition += Vector3.up * Time.deltaTime * speed;
                else
                    transform.localPosition = Vector3.zero;
            }
            else {
                isFalling = false;
                accending = false;
            }
            // Freezing every axis keeps physics from moving the body while the position is set
            // directly.
            rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        rigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        // A collision starts the rise only if a fall is in progress.
        accending = isFalling;

        var particle = Instantiate(FallFallParticle);
        particle.position= transform.position;
        Destroy(particle.gameObject, 2);
    }

    public void Activate() {
        print("Activate");
        isFalling = true;
        // During the fall only vertical motion is allowed, so the object drops straight down.
        rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        rigidbody.AddForce(Vector2.down);
    }
}
