/*
 * On the first launch, unlocks every car and level and sets RemoveAds. It then marks the first run
 * done, so later launches skip the block.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
        // The default of false makes a missing key count as a first launch.
        if (!PlayerPrefsX.GetBool(AppConstants.IS_FIRST_TIME, false))
        {
            PlayerPrefsX.SetBool(AppConstants.Car2, true);
            PlayerPrefsX.SetBool(AppConstants.Car3, true);
            PlayerPrefsX.SetBool(AppConstants.Car4, true);
            PlayerPrefsX.SetBool(AppConstants.Level2, true);
            PlayerPrefsX.SetBool(AppConstants.Level3, true);
            PlayerPrefsX.SetBool(AppConstants.Level4, true);
            PlayerPrefsX.SetBool(AppConstants.Level5, true);
            PlayerPrefsX.SetBool(AppConstants.Level6, true);
            PlayerPrefsX.SetBool(AppConstants.Level7, true);
            PlayerPrefsX.SetBool(AppConstants.Level8, true);
            PlayerPrefsX.SetBool(AppConstants.Level9, true);
            PlayerPrefsX.SetBool(AppConstants.Level10, true);
            PlayerPrefsX.SetBool(AppConstants.IS_FIRST_TIME, true);
            PlayerPrefsX.SetBool(AppConstants.RemoveAds, true);
        }
    }

}
