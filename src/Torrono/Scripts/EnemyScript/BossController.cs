/*
 * Runs a boss enemy: it tracks health, draws a clipped HP bar, fires pooled bullets from several
 * timed coroutines and, on death, awards score, spawns effects, hides the boss group and may show
 * the win popup. Awake caches the transform and the HP bar's parent. Start sets the bullet cap
 * from the current level and starts coroutines by names returned from EncryptManager.decode. Every
 * shooting coroutine reads and increments the scene-wide MainScene.Instance.numEnemyBulletShow and
 * compares it with maxBulletBoss. Other scripts deal damage through updateHP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class BossController : MonoBehaviour
{
	public string enemy_name;
	/// <summary>
	/// Random 1..3 picked in Start; the shooting coroutines fire only when their own roll equals
	/// this value.
	/// </summary>
	int numberChooseShoot;
	public List<GameObject> itemInEnemy;
	/// <summary>
	/// Seconds counted by AddTimeEnemyDie; subtracted from numScore when the boss dies.
	/// </summary>
	int timeBossDie;
	public float hp;
	/// <summary>
	/// hp as it was at Start; the denominator of the HP bar fraction in updateHP.
	/// </summary>
	float totalHpStart;
	public int numScore;
	/// <summary>
	/// Overwritten in Start, so any value set in the Inspector is replaced.
	/// </summary>
	public int maxBulletBoss;
	public int numBulletEnemyAddLevel;
	public Sprite s3bulletBoss;
	public Sprite s5bulletBoss;
	private Transform transGameObj_Cache;
	public tk2dClippedSprite tk2dClippedHpBoss;
	/// <summary>
	/// updateHP keeps x between -1 and 0, shifting it by the fraction of HP lost.
	/// </summary>
	private Rect rect;
	public GameObject parentHpFilledBoss_Cache;
	public List<GameObject> enemyChild;

	void Awake ()
	{
		rect = new Rect (1, 0, 1, 1);
		transGameObj_Cache = gameObject.transform;
		// This parent object is switched on in updateHP and off in InvSpriteHP to show the bar
		// briefly after a hit.
		parentHpFilledBoss_Cache = tk2dClippedHpBoss.transform.parent.gameObject;
		tk2dClippedHpBoss.ClipRect = rect;
	}

	void Start ()
	{
		// Every 20th level starts from a cap of 15 instead of 8, then adds level/20; e.g. level 40
		// gives 15 + 2 = 17, and level 27 gives 8 + 1 = 9.
		if (CacheGame.GetCurrentLevel () % 20 == 0) {
			maxBulletBoss = 15;
		} else {
			maxBulletBoss = 8;
		}
		numBulletEnemyAddLevel = CacheGame.GetCurrentLevel () / 20;
		maxBulletBoss += numBulletEnemyAddLevel;
		// Captured here, so any change to hp before Start becomes the full-bar value.
		totalHpStart = hp;
		numberChooseShoot = Random.Range (1, 4);
		// Coroutines started by string name can only be stopped by StopCoroutine with the same
		// string, which updateHP does on death.
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsAA=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsACEMLww="));
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNy0tEAoEJg=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("JAwMFwAvAC0GJgQ7IQEN"));
	}

	/// <summary>
	/// Restarts the same four coroutines as Start; StartCoroutine does not check for running
	/// copies, so calling this while they run adds a second instance of each.
	/// </summary>
	void StartShoot ()
	{
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsAA=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsACEMLww="));
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNy0tEAoEJg=="));
		StartCoroutine (EncryptManager.getInstance ().decode ("JAwMFwAvAC0GJgQ7IQEN"));
	}

	public void updateHP (float hpMinus)
	{
		// Once hp is at or below zero, later hits are ignored, so the death sequence runs only
		// once.
		if (hp <= 0)
			return;
		hp -= hpMinus;
		parentHpFilledBoss_Cache.SetActive (true);
		// E.g. totalHpStart 200 and hp 150 give 0.75, so rect.x = -0.25; an overkill to hp -10
		// gives -1.05, which the clamp below turns into -1.
		float heightHpRest = hp / totalHpStart;
		rect.x = -(1 - heightHpRest);
		if (rect.x < -1) {
			rect.x = -1;
		}
		if (rect.x > 0) {
			rect.x = 0;
		}
		tk2dClippedHpBoss.ClipRect = rect;
		// Each hit also starts another coroutine by decoded name.
		StartCoroutine (EncryptManager.getInstance ().decode ("LAYeEBkwDBwNCzk="));
		if (hp <= 0) {
			// E.g. numScore 1000 after a 45-second fight awards 955.
			int realNumScore = numScore - timeBossDie;
			MainScene.Instance.StartAddScore (realNumScore);
			TCore.SoundManager.SoundBossDie ();
			Transform effectBossDie = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("IA4OJgo2Oi0GJgQ7IQENcQ=="), Vector3.zero, Quaternion.identity);
			// Doubles the spawned effect's x and y scale; z is forced to 1.
			effectBossDie.localScale = new Vector3 (effectBossDie.localScale.x * 2, effectBossDie.localScale.y * 2, 1);
			// Places the effect at the boss's x and y, with z set to 10.
			effectBossDie.localPosition = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10f);
			effectBossDie.gameObject.GetComponent<EffectManager> ().StartHide ();
			// Drops one prefab chosen at random from the list, and only when the list is
			// non-empty.
			if (itemInEnemy != null && itemInEnemy.Count > 0) {
				Object.Instantiate (itemInEnemy [Random.Range (0, itemInEnemy.Count)], gameObject.transform.localPosition, Quaternion.identity);
			}

			MainScene.Instance.enemyParentLvBoss.gameObject.SetActive (false);

			// The win popup is skipped if the level is already marked finished.
			if (!MainScene.Instance.isFinishLevel) {
				MainScene.Instance.StartShowPopupWin ();
			}

			// Destroy takes effect at the end of the frame, so the StopCoroutine calls below still
			// run on this object.
			Destroy (gameObject);

			StopCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsAA=="));
			StopCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNy0tEAoEJg=="));
			StopCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsACEMLww="));
			StopCoroutine (EncryptManager.getInstance ().decode ("JAwMFwAvAC0GJgQ7IQEN"));
		}
	}



	/// <summary>
	/// Waits one second before each increment and checks hp only afterwards, so the second in which
	/// the boss dies is also counted.
	/// </summary>
	IEnumerator AddTimeEnemyDie ()
	{
		while (true) {
			yield return new WaitForSeconds (1.0f);
			timeBossDie ++;
			if (hp <= 0) {
				break;
			}
		}
	}

	/// <summary>
	/// Hides the HP bar half a second after it starts.
	/// </summary>
	IEnumerator InvSpriteHP ()
	{
		yield return new WaitForSeconds (0.5f);
		parentHpFilledBoss_Cache.SetActive (false);
	}

	/// <summary>
	/// Every 0.6 s, if the boss's x lies between MainScene's left and right bounds and the shared
	/// bullet count is under the cap, a 1-in-3 roll against numberChooseShoot fires one bullet.
	/// </summary>
	IEnumerator EnemyShootOne ()
	{
		while (true) {
			yield return new WaitForSeconds (0.6f);
			if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache) {
				if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache) {
					if (MainScene.Instance.numEnemyBulletShow < maxBulletBoss) {
						int numberBullet = Random.Range (1, 4);
						if (numberBullet == numberChooseShoot) {
							Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("Bx0ELww2JwcbMA=="), Vector3.zero, Quaternion.identity);
							bossBulletIns.localPosition = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10f);
							MainScene.Instance.numEnemyBulletShow++;

							Vector3 posGunOrigi = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
							float gocban = 0;
							// Picks the sign of the offset to point shots inward near the edges:
							// at x ≤ -1.5 the offset is in [-2, 0], so the aim x = x - offset is
							// never left of the boss.
							if (transGameObj_Cache.localPosition.x <= -1.5) {
								gocban = Random.Range (-2f, 0f);
							} else if (transGameObj_Cache.localPosition.x >= 1.5) {
								gocban = Random.Range (0f, 2f);
							} else {
								gocban = Random.Range (-2f, 2f);
							}
							// Aims at a point 5 units below the boss, shifted sideways by the
							// negated offset.
							Vector3 posGun = new Vector3 (transGameObj_Cache.localPosition.x - gocban, transGameObj_Cache.localPosition.y - 5, 0);
							Quaternion rotGun = Quaternion.LookRotation (posGun - posGunOrigi, transform.TransformDirection (Vector3.forward));
							// Copies only the z and w parts of the look rotation onto the bullet,
							// with x and y set to 0.
							bossBulletIns.rotation = new Quaternion (0, 0, rotGun.z, rotGun.w);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Public entry that starts a single coroutine by decoded name.
	/// </summary>
	public void StartShootIdle ()
	{
		StartCoroutine (EncryptManager.getInstance ().decode ("IAYNLhARDQcHNyYsACEMLww="));
	}

	/// <summary>
	/// Burst fire: every 0.28 s one bullet is fired while the boss is in bounds, with no cap check
	/// before each shot and a wider ±3 spread.
	/// </summary>
	IEnumerator EnemyShootOneIdle ()
	{
		int numBullet = 0;
		while (true) {
			yield return new WaitForSeconds (0.28f);
			// Counts ticks, not shots, so ticks spent out of bounds still use up the four-tick
			// burst.
			numBullet++;
			if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache) {
				if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache) {
					Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("Bx0ELww2JwcbMA=="), Vector3.zero, Quaternion.identity);
					bossBulletIns.localPosition = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10f);
					MainScene.Instance.numEnemyBulletShow++;

					Vector3 posGunOrigi = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
					float gocban = 0;
					if (transGameObj_Cache.localPosition.x <= -1.5) {
						gocban = Random.Range (-3f, 0f);
					} else if (transGameObj_Cache.localPosition.x >= 1.5) {
						gocban = Random.Range (0f, 3f);
					} else {
						gocban = Random.Range (-3f, 3f);
					}
					Vector3 posGun = new Vector3 (transGameObj_Cache.localPosition.x - gocban, transGameObj_Cache.localPosition.y - 5, 0);
					Quaternion rotGun = Quaternion.LookRotation (posGun - posGunOrigi, transform.TransformDirection (Vector3.forward));
					bossBulletIns.rotation = new Quaternion (0, 0, rotGun.z, rotGun.w);
				}
			}

			// Ends after four ticks, or once the shared count goes above the cap.
			if (numBullet >= 4 || MainScene.Instance.numEnemyBulletShow > maxBulletBoss) {
				break;
			}
		}
	}

	/// <summary>
	/// Every 1.18 s a 1..4 roll picks a pattern. On 1 or 3, a further 1-in-9 match fires a 7-bullet
	/// fan with s5bulletBoss. Otherwise a 1-in-4 match fires a 3-bullet fan with s3bulletBoss.
	/// </summary>
	IEnumerator EnemyShootDouble ()
	{
		while (true) {
			yield return new WaitForSeconds (1.18f);
			if (transGameObj_Cache.localPosition.x >= MainScene.Instance.posLeftX_Cache) {
				if (transGameObj_Cache.localPosition.x <= MainScene.Instance.posRightX_Cache) {
					int numberBullet = Random.Range (1, 5);
					if (numberBullet == 1 || numberBullet == 3) {
						int numShootTmp = Random.Range (1, 10);
						if (numShootTmp == numberChooseShoot) {
							Vector3 posGunOrigi = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
							// The cap is checked once before the fan, so a full fan can push the
							// count up to 6 over the cap.
							if (MainScene.Instance.numEnemyBulletShow < maxBulletBoss) {
								// For j = -3..3, gocbanY = (4 - |j|) * 0.7, which gives 2.8 at j =
								// 0 and 0.7 at j = ±3. The outer bullets, aimed at (x - j, y -
								// gocbanY), therefore fly more sideways.
								for (int j = -3; j < 4; j ++) {
									float gocbanY;
									if (j <= 0) {
										gocbanY = (j + 4) * 0.7f;
									} else {
										gocbanY = (-j + 4) * 0.7f;
									}
									Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("Bx0ELww2IAYNLhA="), Vector3.zero, Quaternion.identity);
									bossBulletIns.localScale = new Vector3 (0.65f, 0.65f, 1);
									bossBulletIns.localPosition = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10f);
									bossBulletIns.gameObject.GetComponent <SpriteRenderer> ().sprite = s5bulletBoss;
									MainScene.Instance.numEnemyBulletShow++;
									Vector3 posGun = new Vector3 (transGameObj_Cache.localPosition.x - j, transGameObj_Cache.localPosition.y - gocbanY, 0);
									Quaternion rotGun = Quaternion.LookRotation (posGun - posGunOrigi, transform.TransformDirection (Vector3.forward));
									bossBulletIns.transform.rotation = new Quaternion (0, 0, rotGun.z, rotGun.w);
								}
							}
						}
					} else {
						int numShootTmp = Random.Range (1, 5);
						if (numShootTmp == numberChooseShoot) {
							Vector3 posGunOrigi = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 0);
							if (MainScene.Instance.numEnemyBulletShow < maxBulletBoss) {
								// For j = -1..1, gocbanY = (5 - |j|) * 0.7, which gives 3.5 for
								// the centre bullet and 2.8 for each side bullet.
								for (int j = -1; j < 2; j ++) {
									float gocbanY;
									if (j <= 0) {
										gocbanY = (j + 5) * 0.7f;
									} else {
										gocbanY = (-j + 5) * 0.7f;
									}
									Transform bossBulletIns = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("Bx0ELww2IAYNLhA="), Vector3.zero, Quaternion.identity);
									bossBulletIns.localScale = new Vector3 (0.69f, 0.69f, 1);
									bossBulletIns.localPosition = new Vector3 (transGameObj_Cache.localPosition.x, transGameObj_Cache.localPosition.y, 10f);
									bossBulletIns.gameObject.GetComponent <SpriteRenderer> ().sprite = s3bulletBoss;
									MainScene.Instance.numEnemyBulletShow++;
									Vector3 posGun = new Vector3 (transGameObj_Cache.localPosition.x - j, transGameObj_Cache.localPosition.y - gocbanY, 0);
									Quaternion rotGun = Quaternion.LookRotation (posGun - posGunOrigi, transform.TransformDirection (Vector3.forward));
									bossBulletIns.rotation = new Quaternion (0, 0, rotGun.z, rotGun.w);
								}
							}
						}
					}
				}
			}
		}
	}
}
