/*
 * Tracks whether a player is on this platform. Each trigger contact with a Player-tagged collider
 * re-arms a one-second timer, and FixedUpdate clears the flag once it runs out.
 */
using UnityEngine;

public class WippePlatform : MonoBehaviour
{
    public bool hasPlayer;

    float removehasPlayer;

    private void FixedUpdate()
    {
        if (removehasPlayer <= 0)
        {
            hasPlayer = false;
        }
        removehasPlayer -= Time.deltaTime;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            removehasPlayer = 1;
            hasPlayer = true;
        }
    }
}
