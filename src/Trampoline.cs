/*
 * Bounces a player who enters the trigger falling faster than 0.1 units per second by calling its
 * Jump.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class Trampoline : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            if(other.GetComponent<Rigidbody2D>().velocity.y < -.1)
                other.GetComponent<Platformer2DUserControl>().Jump();
        }
    }
}
