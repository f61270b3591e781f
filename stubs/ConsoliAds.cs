// Stand-in for the ConsoliAds ad SDK: shows no ad; logs and records each interstitial asked for.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour {
	public static ConsoliAds Instance;
	public List<int> shown = new List<int>();

	void Awake () {
		Instance = this;
	}

	public void ShowInterstitial (int sceneIndex) {
		Debug.Log("ConsoliAds: interstitial " + sceneIndex);
		shown.Add(sceneIndex);
	}
}
