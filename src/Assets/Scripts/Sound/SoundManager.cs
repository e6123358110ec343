/*
 * Plays the game's sounds through one AudioSource: the static methods find the scene's
 * SoundManager on first use, then either play a one-shot clip or set up the looping home music.
 * Each call reads its PlayerPrefs setting afresh, so a change takes effect on the next sound; a
 * missing key reads as 0 and so plays.
 */
using UnityEngine;

namespace PriraDor
{
	// Plays each clip through the AudioSource of the SoundManager in the scene. The settings are the values PopupSetting toggles: 1 is off.
	public class SoundManager : MonoBehaviour
	{
		public AudioClip playerShow, playerEnemy, playerItem, playerDie, gameLose, score, gameWin, clickButton, hightScore, homeBG, showPopup, bossDie;

		/// <summary>
		/// Cached after the first search; FindObjectOfType runs again only while the cache compares
		/// as null, as it does once a scene change destroys the old object.
		/// </summary>
		private static SoundManager _instance;

		private static SoundManager Instance {
			get {
				if (_instance == null) {
					_instance = GameObject.FindObjectOfType<SoundManager> ();
				}
				return _instance;
			}
		}

		private static void PlaySound (AudioClip clip)
		{
			// Effects read one setting key and the music in PlayHomeBG another, so the two are
			// muted separately.
			if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("NgcdLQ0UBAQdJg==")) != 1) {
				Instance.GetComponent<AudioSource> ().PlayOneShot (clip);
			}
		}

		public static void PlayHomeBG ()
		{
			AudioSource music = Instance.GetComponent<AudioSource> ();
			music.clip = Instance.homeBG;
			music.loop = true;
			// The clip and loop are set even when muted, so a later call with music on just plays;
			// with music off, any track already playing is stopped.
			if (PlayerPrefs.GetInt (EncryptManager.getInstance ().decode ("KB0bKgoUBAQdJg==")) != 1) {
				music.Play ();
			} else {
				music.Stop ();
			}
		}

		public static void SoundPlayerShow ()
		{
			PlaySound (Instance.playerShow);
		}

		public static void SoundPlayer_Enemy ()
		{
			PlaySound (Instance.playerEnemy);
		}

		public static void SoundPlayer_Item ()
		{
			PlaySound (Instance.playerItem);
		}

		public static void SoundPlayerDie ()
		{
			PlaySound (Instance.playerDie);
		}

		public static void SoundGameLose ()
		{
			PlaySound (Instance.gameLose);
		}

		public static void SoundScore ()
		{
			PlaySound (Instance.score);
		}

		public static void PlayGameWin ()
		{
			PlaySound (Instance.gameWin);
		}

		public static void PlayClickButton ()
		{
			PlaySound (Instance.clickButton);
		}

		public static void SoundHightScore ()
		{
			PlaySound (Instance.hightScore);
		}

		public static void PlayShowPopup ()
		{
			PlaySound (Instance.showPopup);
		}

		public static void SoundBossDie ()
		{
			PlaySound (Instance.bossDie);
		}
	}
}

namespace TCore
{
	// The same SoundManager under the name the home screen and the boss call it by.
	public class SoundManager : PriraDor.SoundManager
	{
	}
}
