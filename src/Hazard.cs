/**
 * A huge region with deadly hearth 
 * /
 **/
using UnityEngine;

public class Hazard : MonoBehaviour {

	[Range(1, 100)]
	[SerializeField]
	private int width = 3;

	[SerializeField]
	private Transform tile;

	public int Width
	{
		get{ return width; }
	}

	void Start()
	{
		// Lays width tile copies one unit apart to the right, parented here.
		for (int i=0; i < width; ++i) {
			Instantiate(tile, transform.position + Vector3.right * i, Quaternion.identity).parent = transform;
		}
		// The offset centres the box on the row: width 3 gives offset (1.5, -0.5) and size (3, 1),
		// spanning local x 0 to 3 and y -1 to 0.
		GetComponent<BoxCollider2D> ().offset = new Vector2 (width / 2f, - 0.5f);
		GetComponent<BoxCollider2D> ().size = new Vector2 (width, 1);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube (new Vector3 (width / 2f , -0.5f, 0) + transform.position, new Vector3 (width, 1, 0));
	}
}
