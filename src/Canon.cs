/*
 * Spins a turret about z and fires Bullet copies at a fixed interval. Each volley is one bullet
 * along its facing, or four at right angles, and each bullet gets the configured lifetime and
 * speed.
 */
using UnityEngine;

public class Canon : MonoBehaviour {

	private float passedTime;

	[SerializeField]
	private Transform bullet;

	[SerializeField]
	private float rotationPerSec;

	[SerializeField]
	private float interval = 1f;

	[SerializeField]
	float BulletLifeTime = 5;

	[SerializeField]
	float BulletSpeed = 1f;

	[SerializeField]
	bool _4WayShooter;

	void Update () {
		passedTime += Time.deltaTime;

		if(rotationPerSec != 0)
			transform.Rotate(Vector3.forward, rotationPerSec * Time.deltaTime);

		if (passedTime >= interval) {
			// Subtracting keeps the overshoot: with interval 1 and 0.3 s frames, 1.2 fires and
			// leaves 0.2, holding the average rate.
			passedTime -= interval;
			Fire ();
		}
	}

	void Fire()
	{
		CreateProjectile (Quaternion.identity);
		if (_4WayShooter) {
			CreateProjectile (Quaternion.Euler (Vector3.forward * 90));
			CreateProjectile (Quaternion.Euler (Vector3.forward * 180));
			CreateProjectile (Quaternion.Euler (Vector3.forward * -90));
		}
	}

	void CreateProjectile(Quaternion rotation)
	{
		Bullet bul = Instantiate (bullet, transform.position, transform.rotation * rotation).GetComponent<Bullet> ();
		// These are set right after Instantiate, before the bullet's first Update, and they
		// override its own defaults.
		bul.LifeTime = BulletLifeTime;
		bul.Speed = BulletSpeed;
	}
}
