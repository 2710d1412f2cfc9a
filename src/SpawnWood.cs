/*
 * Spawns four pooled wood objects in a short burst under this object's Rigidbody2D, alternating
 * slightly left and right, and ignores new requests until the burst has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean;

public class SpawnWood : MonoBehaviour
{

    public GameObject wood;
    Rigidbody2D _rb;
    private Vector2 _pos;

    private bool spawnOnce;

    void Start()
    {
        _rb = GetComponent<Rigidbody2D> ();
        spawnOnce = false;

    }

    void Wood() {


        // StartCoroutine runs WoodCor up to its first yield before returning, so spawnOnce is
        // already true when Wood returns.
        if (!spawnOnce) {
            StartCoroutine(WoodCor());
        }

        

    }

    IEnumerator WoodCor() {

        spawnOnce = true;

        // The position is read once, so all four pieces appear one unit below where the body was
        // when the burst began, at 0, 0.1, 0.3 and 0.4 seconds, and then move with this object as
        // its children.
        _pos = _rb.position;
        float xOffset = 0.001f;

        GameObject newWood1 = LeanPool.Spawn(wood, new Vector3(_pos.x - xOffset, _pos.y - 1f, -6f), Quaternion.Euler(0, 0, 0));
        newWood1.transform.parent = gameObject.transform;

        yield return new WaitForSeconds(0.1f);

        GameObject newWood2 = LeanPool.Spawn(wood, new Vector3(_pos.x + xOffset, _pos.y - 1f, -6f), Quaternion.Euler(0, 0, 0));
        newWood2.transform.parent = gameObject.transform;

        yield return new WaitForSeconds(0.2f);

        GameObject newWood3 = LeanPool.Spawn(wood, new Vector3(_pos.x - xOffset, _pos.y - 1f, -6f), Quaternion.Euler(0, 0, 0));
        newWood3.transform.parent = gameObject.transform;

        yield return new WaitForSeconds(0.1f);

        GameObject newWood4 = LeanPool.Spawn(wood, new Vector3(_pos.x + xOffset, _pos.y - 1f, -6f), Quaternion.Euler(0, 0, 0));
        newWood4.transform.parent = gameObject.transform;


        spawnOnce = false;

    }

}
