/*
 * Flies a projectile along its local right axis and kills any Player-tagged object it hits. It
 * destroys itself when its lifetime runs out, or just after hitting anything that is not another
 * bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	[SerializeField]
	private float speed = 1f;

	private float lifeTime = 5f;

	void Update()
	{
		transform.Translate (Vector3.right * Time.deltaTime * speed, Space.Self);
		lifeTime -= Time.deltaTime;
		if(lifeTime < 0)
			Destroy(gameObject);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.CompareTag ("Bullet"))
			return;

		if(coll.gameObject.tag == "Player")
		{
			coll.gameObject.GetComponent<Player>().Kill();
		}

		// Zero expires the bullet in its next Update, where subtracting deltaTime takes it below
		// zero.
		lifeTime = 0;
	}

#region encapsulation
	public float LifeTime
	{
		set{ lifeTime = value;}
		get{ return lifeTime; }
	}

	public float Speed
	{
		set { speed = value;}
		get { return speed; }
	}
#endregion
}
