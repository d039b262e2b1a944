/*
 * Counts time each frame and fires the Animator's "Snap" trigger on a timer; any collider tagged
 * Player that enters its trigger has Kill called on it.
 */
using UnityEngine;

public class DeathTrap : MonoBehaviour {
    public Transform leftTrap;
    public Transform rightTrap;

    public float idleTime;

    Animator animator;
    [SerializeField]
    float passedtime = 1;
    // Use this for initialization
    void Start() {
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update() {
        passedtime += Time.deltaTime;
        if (passedtime >= idleTime) {
            // Subtracting an extra 2.2 seconds pushes the count below zero, so later snaps are
            // idleTime + 2.2 seconds apart; with idleTime 3 and passedtime 3.01, it drops to
            // -2.19.
            passedtime -= idleTime + 2.2f;
            animator.SetTrigger("Snap");
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            other.GetComponent<Player>().Kill();
        }
    }
}
