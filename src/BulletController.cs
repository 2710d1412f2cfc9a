/*
 * Pooled bullet that moves up at bulletSpeed, stops after 0.35 seconds, plays its destroy
 * animation and returns to the pool 0.1 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletController : MonoBehaviour
{
    //public variable in unity for bullet speed
    public float bulletSpeed;

    private Rigidbody2D _rb;
    private Vector2 velocity;
    private Animator _animator;

    void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        velocity = new Vector2(0, 1 * bulletSpeed);
        
    }

    void OnEnable()
    {
        velocity = new Vector2(0, 1 * bulletSpeed);
        // Started on every enable, so each bullet the pool reuses gets its own fresh 0.35 second
        // lifetime.
        StartCoroutine("TimeoutDestroyCor");
        _animator.Play(Animator.StringToHash("bullet_idle"));
    }


    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the step matches
        // Time.fixedDeltaTime.
        _rb.MovePosition(_rb.position + velocity * Time.deltaTime);
    }

    IEnumerator TimeoutDestroyCor ()
    {
        yield return new WaitForSeconds(0.35f);
        velocity = new Vector2(0, 0);
        _animator.Play(Animator.StringToHash("bullet_destroy"));
        yield return new WaitForSeconds(0.1f);
        Lean.LeanPool.Despawn(gameObject);
    }


}
