using UnityEngine;

public class ItemInEnemyManager : MonoBehaviour
{
	// what the item holds: a bullet type (1 to 10), a bullet count (1 to 3) or a shield; 0 or false for none
	public int typeBullet, numberBullet;
	public bool shield;

	public void SetItemToPlayer ()
	{
		if (typeBullet > 0) {
			CacheGame.SetTypeBullet (typeBullet);
		}
		if (numberBullet > 0) {
			CacheGame.SetNumberBulletShoot (numberBullet);
		}
		if (shield) {
			CacheGame.SetShield (1);
		}
		Destroy (gameObject);
	}
}
