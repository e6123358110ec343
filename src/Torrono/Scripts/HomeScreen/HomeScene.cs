/*
 * Home-screen controller. It activates the Facebook SDK, starts home music, records the scene,
 * unlocks level 1 on first launch and registers with OneSignal. The Escape key opens the exit
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeScene : MonoBehaviour
{
	public GameObject popupExit;
	public GameObject btn_sound;
	public GameObject btn_music;

	private static HomeScene _instance;

	/// <summary>
	/// Finds the component with FindObjectOfType on first access and caches it; returns null if
	/// none is in the scene.
	/// </summary>
	public static HomeScene Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<HomeScene> ();
			}
			return _instance;
		}
	}

	void Awake ()
	{
		// ActivateApp may only run after initialisation, so an uninitialised SDK is first
		// initialised and activated in its callback.
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			//Handle FB.Init
			FB.Init (delegate() {
				FB.ActivateApp ();
			});
		}
	}

	void Start ()
	{
		TCore.SoundManager.PlayHomeBG ();
		CacheGame.SetToSelectScene (1);
		// On first launch no max level is stored, so it is set to 1; LevelItemObj locks every
		// level above this value.
		if (!PlayerPrefs.HasKey (EncryptManager.getInstance ().decode ("KAkQDww0AAQ="))) {
			CacheGame.SetMaxLevel (1);
		}

		OneSignal.Init (EncryptManager.getInstance ().decode ("Bl1cJQ0hAV9FJ1F3UUVcJgxwSFBYcApvUAtaJgsjUgoMIAh1"), EncryptManager.getInstance ().decode ("UlhRd1hwXF5fdlB1"), HandleNotification);
	}



	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			TCore.SoundManager.PlayShowPopup ();
			ShowAdmob.Instance.ShowBigBanner ();
			popupExit.SetActive (true);
		}
	}


	/// <summary>
	/// Empty callback passed to OneSignal.Init, so notification content is not acted on.
	/// </summary>
	private static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}

}
