/*
 * Controls the player ship: it caches the local offsets of five bullet spawn points, spawns
 * bullets from a named object pool, and tracks health, shield state and lives. Start records full
 * health and launches two coroutines by decoded name. AddBullet loops every 0.22 s, first
 * refreshing the prefab names from the stored bullet type and then spawning one, two or three
 * bullets by the stored bullet count. Trigger contacts either deal damage through UpdateHpPlayer,
 * blocked while isShowShield is set, or apply a pickup and may re-raise the shield. At zero health
 * it resets the stored power-ups, takes a life, destroys this object and hands over to the scene's
 * lose popup or respawn logic.
 */
using UnityEngine;
using System.Collections;
using PriraDor;
using PathologicalGames;
public class PlayerController : MonoBehaviour
{
    public int indexPlayer;
    public float hp;// chi so hp
    /// <summary>
    /// Set from hp in Start; it is the 100% reference for the clipped bar and the percentage label.
    /// </summary>
    private float totalHp;
    public GameObject shieldStart;
    //post create bullet
    public Transform posAddBullet1, posAddBullet21, posAddBullet22, posAddBullet31, posAddBullet33;

    /// <summary>
    /// Starts true, so the ship ignores damage until a timer coroutine clears it; every damage
    /// branch in OnTriggerEnter2D checks it.
    /// </summary>
    private bool isShowShield=true;

    public string nameBulletDefault1,nameBulletDefault3;
    /// <summary>
    /// Pool prefab names filled by ChangeTypeBullet; ChangeNumberBullet and DelayBullet3 spawn
    /// whatever names are set at that moment.
    /// </summary>
    private string nameOneBullet,nameThreeBullet;
    /// <summary>
    /// Only x is changed later, from 0 at full health to -1 at none; width and height stay 1.
    /// </summary>
    private Rect rect;
    private Transform playerTrans_Cache;
    /// <summary>
    /// Local offsets of the spawn points, added to the ship's local position at each spawn.
    /// </summary>
    private float posAdd1X_Cache,posAdd21X_Cache,posAdd22X_Cache,posAdd31X_Cache,posAdd33X_Cache;
    private float posAdd1Y_Cache,posAdd21Y_Cache,posAdd22Y_Cache,posAdd31Y_Cache,posAdd33Y_Cache;

	/// <summary>
	/// Runs before Start, so every posAddBullet field must already be assigned or these reads
	/// throw.
	/// </summary>
	void Awake () {
        posAdd1X_Cache = posAddBullet1.transform.localPosition.x;
        posAdd21X_Cache = posAddBullet21.transform.localPosition.x;
        posAdd22X_Cache = posAddBullet22.transform.localPosition.x;
        posAdd31X_Cache= posAddBullet31.transform.localPosition.x;
        posAdd33X_Cache= posAddBullet33.transform.localPosition.x;
        posAdd1Y_Cache = posAddBullet1.transform.localPosition.y;
        posAdd21Y_Cache = posAddBullet21.transform.localPosition.y;
        posAdd22Y_Cache = posAddBullet22.transform.localPosition.y;
        posAdd31Y_Cache = posAddBullet31.transform.localPosition.y;
        posAdd33Y_Cache = posAddBullet33.transform.localPosition.y;
        playerTrans_Cache = gameObject.transform;
	}

	// Use this for initialization
	void Start () { 
		rect = new Rect (1f, 0f, 1f, 1f);
		SoundManager.SoundPlayerShow ();
		// The hp value at Start becomes full health; later changes to hp are measured against it.
		totalHp = hp;
		StartCoroutine (EncryptManager.getInstance ().decode ("JAwMARwuCQ0c"));
        StartCoroutine(EncryptManager.getInstance().decode("Nw0FLB8nNgABJgUmMgANLTo2BBoc"));
	}

	//add bullet
    private IEnumerator AddBullet()
    {
		// Loops until the coroutine is stopped or the object is destroyed; the type is refreshed
		// before each spawn, so a stored type change shows on the next volley.
		while (true) {
            yield return new WaitForSeconds(0.22f);
            ChangeTypeBullet();
            ChangeNumberBullet();
        }
    }

    //kiem tra va cham giua cac doi tuong
    private void OnTriggerEnter2D(Collider2D collider)
    {
		// Matches a decoded tag on colliders carrying BulletEnemy, only while the level is not
		// finished; with the shield up the bullet passes through untouched.
		if (collider.tag == EncryptManager.getInstance ().decode ("Bx0ELww2IAYNLhA=") && !MainScene.Instance.isFinishLevel) {
			BulletEnemy bulletEnemy = collider.GetComponent<BulletEnemy> ();
			
			if (!isShowShield) {
				SoundManager.SoundPlayer_Enemy ();
				UpdateHpPlayer (bulletEnemy.power);
				if (hp > 0) {
					// The hit effect spawns only if the ship survives; a lethal hit gets its own
					// effect in UpdateHpPlayer.
					Transform go = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("IA4OJgo2OjwaKg4nFzgEIhAnF0UqNgUuABw="));
					go.localPosition = new Vector3 (bulletEnemy.trans_cache.localPosition.x, bulletEnemy.trans_cache.localPosition.y, 10);
					go.gameObject.GetComponent<EffectManager> ().StartHide ();
				}
				MainScene.Instance.numEnemyBulletShow--;
				// The bullet is deactivated and its hp restored, so it can be spawned again in its
				// starting state.
				bulletEnemy.gameObject.SetActive (false);
				bulletEnemy.hpBullet = bulletEnemy.hpStart;
			}
		}

