/*
 * Plays the Unity Ads "rewardedVideo" placement and rewards only a finished view. A finished
 * result shows the reward effect and sends RewardPlayer to the shop manager; a skipped or failed
 * result is only logged. When the ad isn't ready, an alert shows for one second instead.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Advertisements;

public class RewarededAd : MonoBehaviour {

    public GameObject shopManager;
    public GameObject rewardEffect;
    public GameObject alert;

    public void ShowRewardedAd() {

        if (Advertisement.IsReady("rewardedVideo")) {
            // HandleShowResult is called once the ad closes, with its outcome.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        } else {
            StartCoroutine(AdAlert());
        }

    }

    void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                rewardEffect.SetActive(true);
                // SendMessage needs a RewardPlayer method on some component of shopManager.
                shopManager.SendMessage("RewardPlayer");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    IEnumerator AdAlert() {
        alert.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        alert.SetActive(false);
    }

}
