// Stand-in for the project's AdMob ads. The ad service is not rebuilt: showing the big banner prints that it shows.
using UnityEngine;

public class ShowAdmob
{
	public static readonly ShowAdmob Instance = new ShowAdmob ();

	public void ShowBigBanner ()
	{
		Debug.Log ("ad: big banner shows");
	}
}