        if (collider.tag == EncryptManager.getInstance().decode("AAYNLhA=") && !MainScene.Instance.isFinishLevel)
        {
            EnemyController enemyController = collider.GetComponent<EnemyController>();
			if (!isShowShield) {
				SoundManager.SoundPlayer_Enemy ();
				UpdateHpPlayer (enemyController.power);
				enemyController.updateHP ((int)enemyController.hp + 3);	
			}
        }

        // A fixed 100 damage; unlike the two branches above, this one does not check
        // isFinishLevel.
        if (collider.tag == EncryptManager.getInstance().decode("BwcbMA==") && !isShowShield)
        {
            SoundManager.SoundPlayer_Enemy();
            UpdateHpPlayer(100);
        }

		// The pickup branch checks neither the shield nor isFinishLevel; after applying the item,
		// ChangeShield acts only if the stored shield value is 1.
		if (collider.tag == EncryptManager.getInstance ().decode ("DBwNLiwsAAUR")) {
			SoundManager.SoundPlayer_Item ();
			ItemInEnemyManager itemInEnemy = collider.GetComponent<ItemInEnemyManager> ();
			itemInEnemy.SetItemToPlayer ();

			Transform go = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("IA4OJgo2OjwaKg4nFyEcJgQ="));
			go.localPosition = new Vector3 (playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
			go.gameObject.GetComponent<EffectManager> ().StartHide ();
			ChangeShield ();
		}
    }

    /// <summary>
    /// Returns at once when already dead, so several hits in one frame cannot run the death steps
    /// twice. Example: totalHp 200, hp 200, minusHp 50 gives hp 150, perHp 0.75, rect.x -0.25,
    /// label 75. An overkill to hp -20 gives perHp -0.1 and x -1.1, clamped to -1.
    /// </summary>
    public void UpdateHpPlayer(float minusHp)
    {
        if (hp <= 0)
            return;
        hp -= minusHp;

        float perHp = hp / totalHp;
        rect.x = -(1f - perHp);
        //kiem tra truong hop rect nham bien so am min< <= 0
        if (rect.x < -1)
        {
            rect.x = -1;
        }
        else if (rect.x > 0)
        {
            rect.x = 0;
        }
        MainScene.Instance.tk2dClippedHpPlayer.ClipRect = rect;
        // The percentage is truncated: hp 149 of 200 shows 74.
        MainScene.Instance.lHpPlayer.text = (int)(hp * 100 / totalHp) + EncryptManager.getInstance().decode("QA==");
			
		if (hp <= 0) {
			Transform go = PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (EncryptManager.getInstance ().decode ("IA4OJgo2OjgEIhAnFywBJg=="));
			go.localPosition = new Vector3 (playerTrans_Cache.localPosition.x, playerTrans_Cache.localPosition.y, 10);
			go.gameObject.GetComponent<EffectManager> ().StartHide ();
				
			MainScene.Instance.lHpPlayer.text = EncryptManager.getInstance ().decode ("VU0=");
				
			// Resets stored bullet count, bullet type and shield, so a respawned ship starts with
			// the plain setup.
			CacheGame.SetNumberBulletShoot (1);
			CacheGame.SetTypeBullet (1);
			CacheGame.SetShield (2);
				
			CacheGame.SetNumberLifePlayer (CacheGame.GetNumberLifePlayer () - 1);
			MainScene.Instance.lnumLifePlayer.text = EncryptManager.getInstance ().decode ("") + CacheGame.GetNumberLifePlayer ();
			SoundManager.SoundPlayerDie ();
			MainScene.Instance.reloadPlayer.playerDied = true;
			// Destroy takes effect at the end of the frame, so the lines after it still run.
			Destroy (gameObject);
				
			// With lives left, or if the level is already finished, the ship respawns through
			// reloadPlayer; otherwise the lose popup is shown.
			if (CacheGame.GetNumberLifePlayer () <= 0 && !MainScene.Instance.isFinishLevel)
				MainScene.Instance.StartShowPopupLose ();
			else
				MainScene.Instance.reloadPlayer.StartRealoadPlayer ();
		}
    }


    /// <summary>
    /// Stored types 2 to 10 map to pairs of decoded prefab names; any other value, including 1,
    /// uses the inspector defaults.
    /// </summary>
    public void ChangeTypeBullet ()
    {  
		if (CacheGame.GetTypeBullet () == 2) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VzceKgYuABxZ");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VzceKgYuABxb");
		} else if (CacheGame.GetTypeBullet () == 3) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VjcPLAUmVA==");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VjcPLAUmVg==");
		} else if (CacheGame.GetTypeBullet () == 4) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UTcLIgRz");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UTcLIgRx");
		} else if (CacheGame.GetTypeBullet () == 5) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UDcPMQwnC1k=");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UDcPMQwnC1s=");
		} else if (CacheGame.GetTypeBullet () == 6) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UzcRJgUuCh9Z");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UzcRJgUuCh9b");
		} else if (CacheGame.GetTypeBullet () == 7) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UjcYKgcpVA==");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2UjcYKgcpVg==");
		} else if (CacheGame.GetTypeBullet () == 8) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2XTcEKg4qEVk=");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2XTcEKg4qEVs=");
		} else if (CacheGame.GetTypeBullet () == 9) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2XDcYKwYnCwEQcg==");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2XDcYKwYnCwEQcA==");
		} else if (CacheGame.GetTypeBullet () == 10) {
			nameOneBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VFg3LgYtC1k=");
			nameThreeBullet = EncryptManager.getInstance ().decode ("Bx0ELww2VFg3LgYtC1s=");
		} else {
			nameOneBullet = EncryptManager.getInstance ().decode ("") + nameBulletDefault1;
			nameThreeBullet = EncryptManager.getInstance ().decode ("") + nameBulletDefault3;
		}                                                                       
		  
	}
	    
    /// <summary>
    /// A count of 2 spawns two side bullets with power scaled by 0.8. A count of 3 spawns the
    /// centre bullet and starts a coroutine by decoded name. Any other count spawns one centre
    /// bullet. numBulletPlayerUse feeds the win popup's bullet bonus; the count-3 branch adds all
    /// three at once.
    /// </summary>
    public void ChangeNumberBullet()
    {
        
        if(CacheGame.GetNumberBulletShoot()==2)
		{
            MainScene.Instance.numBulletPlayerUse += 2;
            Transform go1 = PoolManager.Pools[EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (nameOneBullet);
			// Every player bullet spawns at z 10, the same depth as the effects.
			go1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd21X_Cache, playerTrans_Cache.localPosition.y+(posAdd21Y_Cache), 10);
            go1.GetComponent<Bullet>().power *=0.8f;
            Transform go2 = PoolManager.Pools[EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (nameOneBullet);
            go2.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd22X_Cache, playerTrans_Cache.localPosition.y+(posAdd22Y_Cache), 10);
            go2.GetComponent<Bullet>().power *= 0.8f;
        }
        else if(CacheGame.GetNumberBulletShoot()==3){
            MainScene.Instance.numBulletPlayerUse += 3;
            Transform go1 = PoolManager.Pools[EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (nameOneBullet);
			go1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd1X_Cache, playerTrans_Cache.localPosition.y+(posAdd1Y_Cache), 10);
			StartCoroutine (EncryptManager.getInstance ().decode ("IQ0EIhAAEAQEJh1x"));
        }
        else{
            MainScene.Instance.numBulletPlayerUse ++;
            Transform go1 = PoolManager.Pools[EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (nameOneBullet);
			go1.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd1X_Cache, playerTrans_Cache.localPosition.y+(posAdd1Y_Cache), 10);
            }
    }

  //delay bullet
  private IEnumerator DelayBullet3()
    {
        // Uses the ship position and nameThreeBullet as they are after the 0.28 s wait, not as
        // they were when started.
        yield return new WaitForSeconds(0.28f);
        Transform go31 = PoolManager.Pools[EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn (nameThreeBullet);
		go31.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd31X_Cache, playerTrans_Cache.localPosition.y+(posAdd31Y_Cache), 10);
        
		Transform go33 = PoolManager.Pools[ EncryptManager.getInstance ().decode ("NQcHLxo=")].Spawn(nameThreeBullet);
		go33.localPosition = new Vector3 (playerTrans_Cache.localPosition.x+posAdd33X_Cache, playerTrans_Cache.localPosition.y+(posAdd33Y_Cache), 10);
    }

	/// <summary>
	/// Stopping before starting restarts the countdown on a repeat pickup instead of leaving two
	/// timers running.
	/// </summary>
	public void ChangeShield()
	{
		if(CacheGame.GetShield()==1){
			StopCoroutine(EncryptManager.getInstance().decode("Nw0lLB8nNgABJgUmLBwNLg=="));
			StartCoroutine(EncryptManager.getInstance().decode("Nw0lLB8nNgABJgUmLBwNLg=="));
			isShowShield=true;
			shieldStart.SetActive(true);
		}
	}


	//time show shield when have shield item.
	private IEnumerator ReMoveShieldItem(){
		yield return new WaitForSeconds(6.8f);
		isShowShield=false;
		shieldStart.SetActive(false);
		// Sets the stored shield to 2, so ChangeShield stays inactive until the stored value is
		// set to 1 again.
		CacheGame.SetShield(2);
	}
	//timeShow shield when start level ==3s
	private IEnumerator RemoveShieldWhenStart()
	{
		yield return new WaitForSeconds(3);
		// Unlike ReMoveShieldItem, this leaves the stored shield value unchanged.
		isShowShield=false;
		shieldStart.SetActive(false);
	}
}
