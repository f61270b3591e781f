/*
 * Holds level UI state and actions: a countdown cut by each frame's delta time, the kill reward
 * added to stored currency, and show and hide calls.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {
	// The level's time left, in seconds.
	public float levelTime;
	public int killCash;
	public GameObject successDialog;
	public GameObject fadePanel;
	public GameObject player;

	void Update () {
		levelTime -= Time.deltaTime;
	}

	public void GiveCash () {
		// With no stored currency, the first kill with killCash 100 stores 100.
		PlayerPrefs.SetInt(AppConstants.Currency, PlayerPrefs.GetInt(AppConstants.Currency) + killCash);
	}

	public void Dia_Success () {
		successDialog.SetActive(true);
	}

	public void ShowFadePanel () {
		fadePanel.SetActive(true);
	}

	public void hidePlayer () {
		player.SetActive(false);
	}

	public void showPlayer () {
		player.SetActive(true);
	}
}
