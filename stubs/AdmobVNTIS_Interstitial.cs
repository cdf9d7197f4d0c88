// Stand-in for the AdMob plug-in's interstitial component: it shows no ad, it only says that one
// would show.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void showInterstitial () {
		Console.WriteLine ("AdmobVNTIS_Interstitial: an interstitial ad would show");
	}
}
