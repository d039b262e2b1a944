/*
 * Fills a width-by-height grid with randomly picked tile prefabs, growing right and down from the
 * object's position, then fits its BoxCollider2D to that grid; the gizmo draws the same rectangle.
 */
using UnityEngine;

public class Plattform : MonoBehaviour
{
    [SerializeField]
    private Transform[] tile;
    [SerializeField, Range(1, 50)]
    private int width = 3;
    [SerializeField, Range(1, 50)]
    private int height = 1;

    public int Width
    {
        get {
            return this.width;
        }
    }

    public int Height
    {
        get {
            return this.height;
        }
    }

    // Use this for initialization
    void Start()
    {
        for(int j = 0; j < width; j++)
        {
            for (int i = 0; i < height; i++)
            {
                Instantiate(tile[Random.Range(0, tile.Length)], transform.position + Vector3.right * j + Vector3.down * i, Quaternion.identity).parent = transform;
            }
        }
        // For width 3 and height 1 this gives offset (1.5, -0.5) and size (3, 1), so the box
        // covers the grid whose top-left corner is the pivot.
        this.GetComponent<BoxCollider2D>().offset = new Vector2(width / 2f, (-height / 2f));
        this.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;
        Gizmos.DrawCube(new Vector3(width / 2f, -height / 2f, 0) + transform.position, new Vector3(width, height, 0));
    }
}
