/*
 * Holds the level's running state and UI references, reached by other scripts through the lazily
 * found static Instance. Start launches a play timer that counts once a second until isFinishLevel
 * is set; scores accumulate through StartAddScore; the win and lose popups open one second after
 * their Start calls; ButtonPause freezes time and shows the pause popup.
 */
using UnityEngine;
using System.Collections;
using PriraDor;

public class MainScene : MonoBehaviour
{
	public bool isFinishLevel;
	public int numEnemyBulletShow, numBulletPlayerUse, numScore, timePlay;
	public tk2dClippedSprite tk2dClippedHpPlayer;
	public UILabel lHpPlayer, lnumLifePlayer;
	public ReloadPlayer reloadPlayer;
	public GameObject cameraRoot, popupPause, enemyParentLvBoss;
	public float posLeftX_Cache, posRightX_Cache;
	public GameObject popupWin, popupLose;

	private static MainScene _instance;

	public static MainScene Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<MainScene> ();
			}
			return _instance;
		}
	}

	void Start ()
	{
		StartCoroutine (AddTimePlay ());
	}

	IEnumerator AddTimePlay ()
	{
		while (true) {
			// WaitForSeconds runs on scaled time, so timePlay counts whole unpaused seconds and
			// stops counting while timeScale is 0.
			yield return new WaitForSeconds (1.0f);
			if (isFinishLevel) {
				break;
			}
			timePlay ++;
		}
	}

	public void StartAddScore (int score)
	{
		numScore += score;
	}

	public void StartShowPopupWin ()
	{
		StartCoroutine (ShowPopup (popupWin));
	}

	public void StartShowPopupLose ()
	{
		StartCoroutine (ShowPopup (popupLose));
	}

	IEnumerator ShowPopup (GameObject popup)
	{
		yield return new WaitForSeconds (1.0f);
		popup.SetActive (true);
	}

	public void ButtonPause ()
	{
		// With timeScale at 0, ShowPopup and AddTimePlay also stall until something restores the
		// scale.
		Time.timeScale = 0;
		SoundManager.PlayClickButton ();
		cameraRoot.SetActive (true);
		popupPause.SetActive (true);
	}
}
