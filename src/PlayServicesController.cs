/*
 * Connects the game to Play Games through Unity's Social API. Start activates the platform. Each
 * of the two login methods authenticates first; on success it opens the leaderboard or the
 * achievements screen, and on failure it briefly flashes alertConnection. The leaderboard path
 * also submits the saved high score before showing the board. Each numbered achievement method
 * reports full progress on one fixed ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.Advertisements;

public class PlayServicesController : MonoBehaviour {

	public GameObject alertConnection;
	private int score;

	void Start () {
		// Makes PlayGamesPlatform the active Social implementation, which the cast of
		// Social.Active in the leaderboard login depends on.
		PlayGamesPlatform.Activate ();
	}

	public void GPGLoginLeaderBoard () {

		// Read before authenticating; GetInt returns 0 when the key has never been saved.
		score = PlayerPrefs.GetInt ("High Score");

		// Everything that needs a signed-in user is kept inside this callback.
		Social.localUser.Authenticate( (bool success) =>
			{
				if (success) {
					
					Debug.Log ("Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName + 
						"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;
					Debug.Log (userInfo);
					// The score is submitted before the board opens, and ReportScore only logs
					// whether the submission worked.
					ReportScore (score, "LEADERBOARD_ID");
					(Social.Active as PlayGamesPlatform).SetDefaultLeaderboardForUI("LEADERBOARD_ID");
					Social.ShowLeaderboardUI();
                   
                  

				} else {

					StartCoroutine (AlertCor ());
				}
			}
		);
	
	}

	public void GPGLoginAchievs () {


		Social.localUser.Authenticate( (bool success) =>
			{
				if (success) {

					Debug.Log ("Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName + 
						"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;
					Debug.Log (userInfo);
					Social.ShowAchievementsUI();
					


				} else {

					StartCoroutine (AlertCor ());
				}
			}
		);

	}

	/// <summary>
	/// The int high score widens to long here; the outcome is only logged and never retried.
	/// </summary>
	void ReportScore (long score, string leaderboardID) {
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score, leaderboardID, (bool success) =>
			{
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			}
		);
	}

	public void AchievmentOne () {

		// A progress value of 100 marks the achievement as complete; the callback is empty, so the
		// result is not acted on.
		Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f,  (bool success) =>
			{
				
			}
		);


	}

	public void AchievmentTwo () {

		Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f,  (bool success) =>
			{
			}
		);


	}
	public void AchievmentThree () {

		Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentFour () {

		Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentFive () {

		Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentSix () {

		Social.ReportProgress("ACHIEVEMENT_ID_6", 100.0f,  (bool success) =>
			{

			}
		);


	}




	public void AchievmentSeven () {

		Social.ReportProgress("ACHIEVEMENT_ID_7", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentEight () {

		Social.ReportProgress("ACHIEVEMENT_ID_8", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentNine () {

		Social.ReportProgress("ACHIEVEMENT_ID_9", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void AchievmentTen () {

		Social.ReportProgress("ACHIEVEMENT_ID_10", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void Achievment11 () {

		Social.ReportProgress("ACHIEVEMENT_ID_11", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void Achievment12 () {

		Social.ReportProgress("ACHIEVEMENT_ID_12", 100.0f,  (bool success) =>
			{

			}
		);


	}
	public void Achievment13 () {

		Social.ReportProgress("ACHIEVEMENT_ID_13", 100.0f,  (bool success) =>
			{

			}
		);


	}




	/// <summary>
	/// Waits 0.1 seconds, shows the alert for 0.5 seconds, then hides it; it is started only when
	/// sign-in fails.
	/// </summary>
	IEnumerator AlertCor () {

		yield return new WaitForSeconds(0.1f);
		alertConnection.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		alertConnection.SetActive (false);
	}





}
