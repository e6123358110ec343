/*
 * Holds an enemy bullet's damage and hit points and caches its transform on Awake.
 */
using UnityEngine;

public class BulletEnemy : MonoBehaviour
{
	public float power, hpBullet, hpStart;
	public Transform trans_cache;

	void Awake ()
	{
		trans_cache = gameObject.transform;
	}
}
