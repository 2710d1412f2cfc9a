using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coins collected on the road: added to the "Money" balance that the garage spends.
/// </summary>
public class MoneyController : MonoBehaviour {

    public Text moneyText;

    void Start() {
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();
    }

    public void MoneyPlusOne() {
        int money = PlayerPrefs.GetInt("Money") + 1;
        PlayerPrefs.SetInt("Money", money);
        moneyText.text = money.ToString();
    }
}
