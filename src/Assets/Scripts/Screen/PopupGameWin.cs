/*
 * Drives the win popup. Start marks the level finished, schedules explosion sounds at five delays,
 * unlocks the next level when earned and computes the bonus and total. Coroutines launched by
 * decoded name count the labels upward, and the bonus and total counters each end by starting a
 * further coroutine by decoded name. Animation callbacks restore the high-score scale and enable
 * the buttons' colliders. The buttons go to the next level, restart with reset power-ups, or
 * return to the level list.
 */
using UnityEngine;
using System.Collections;
using PriraDor;


public class PopupGameWin : MonoBehaviour {
	
	public UILabel lScoreBonus, lTotalScore, lHighScore;

	public GameObject panelBtnNext, panelBtnReset, panelBtnLevel;

	public int scoreBonus, totalScore;

	public GameObject sNewHigh;

	public GameObject fade;
	private int currentLevel;
	private int maxLevelUnlock;
	
	// Use this for initialization
	void Start ()
	{
		MainScene.Instance.isFinishLevel =true;
		StartCoroutine(EncryptManager.getInstance().decode("NgAHNC8jAQ0="));
		StartCoroutine(EncryptManager.getInstance().decode("NhwJMR0RCh0GJz4rCw=="));
		StartCoroutine(StartSoundBooom(0.2f));
		StartCoroutine(StartSoundBooom(0.5f));
		StartCoroutine(StartSoundBooom(0.8f));
		StartCoroutine(StartSoundBooom(1f));
		StartCoroutine(StartSoundBooom(1.9f));

		// Unlocks only when the level just played is the highest unlocked one and below 110: at
		// level 5 with max 5, max becomes 6. Replaying an older level changes nothing.
		if (CacheGame.GetCurrentLevel() >= CacheGame.GetMaxLevel () && CacheGame.GetCurrentLevel() <110) 
		{
			CacheGame.SetMaxLevel(CacheGame.GetMaxLevel() + 1);
		}
		
		lScoreBonus.text = EncryptManager.getInstance().decode("JwcGNhp4RVg=");
		lTotalScore.text =EncryptManager.getInstance().decode("MQccIgURBgcaJlNi")+ MainScene.Instance.numScore;
		// SetScoreBonus must run first, because SetHighScore compares against the totalScore it
		// fills.
		SetScoreBonus ();
		SetHighScore ();
	}
	
	private IEnumerator ShowBigBanner ()
	{
		yield return new WaitForSeconds (0.6f);
		
		ShowAdmob.Instance.ShowBigBanner ();
	}

	private IEnumerator StartSoundBooom (float time)
	{
		yield return new WaitForSeconds(time);
		SoundManager.SoundGameLose();
	}

	private IEnumerator StartSoundWin ()
	{
		yield return new WaitForSeconds(2.6f);
		SoundManager.PlayGameWin ();
		panelBtnNext.GetComponent<TweenScale>().enabled = true;	
		panelBtnReset.GetComponent<TweenScale>().enabled = true;
		panelBtnLevel.GetComponent<TweenScale>().enabled = true;
	}

	private IEnumerator ShowFade ()
	{
		yield return new WaitForSeconds(1f);
		fade.GetComponent<UISprite> ().enabled = true;
	}

	#region OnClick

	public void NextLevel ()
	{
		SoundManager.PlayClickButton ();
		// Wraps after the last level: 7 goes to 8, and 110 goes to 1.
		int levelNext = (CacheGame.GetCurrentLevel () % 110) + 1;
		CacheGame.SetCurrentLevel (levelNext);
		Application.LoadLevel (EncryptManager.getInstance().decode("KAkBLQ=="));
	}

