// Stand-in for the Facebook SDK's FB class. Facebook's service is not rebuilt: Init only marks it initialized.
using System;
using UnityEngine;

public static class FB
{
	public static bool IsInitialized;

	public static void Init (Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete ();
	}

	public static void ActivateApp ()
	{
		Debug.Log ("Facebook: app activated");
	}
}
