#pragma warning disable 0649
using UnityEngine;

public class TestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Intended to be hooked to a UI button to show an interstitial directly.
	/// </summary>
	public void ShowAd() {
		AdManager.ShowInitAd ();
	}
}