	public void ButtonReset ()
	{
		SoundManager.PlayClickButton ();
		CacheGame.SetNumberLifePlayer(3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetShield (2);
		Application.LoadLevel (EncryptManager.getInstance().decode("KAkBLQ=="));
	}

	public void BackListLevel()
	{
		Application.LoadLevel (EncryptManager.getInstance().decode("Ng0EJgo2KQ0eJgU="));
	}

	#endregion
	#region Callback

	public void FinishPopupWin ()
	{
		lScoreBonus.gameObject.SetActive(true);
		StartCoroutine (EncryptManager.getInstance().decode("Ig0cEAotFw0qLAc3Fg=="));
	}
	public void FinishHighScore ()
	{
		lHighScore.gameObject.transform.localScale = Vector3.one;
	}

	public void FinishScaleBtnReset ()
	{
		// Each button's first child gets its collider enabled here, once the scale tween reports
		// finished.
		panelBtnNext.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
		panelBtnLevel.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
		panelBtnReset.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
		
	}

	#endregion

	//set high score;
	private void SetHighScore ()
	{
		
		lHighScore.text =EncryptManager.getInstance().decode("LQEPKzohChoNeUk=")+ CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
		// The saved best includes the bonus, not only the in-level score.
		if (CacheGame.GetHighScore (
		         CacheGame.GetCurrentLevel ()) < totalScore)
			CacheGame.SetHighScore (
				CacheGame.GetCurrentLevel (), totalScore);

	}
	private void SetScoreBonus ()
	{
		// Example: timePlay 50 gives 668; 300 bullets used gives 668; level 3 gives 30; the bonus
		// is 1366. A time part below 26 becomes a random 30–49, and a bullet part below 28 becomes
		// a random 25–49.
		int tempTime = 1268 - MainScene.Instance.timePlay * 12;
		int tempBullet = 2168 - MainScene.Instance.numBulletPlayerUse * 5;
		int tempLevel = CacheGame.GetCurrentLevel () * 10;
		if (tempTime < 26)
			tempTime = Random.Range(30, 50);
		if (tempBullet < 28)
			tempBullet = Random.Range(25, 50);
		
		scoreBonus = tempTime + tempBullet + tempLevel;
		totalScore = scoreBonus + MainScene.Instance.numScore;
	}

    private IEnumerator GetScoreBonus()
    {
		int scoreBonusStart = 0;
		PriraDor.SoundManager.SoundScore();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			// Steps of 96, 25, 2 and 1 by remaining gap. The last value is clamped to scoreBonus,
			// then written again after the loop.
			if (scoreBonus - scoreBonusStart > 150) {
				scoreBonusStart += 96;
			} else if (scoreBonus - scoreBonusStart > 50) {
				scoreBonusStart += 25;
			} else if (scoreBonus - scoreBonusStart > 10) {
				scoreBonusStart += 2;
			} else {
				scoreBonusStart ++;
			}
			lScoreBonus.text =EncryptManager.getInstance().decode("JwcGNhp4RQ==")+ scoreBonusStart;
			if (scoreBonusStart >= scoreBonus) {
				scoreBonusStart = scoreBonus;
				break;
			} 
				 
		}
		lScoreBonus.text =EncryptManager.getInstance().decode("JwcGNhp4RQ==")+ scoreBonusStart;
		StartCoroutine(EncryptManager.getInstance().decode("Ig0cFwY2BAQ7IAYwAA=="));
    }

    private IEnumerator GetTotalScore()
    {
		// Starts from the in-level score, so only the bonus part is animated on this label.
		int numScoreStart = totalScore - scoreBonus;
		PriraDor.SoundManager.SoundScore();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			if (totalScore - numScoreStart > 150) {
				numScoreStart += 120;
			} else if (totalScore - numScoreStart > 50) {
				numScoreStart += 40;
			} else if (totalScore - numScoreStart > 15) {
				numScoreStart += 2;
			} else{
				numScoreStart ++;
			}
			lTotalScore.text =EncryptManager.getInstance().decode("MQccIgURBgcaJlNi")+ numScoreStart;
			if (numScoreStart >= totalScore) {
				numScoreStart = totalScore;
				break;
			}
			
		}
		lTotalScore.text = EncryptManager.getInstance().decode("MQccIgURBgcaJlNi") + totalScore;

		// Uses <= because SetHighScore has already stored totalScore when it beat the old best, so
		// equality means this run set it or tied it.
		if (CacheGame.GetHighScore (CacheGame.GetCurrentLevel ()) <= totalScore) {
            sNewHigh.SetActive(true);
			lHighScore.text =EncryptManager.getInstance().decode("LQEPKzohChoNeUk=")+  CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
			lHighScore.gameObject.GetComponent<TweenScale>().enabled = true;
			SoundManager.SoundHightScore ();
		}
		
		StartCoroutine(EncryptManager.getInstance().decode("NgAHNCsrAioJLQcnFw=="));
    }
}
