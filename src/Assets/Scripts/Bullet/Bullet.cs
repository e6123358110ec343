/*
 * Damages a boss first, else an enemy, by its power, then hides itself; other contacts do nothing.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public float power;

	void OnTriggerEnter2D (Collider2D collider)
	{
		BossController boss = collider.GetComponent<BossController> ();
		EnemyController enemy = collider.GetComponent<EnemyController> ();
		if (boss != null) {
			boss.updateHP (power);
		} else if (enemy != null) {
			enemy.updateHP (power);
		} else {
			return;
		}
		gameObject.SetActive (false);
	}
}
