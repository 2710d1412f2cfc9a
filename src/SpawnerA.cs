/*
 * Spawns pooled traffic cars in repeating cycles while PlayerController.globalSpeed allows it.
 * Update starts SpawnCor whenever no cycle is running. Each cycle rolls cars, delays and an x
 * offset, spawns one car, then spawns a second either at the other position or again at the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean;

public class SpawnerA : MonoBehaviour
{

    public GameObject[] carPrefabs;

    public Vector3 spawnPosition1;

    public Vector3 spawnPosition2;


    private bool spawnOnce;

    private int dice_car1;
    private int dice_car2;

    public int dice_repeat;


    private int dice_Time;
    private int _randomDelay;
    private float _randomPos;

    public bool canSpawn;


    /// <summary>
    /// Deactivating the object stops a running cycle before it clears spawnOnce; resetting it here
    /// lets Update start a new cycle.
    /// </summary>
    void OnEnable()
    {

        spawnOnce = false;
        canSpawn = true;

    }


    void Update()
    {

        // A value of 0 stops new cycles and 1 resumes them; any other value keeps the last state.
        // A cycle already running is not interrupted.
        if (PlayerController.globalSpeed == 0){

            canSpawn = false;
        }

        if(PlayerController.globalSpeed == 1){

            canSpawn = true;
        }


        if (!spawnOnce && canSpawn) {
            StartCoroutine(SpawnCor());
        }

        
      



    }


    IEnumerator SpawnCor() {

       

        spawnOnce = true;
        // Integer Random.Range excludes its maximum: cars 0 to 8, so carPrefabs needs at least
        // nine entries, and delays of 1 or 2 seconds.
        dice_car1 = Random.Range(0, 9);     
        dice_car2 = Random.Range(0, 9);
        dice_Time = Random.Range(1, 3);
        dice_repeat = Random.Range(0, 2);


        _randomDelay = Random.Range(1, 3);
        _randomPos = Random.Range(-0.3f, 0.3f);

        yield return new WaitForSeconds(dice_Time);

        LeanPool.Spawn(carPrefabs[dice_car1], spawnPosition1 + new Vector3(_randomPos, 0, 0), Quaternion.Euler(0, 0, 0));


        // Total wait is dice_Time plus _randomDelay. For example, 2 + 1 means 3 seconds after the
        // first car.
        yield return new WaitForSeconds(dice_Time + _randomDelay);

        if (dice_repeat == 0){

            yield return new WaitForSeconds(dice_Time);

            LeanPool.Spawn(carPrefabs[dice_car2], spawnPosition2 + new Vector3(_randomPos, 0, 0), Quaternion.Euler(0, 0, 0));
        
        }

        else if(dice_repeat == 1){

            // This case picks only from cars 0 to 6 and spawns at spawnPosition1 without the x
            // offset.
            dice_car2 = Random.Range(0, 7);
        
            LeanPool.Spawn(carPrefabs[dice_car2], spawnPosition1, Quaternion.Euler(0, 0, 0));
        
        }

        spawnOnce = false;



    }
}
