using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score of one run: grows with the distance driven and by ten for each car destroyed, and keeps
/// the best run under "High Score".
/// </summary>
public class GameScore : MonoBehaviour {

    public Text scoreText;
    public float pointsPerSecond = 10.0f;

    private float score;
    private bool counting;

    void Start() {
        score = 0.0f;
        counting = true;
    }

    /// <summary>
    /// Grows by PlayerController.globalSpeed, so nitro doubles the rate and a crash stops it.
    /// </summary>
    void Update() {
        if (counting) {
            score += PlayerController.globalSpeed * pointsPerSecond * Time.deltaTime;
        }
        scoreText.text = ((int)score).ToString();
    }

    public void PlusTen() {
        score += 10.0f;
    }

    /// <summary>
    /// Ends the counting and stores the score under "High Score" when it beats the one kept
    /// there.
    /// </summary>
    public void StopScore() {
        counting = false;
        if ((int)score > PlayerPrefs.GetInt("High Score")) {
            PlayerPrefs.SetInt("High Score", (int)score);
        }
    }
}
