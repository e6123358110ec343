/*
 * Drives the lose popup. Start marks the level finished, which PlayerController checks before
 * taking bullet or enemy damage. It also plays the lose sound, saves a new per-level high score if
 * it was beaten, and launches two coroutines by decoded name. GetScore counts the shown score up
 * to the final score. The buttons load scenes by decoded name, and retry first restores three
 * lives.
 */
using UnityEngine;
using System.Collections;
using PriraDor;

public class PopupGameLose : MonoBehaviour
{
	public UILabel lScore,lHighScore;

	// Use this for initialization
	void Start ()
	{
		MainScene.Instance.isFinishLevel = true;
		SoundManager.SoundGameLose ();
		lScore.text = EncryptManager.getInstance().decode("NgsHMQx4RVg=");
		SetHighScore ();
		StartCoroutine (EncryptManager.getInstance().decode("NhwJMR0RCh0GJw=="));
		StartCoroutine (EncryptManager.getInstance().decode("NgAHNCsrAioJLQcnFw=="));
	}

	private IEnumerator ShowBigBanner ()
	{
		yield return new WaitForSeconds (2.8f);

		ShowAdmob.Instance.ShowBigBanner ();
	}

	private IEnumerator StartSound ()
	{
		yield return new WaitForSeconds (1.1f);
		SoundManager.SoundGameLose ();
	}

	private void SetHighScore ()
	{
		// The label shows the stored best from before the save below, so a beaten record is still
		// shown as the old value here.
		lHighScore.text =EncryptManager.getInstance().decode("LQEPKzohChoNeUk=")+ CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
		if (CacheGame.GetHighScore (
		        CacheGame.GetCurrentLevel ()) < MainScene.Instance.numScore)
			CacheGame.SetHighScore (
				CacheGame.GetCurrentLevel (), MainScene.Instance.numScore);

	}

    private IEnumerator GetScore()
    {
		int numScoreStart = 0;
		PriraDor.SoundManager.SoundScore();
		while (true) {
			yield return new WaitForSeconds (0.01f);
			// The step size shrinks as the gap closes. Example: a score of 400 goes 0, 80, 160,
			// 240, 320, then 346 and 372, then one point per tick to 400.
			if (MainScene.Instance.numScore - numScoreStart > 150) {
				numScoreStart += 80;
			} else if (MainScene.Instance.numScore - numScoreStart > 50) {
				numScoreStart += 26;
			} else if (MainScene.Instance.numScore - numScoreStart > 20) {
				numScoreStart += 1;
			} else {
				numScoreStart ++;
			}
			
			lScore.text = EncryptManager.getInstance().decode("NgsHMQx4RQ==")+ numScoreStart;
			if (numScoreStart >= MainScene.Instance.numScore) {
				numScoreStart = MainScene.Instance.numScore;
				break;
			}
		}
       
		// Runs after SetHighScore has saved, so a beaten record now shows the new best.
		lHighScore.text =EncryptManager.getInstance().decode("LQEPKzohChoNeUk=")+ CacheGame.GetHighScore (CacheGame.GetCurrentLevel ());
    }
    #region Callback Method

	public void OnFinishPopup ()
    {
		StartCoroutine (EncryptManager.getInstance().decode("Ig0cEAotFw0="));
    }

    #endregion

    #region OnClick

	public void ButtonRetry ()
	{
		// Bullet settings were already reset when the last life was lost, so only lives need
		// restoring.
		CacheGame.SetNumberLifePlayer(3);
		Application.LoadLevel (EncryptManager.getInstance().decode("KAkBLQ=="));
	}
	
	public void BackListLevel ()
	{
		Application.LoadLevel (EncryptManager.getInstance().decode("Ng0EJgo2KQ0eJgU="));
	}

    #endregion

}
