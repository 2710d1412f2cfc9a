/*
 * Deactivates the assigned reward effect object when SwitchOff is called.
 */
using UnityEngine;


public class RewardEffectDisabler : MonoBehaviour {

    public GameObject rewardEffect;

    public void SwitchOff() {
        rewardEffect.SetActive(false);
    }
}
