/*
 * Builds a horizontal conveyor from end and middle tile prefabs, fits its BoxCollider2D and pushes
 * every touching rigidbody left or right by speed times 100 on each physics step. For Left, tiles
 * shift one unit right, the end pieces swap and all child sprites are mirrored.
 */
using UnityEngine;

public class Treadmill : MonoBehaviour {
	
    [SerializeField]
    private TreadmillDirection direction;

    [SerializeField]
    private Transform tile;
    [SerializeField]
    private Transform rightTile;
    [SerializeField]
    private Transform leftTile;
    [SerializeField, Range(3,10)]
    private int width = 3;

    public int Width
    {
        get { return this.width; }
    }

    [SerializeField]
    private float speed;

    // Use this for initialization
    void Start ()
    {
        for(int i = 0; i < width; i ++)
        {
            // The first and last slots get end pieces, which swap for Left, and Left places every
            // tile at i + 1 instead of i: with width 3, tiles sit at x 1 to 3 rather than 0 to 2.
            if(i == 0)
            {
                if(direction == TreadmillDirection.Left)
                        Instantiate(rightTile, transform.position + Vector3.right * (i + 1), Quaternion.identity).parent = transform;
                else
                        Instantiate(leftTile, transform.position + Vector3.right * i, Quaternion.identity).parent = transform;
            }
            else if(i == width - 1)
            {
                if(direction == TreadmillDirection.Left)
                        Instantiate(leftTile, transform.position + Vector3.right * (i + 1), Quaternion.identity).parent = transform;
                else
                        Instantiate(rightTile, transform.position + Vector3.right * (i), Quaternion.identity).parent = transform;
            }
            else
            {
                if(direction == TreadmillDirection.Left)
                        Instantiate(tile, transform.position + Vector3.right * (i + 1), Quaternion.identity).parent = transform;
                else
                        Instantiate(tile, transform.position + Vector3.right * (i), Quaternion.identity).parent = transform;
            }
        }
        if(direction == TreadmillDirection.Left)
        {
            // For width 3 going Left, offset x is (48 - 6 + 8) / 32 = 1.5625 and size x is (96 -
            // 14) / 32 = 2.5625, with height 25/32 at y -13/32; Right uses +6 - 8, giving offset x
            // 1.4375.
            this.GetComponent<BoxCollider2D>().offset = new Vector2(width * 16 - 6 + 8, -13) / 32f;
            this.GetComponent<BoxCollider2D>().size = new Vector2((width * 32) - 6 - 8, 25) / 32f;
        }
        else
        {
            this.GetComponent<BoxCollider2D>().offset = new Vector2(width * 16 + 6 - 8, -13) / 32f;
            this.GetComponent<BoxCollider2D>().size = new Vector2((width * 32) - 6 - 8, 25) / 32f;
        }
        if (direction == TreadmillDirection.Left)
            System.Array.ForEach(GetComponentsInChildren<SpriteRenderer>(), element => element.flipX = true);

    }

    void OnCollisionStay2D(Collision2D coll)
    {
        // Skips contacts without a Rigidbody2D; the force is applied again on every physics step
        // while the contact lasts.
        if(coll.rigidbody != null)
            coll.rigidbody.AddForce(direction == TreadmillDirection.Left ? Vector2.left * 100 * speed : Vector2.right * 100 * speed );
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // The gizmo ignores direction, covering x 0 to width and one unit below the pivot.
        Gizmos.DrawCube(new Vector3(width / 2f,-0.5f,0) + transform.position, new Vector3(width,1,0));
    }
}
