/*
 * Counts app sessions in PlayerPrefs and, once the count passes six for a non-premium player,
 * shows an ad and resets the count.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdController : MonoBehaviour
{
    public int sessionId;

    private int prem;

    public void CountSession()
    {
        sessionId = PlayerPrefs.GetInt("SessionID");

        prem = PlayerPrefs.GetInt("Premium");

        sessionId++;

        PlayerPrefs.SetInt("SessionID", sessionId);

        // A stored count of 6 becomes 7 here and shows the ad; a Premium value of 1 or an ad that
        // isn't ready skips it, and the count keeps climbing.
        if (sessionId > 6 && prem != 1 && Advertisement.IsReady())
        {
            sessionId = 0;
            Advertisement.Show();
            PlayerPrefs.SetInt("SessionID", 0);
        }

    }

}
