/*
 * Runs two endless, independent spawn cycles: one coroutine places objects from objectsToSpawn
 * along with coin patterns, and the other places four power-ups in random lanes with a coin trail.
 * Update starts each coroutine whenever its flag is false. StartCoroutine runs the body up to its
 * first yield at once, so the flag is set before Update returns and at most one run of each cycle
 * is active. Every object is taken from LeanPool. All waits use WaitForSeconds, which follows
 * scaled time, so a Time.timeScale of zero holds both cycles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Lean;

public class OtherSpawner : MonoBehaviour {

	/// <summary>
	/// True while an ObjectsSpawner run is in progress; the coroutine sets it on entry and clears
	/// it as its last step.
	/// </summary>
	private bool spawnOnce;
	private bool spawnPowerUps;

	/// <summary>
	/// ObjectsSpawner reads indices 0 to 5, so this array needs at least six entries.
	/// </summary>
	public GameObject[] objectsToSpawn;
	/// <summary>
	/// Indices 0 to 3 are read in order, one for each PowerUpSpawner step.
	/// </summary>
	public GameObject[] powerUps;

	public GameObject moneyPrefab;

	/// <summary>
	/// Needs at least four entries, because lanes are drawn with Random.Range(0, 4), which gives 0
	/// to 3.
	/// </summary>
	public Vector3[] powerUpSpawnPositions;
	/// <summary>
	/// _randomTime holds the latest ObjectsSpawner delay and is reused later in the same run;
	/// _randomTime2 holds the PowerUpSpawner delays.
	/// </summary>
	private int _randomTime, _randomTime2;

	public GameObject spawnerA;
	/// <summary>
	/// Switched off for a window around the objectsToSpawn[3] spawn near the end of each
	/// ObjectsSpawner run.
	/// </summary>
	public GameObject spawnerB;

	private int dice_Line;

	// Use this for initialization
	void Start () {
		spawnPowerUps = false;
		spawnOnce = false;
		// Seeds from the clock; the cast keeps only the low 32 bits of the tick count, which still
		// differ between launches.
		Random.InitState ((int)System.DateTime.Now.Ticks);
	}
	
	// Update is called once per frame
	void Update () {

		if (!spawnOnce) {
			StartCoroutine (ObjectsSpawner ());
		}

		if (!spawnPowerUps) {

			StartCoroutine (PowerUpSpawner ());
		}




	}

	IEnumerator ObjectsSpawner () {

		spawnOnce = true;


		// Random.Range with int arguments excludes the upper bound, so this gives 10 to 14 and the
		// first wait lasts 15 to 19 seconds.
		_randomTime = Random.Range (10, 15);
		yield return new WaitForSeconds (5 + _randomTime);
		LeanPool.Spawn (objectsToSpawn [0], new Vector3 (-2.9f, 22f, -6f), Quaternion.Euler (0, 0, 0));


		_randomTime = Random.Range (3, 15);
		yield return new WaitForSeconds (_randomTime);
		LeanPool.Spawn (objectsToSpawn [1], new Vector3 (-1.6f, 22f, -6f), Quaternion.Euler (0, 0, 0));

		// Gives 5 to 14; the value stays in _randomTime and is reused for the wait after the coin
		// grid.
		_randomTime = Random.Range (5, 15);

		yield return new WaitForSeconds (_randomTime);


		// A single roll picks one of three patterns: up to 0.3, coins alternating with
		// objectsToSpawn[2] in the centre; above 0.3 up to 0.7, objectsToSpawn[4]; above 0.7,
		// objectsToSpawn[5] on a random side.
		float rnd = Random.value;

		if (rnd <= 0.3f) {


			// Four coins and three objectsToSpawn[2] alternate at x = 0, 0.5 seconds apart, so the
			// column takes 3 seconds to lay out.
			LeanPool.Spawn (moneyPrefab, new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.5f);


			LeanPool.Spawn (objectsToSpawn [2], new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.5f);

			LeanPool.Spawn (moneyPrefab, new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.5f);
			LeanPool.Spawn (objectsToSpawn [2], new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.5f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.5f);
			LeanPool.Spawn (objectsToSpawn [2], new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.5f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (0f, 22f, -6f), Quaternion.Euler (0, 0, 0));




		} else if (rnd > 0.3f && rnd <= 0.7f) {
			
			LeanPool.Spawn (objectsToSpawn [4], new Vector3 (0f, 32f, -6f), Quaternion.Euler (0, 0, 0));

		} else if (rnd > 0.7f && rnd <= 1f) {
			// A coin flip places it at x = 1.9 or x = -1.9.
			if (Random.value < 0.5f) {
				LeanPool.Spawn (objectsToSpawn [5], new Vector3 (1.9f, 32f, -6f), Quaternion.Euler (0, 0, 0));

			} else {
				LeanPool.Spawn (objectsToSpawn [5], new Vector3 (-1.9f, 32f, -6f), Quaternion.Euler (0, 0, 0));
			}


		}



		yield return new WaitForSeconds (2f);

		// Half the time coins go in four lanes at x = -3, -1, 1 and 3 for four rows 0.25 seconds
		// apart, giving 16 coins; otherwise only the two left lanes are used, giving 8.
		if (Random.value < 0.5f) {


			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (3f, 22f, -6f), Quaternion.Euler (0, 0, 0));


		} else {
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.25f);
			LeanPool.Spawn (moneyPrefab, new Vector3 (-3f, 22f, -6f), Quaternion.Euler (0, 0, 0));
			LeanPool.Spawn (moneyPrefab, new Vector3 (-1f, 22f, -6f), Quaternion.Euler (0, 0, 0));
		}


		// _randomTime still holds the 5 to 14 draw from above, so this wait lasts 8 to 17 seconds.
		yield return new WaitForSeconds (3 + _randomTime);

		// spawnerB stays off from 6 seconds before objectsToSpawn[3] appears until 2 seconds after
		// it.
		spawnerB.SetActive (false);

		yield return new WaitForSeconds (6f);

		// This spawn sits at z = 0, while every other spawn uses -6.
		LeanPool.Spawn (objectsToSpawn [3], new Vector3 (2.67f, 22f, 0f), Quaternion.Euler (0, 0, 0));

		yield return new WaitForSeconds (2f);

		spawnerB.SetActive (true);

		yield return new WaitForSeconds (10f);


		// The flag is cleared last so that the next Update starts a new cycle only after the full
		// 10-second gap.
		spawnOnce = false;


	}

	/// <summary>
	/// Spawns four power-ups in order, each in a freshly drawn lane after a random delay, and lays
	/// a coin trail after the second one.
	/// </summary>
	IEnumerator PowerUpSpawner () {

		spawnPowerUps = true;


		dice_Line = Random.Range (0, 4);


		_randomTime2 = Random.Range (10, 12);
		yield return new WaitForSeconds (_randomTime2);
		LeanPool.Spawn (powerUps [0], powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));


		dice_Line = Random.Range (0, 4);


		_randomTime2 = Random.Range (2, 8);
		yield return new WaitForSeconds (_randomTime2);
		LeanPool.Spawn (powerUps [1], powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));


		// The trail reuses dice_Line, so the coins follow powerUps[1] down its lane: three coins,
		// or five in the other branch, spaced 0.3 and then 0.2 seconds apart.
		if (Random.value < 0.5f) {

			yield return new WaitForSeconds (0.3f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.2f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.2f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));
		} else {

			yield return new WaitForSeconds (0.3f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.2f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.2f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

			yield return new WaitForSeconds (0.2f);

			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));
			yield return new WaitForSeconds (0.2f);
			LeanPool.Spawn (moneyPrefab, powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));



		}

		dice_Line = Random.Range (0, 4);

		// Waits 8 or 9 seconds before each of the last two power-ups.
		_randomTime2 = Random.Range (8, 10);
		yield return new WaitForSeconds (_randomTime2);
		LeanPool.Spawn (powerUps [2], powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));

		dice_Line = Random.Range (0, 4);


		_randomTime2 = Random.Range (8, 10);
		yield return new WaitForSeconds (_randomTime2);
		LeanPool.Spawn (powerUps [3], powerUpSpawnPositions [dice_Line], Quaternion.Euler (0, 0, 0));






		// The flag is cleared right after the last spawn, so the next cycle starts on the
		// following frame and opens with its own 10 to 11 second wait.
		spawnPowerUps = false;



	}


}
