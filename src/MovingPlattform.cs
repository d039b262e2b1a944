/*
 * Moves a platform back and forth along one axis between two whole-unit offsets from its start
 * position, can lay out rail pieces along that path, and draws the path as editor gizmos.
 * FixedUpdate reverses the heading once the platform passes either end. In horizontal mode it also
 * shifts each body touching the platform by the same step so they ride along, and the collision
 * callbacks fill and empty that list. Trigger sets a speed and records the current heading so
 * that, unless looped, FixedUpdate halts the platform after two reversals. Plattform's Width and
 * Height, when present, lengthen the rails and gizmos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlattform : MonoBehaviour
{

    [SerializeField]
    private bool looped;
    [SerializeField]
    private MoveDirection direction;
    /// <summary>
    /// Point1 is the distance from origin toward the left (horizontal) or up (vertical); Point2 is
    /// the distance toward the right or down.
    /// </summary>
    [Range(0, 15)]
    [SerializeField]
    private int Point1 = 1;
    [SerializeField]
    [Range(0, 15)]
    private int Point2 = 1;
    /// <summary>
    /// Captured once in Start, so both end bounds stay fixed while the platform moves.
    /// </summary>
    private Vector3 origin;
    /// <summary>
    /// True means heading toward the Point1 end (left or up).
    /// </summary>
    [SerializeField]
    private bool toPoint1;
    [SerializeField]
    private float Speed;
    [SerializeField]
    private bool visualize;

    [SerializeField]
    private Transform railHLeft;
    [SerializeField]
    private Transform railHCenter;
    [SerializeField]
    private Transform railHRight;
    [SerializeField]
    private Transform railVTop;
    [SerializeField]
    private Transform railVCenter;
    [SerializeField]
    private Transform railVBottom;

    /// <summary>
    /// Heading recorded by Trigger and compared later to detect the return trip.
    /// </summary>
    private bool triggerInstantToPoint1;
    private bool triggerFirstDirChange;

    private bool isTriggered;

    /// <summary>
    /// Transforms carried by a horizontal platform, each moved by the platform's per-step offset.
    /// </summary>
    List<Transform> otherRigidbodies = new List<Transform>();
    // Use this for initialization
    void Start()
    {
        origin = transform.position;
        otherRigidbodies = new List<Transform>();
        if (visualize)
        {
            Transform railHolder = new GameObject("DesignHolder for " + gameObject.name).transform;
            // Without a Plattform the width is 0 but the height is 1, so a vertical rail still
            // reaches one tile past Point2.
            int width = GetComponent<Plattform>() != null ? GetComponent<Plattform>().Width : 0;
            int height = GetComponent<Plattform>() != null ? GetComponent<Plattform>().Height : 1;
            if (direction == MoveDirection.horizontal)
            {
                // Tiles run from -Point1 to Point2+width-1 with caps at both ends; Point1=2,
                // Point2=3 and width=1 give a left cap at -2, centre pieces at -1..2 and a right
                // cap at 3.
                for (int i = -Point1; i < Point2 + width; i++)
                {
                    if (i == -Point1)
                    {
                        Instantiate(railHLeft, origin + Vector3.right * i, Quaternion.identity).parent = railHolder;
                    }
                    else if (i == Point2 + width - 1)
                    {
                        Instantiate(railHRight, origin + Vector3.right * i, Quaternion.identity).parent = railHolder;
                    }
                    else
                    {
                        Instantiate(railHCenter, origin + Vector3.right * i, Quaternion.identity).parent = railHolder;
                    }
                }
            }
            else
            {
                // The index grows downward, so the cap at -Point1 sits above origin.
                for (int i = -Point1; i < Point2 + height; i++)
                {
                    if (i == -Point1)
                    {
                        Instantiate(railVTop, origin + Vector3.down * i, Quaternion.identity).parent = railHolder;
                    }
                    else if (i == Point2 + height - 1)
                    {
                        Instantiate(railVBottom, origin + Vector3.down * i, Quaternion.identity).parent = railHolder;
                    }
                    else
                    {
                        Instantiate(railVCenter, origin + Vector3.down * i, Quaternion.identity).parent = railHolder;
                    }
                }
            }
            // Moves the rails one unit along z, onto a different depth from the platform.
            railHolder.position += Vector3.forward;
        }
    }
    void FixedUpdate()
    {
        if (direction == MoveDirection.horizontal)
        {
            // The heading flips only after a bound is passed, so the platform can overshoot by up
            // to one step.
            if (transform.position.x > (origin + Vector3.right * Point2).x)
            {
                toPoint1 = !toPoint1;
                if (isTriggered)
                {
                    triggerFirstDirChange = true;
                }
            }
            if (transform.position.x < (origin + Vector3.left * Point1).x)
            {
                toPoint1 = !toPoint1;
                if (isTriggered)
                {
                    triggerFirstDirChange = true;
                }
            }
            transform.Translate(toPoint1 ? Vector3.left * Time.deltaTime * Speed : Vector3.right * Time.deltaTime * Speed);
            for (int i = 0; i < otherRigidbodies.Count; i++)
            {
                // Riders get the same world-space delta instead of being parented.
                otherRigidbodies[i].position += toPoint1 ? Vector3.left * Time.deltaTime * Speed : Vector3.right * Time.deltaTime * Speed;
            }
        }
        else
        {
            if (transform.position.y < (origin + Vector3.down * Point2).y)
            {
                toPoint1 = !toPoint1;
                if (isTriggered)
                {
                    triggerFirstDirChange = true;
                }
            }
            if (transform.position.y > (origin + Vector3.up * Point1).y)
            {
                toPoint1 = !toPoint1;
                if (isTriggered)
                {
                    triggerFirstDirChange = true;
                }
            }
            transform.Translate(toPoint1 ? Vector3.up * Time.deltaTime * Speed : Vector3.down * Time.deltaTime * Speed);

        }

        // Stops only when a reversal has happened and the heading again matches the one recorded
        // by Trigger, which is after the second reversal. Triggered while heading right: it flips
        // at the right end and keeps going, flips again at the left end, and Speed drops to 0 near
        // the Point1 end.
        if (triggerInstantToPoint1 == toPoint1 && triggerFirstDirChange && !looped && isTriggered)
        {
            Speed = 0;
            isTriggered = false;
        }

    }
    /// <summary>
    /// Only horizontal platforms collect riders; vertical movement carries nothing.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (direction == MoveDirection.horizontal)
        {
            // Every horizontal collision is added; only players are hooked to drop off when killed.
            otherRigidbodies.Add(coll.transform);
            if (coll.gameObject.GetComponent<Player>() != null)
                coll.gameObject.GetComponent<Player>().killed += MovingPlattform_killed;
        }
    }

    /// <summary>
    /// The sender is cast to GameObject, so the killed event must pass the player's GameObject;
    /// removing it stops a dead player from being carried.
    /// </summary>
    void MovingPlattform_killed(object sender, EventArgs e)
    {
        otherRigidbodies.Remove(((GameObject)sender).transform);
    }


    void OnCollisionExit2D(Collision2D coll)
    {
        // Unsubscribing here pairs with the subscription made on enter.
        if (coll.transform != null && direction == MoveDirection.horizontal)
        {
            otherRigidbodies.Remove(coll.transform);
            if (coll.gameObject.GetComponent<Player>() != null)
                coll.gameObject.GetComponent<Player>().killed -= MovingPlattform_killed;
        }
    }
    void OnDrawGizmos()
    {
        Vector3 origin = transform.position;
        int width = 0;
        int height = 1;
        if (GetComponent<Plattform>() != null)
        {
            width = GetComponent<Plattform>().Width;
            height = GetComponent<Plattform>().Height;
        }

        // In play mode the platform has moved, so the stored start position keeps the drawn path
        // in place.
        if (Application.isPlaying)
            origin = this.origin;

        if (direction == MoveDirection.horizontal)
        {
            // The right end is shifted by width so the line spans the platform's full length at
            // that end.
            Gizmos.DrawLine(origin + Vector3.left * Point1 + new Vector3(0.5f, -0.5f), origin + Vector3.right * Point2 + new Vector3(-0.5f + width, -0.5f));
            Gizmos.DrawWireSphere(origin + Vector3.left * Point1 + new Vector3(0.5f, -0.5f), 0.2f);
            Gizmos.DrawWireSphere(origin + Vector3.right * Point2 + new Vector3(-0.5f + width, -0.5f), 0.2f);
        }
        else
        {

            Gizmos.DrawLine(origin + Vector3.up * Point1 + new Vector3(0.5f, -0.5f), origin + Vector3.down * Point2 + new Vector3(0.5f, 0.5f - height));
            Gizmos.DrawWireSphere(origin + Vector3.up * Point1 + new Vector3(0.5f, -0.5f), 0.2f);
            Gizmos.DrawWireSphere(origin + Vector3.down * Point2 + new Vector3(0.5f, 0.5f - height), 0.2f);
        }

    }

    /// <summary>
    /// Resets the reversal flag, so triggering again mid-trip restarts the count from the current
    /// heading.
    /// </summary>
    public void Trigger(float speed)
    {
        triggerInstantToPoint1 = toPoint1;
        triggerFirstDirChange = false;
        Speed = speed;
        isTriggered = true;
    }
}
