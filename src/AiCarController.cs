/*
 * Pooled traffic car that moves only along y by MovePosition on its Rigidbody2D, at a speed picked
 * each frame from the static PlayerController.globalSpeed: 0 stops it, 1 uses the inspector speed,
 * 2 doubles it, and a bridge trigger pins it at 12. Heading cars always move down; other cars move
 * up until a global stop, then turn dynamic and drift down. A hit from a bullet, or from the
 * player while globalPowerUpOne is set, spawns explosion, wheel and parts effects from the pool
 * and despawns the car; a bullet hit also adds score, plays a sound and shakes the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AiCarController : MonoBehaviour
{
    [Header("Settings:")]
    public float speed;
    /// <summary>
    /// True cars always move toward negative y in FixedUpdate; false cars move up until globalSpeed
    /// drops to 0.
    /// </summary>
    public bool heading;
    public GameObject explosionPrefab;
    public GameObject wheelPrefab;
    public GameObject partsPrefab;

    private Rigidbody2D _rb;
    private Vector2 velocity;
    private Vector2 _pos;

    private bool afterCrash;
    /// <summary>
    /// Set by StopCar so Update does not start it again while globalSpeed stays 0.
    /// </summary>
    private bool oneCor;
    /// <summary>
    /// Blocks a second crash routine for the same pooled life; OnEnable clears it for the next
    /// spawn.
    /// </summary>
    private bool crashOnce;
    private bool onBridge;

    private float cachedSpeed;
    private float cachedSpeedIncr;

    private GameObject _manager;
    private GameScore _scoreController;

    public GameObject scoreFloating;

    public AudioClip explosionSound;
    private AudioSource _audioSound;
    private GameObject _audioObject;

    private GameObject _cam;


    private void Awake()
    {

        oneCor = false;
        crashOnce = false;
        _cam = GameObject.Find("Main Camera");
        _audioObject = GameObject.Find("Audio Sound Src");
        _audioSound = _audioObject.GetComponent<AudioSource>();

        _rb = GetComponent<Rigidbody2D>();
        // Kinematic, so collisions don't push the car and MovePosition alone sets its path.
        _rb.isKinematic = true;

        // Both speeds come from the inspector value before any bridge can change speed; for
        // example a speed of 10 gives 10 at globalSpeed 1 and 20 at globalSpeed 2.
        cachedSpeedIncr = speed*2;
        cachedSpeed = speed;

        velocity = new Vector2(0, -1 * speed);
    }


    /// <summary>
    /// Resets per-spawn state when the pool reuses the car; speed itself is restored by Update from
    /// the cached values on the next frame.
    /// </summary>
    private void OnEnable()
    {
        _rb.isKinematic = true;
        velocity = new Vector2(0, -1 * speed);
        crashOnce = false;
        onBridge = false;
    }


    private void Update()
    {

        // A global stop sets afterCrash so FixedUpdate reverses non-heading cars, and they halt a
        // second later through StopCar.
        if (PlayerController.globalSpeed == 0)
        {
            afterCrash = true;

            if (!oneCor && !heading)
            {
                StartCoroutine(StopCar());
            }
           
        }
        // A car on a bridge keeps the bridge speed until it goes back to the pool.
        else if(PlayerController.globalSpeed == 1 && !onBridge)
        {
            afterCrash = false;
            speed = cachedSpeed;
        }
        else if(PlayerController.globalSpeed == 2 && !onBridge)
        {
            afterCrash = false;
            speed = cachedSpeedIncr;
        }


        // Cars that pass below y -40 go back to the pool instead of being destroyed.
        if (_rb.position.y < -40f)
        {
            Lean.LeanPool.Despawn(gameObject);
        }
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        
        // Touching the player only wrecks the car while the power-up flag is on; otherwise this
        // method does nothing for the player.
        if (col.gameObject.tag == "Player" && PlayerController.globalPowerUpOne && !crashOnce)
        {
            StartCoroutine(AfterCrash());
            
        }
        else if (col.gameObject.tag == "Bullet" && !crashOnce)
        {
            // The score component is looked up on each bullet hit, before the coroutine needs it.
            _manager = GameObject.Find("GameManager");
            _scoreController = _manager.GetComponent<GameScore>();

            StartCoroutine(AfterCrashBullet());
        }

    }


    void OnTriggerEnter2D(Collider2D col)
    {

        if( col.gameObject.tag == "Bridge" && !crashOnce)
        {
            // Bridge speed 12 ignores globalSpeed, because Update skips its speed branches while
            // onBridge is true.
            speed = 12f;
            onBridge = true;
        }

    }


    private void FixedUpdate()
    {
        if (!heading)
        {
            if (!afterCrash)
            {
                velocity = new Vector2(0, 1 * speed);
                _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
            }

            // The body turns dynamic here and moves down at the current speed, which StopCar sets
            // to 0 one second after the stop began.
            if (afterCrash)
            {
                _rb.isKinematic = false;
                velocity = new Vector2(0, -1 * speed);
                _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
            }
        }
        else if(heading)
        {
            velocity = new Vector2(0, -1 * speed);
            _rb.MovePosition(_rb.position + velocity * Time.fixedDeltaTime);
        }

    }

    /// <summary>
    /// Waits one second so the car keeps drifting before it halts.
    /// </summary>
    IEnumerator StopCar ()
    {
        oneCor = true;
        yield return new WaitForSeconds(1f);
        speed = 0f;
    }

    /// <summary>
    /// crashOnce is set first so further contacts in the same frame are ignored; effects spawn at
    /// the car's position at z -6, the explosion one unit higher, and then the car returns to the
    /// pool.
    /// </summary>
    IEnumerator AfterCrash()
    {
        crashOnce = true;
        _pos = _rb.position;

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y + 1, -6f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(partsPrefab, new Vector3(_pos.x, _pos.y, -6f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(wheelPrefab, new Vector3(_pos.x, _pos.y, -6f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Despawn(gameObject);

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Runs the same wreck as AfterCrash, but also credits score through GameScore.PlusTen, shows a
    /// floating score at z -8 and plays the explosion clip on the shared audio source.
    /// </summary>
    IEnumerator AfterCrashBullet()
    {
        crashOnce = true;
        _pos = _rb.position;

        _scoreController.PlusTen();
        Lean.LeanPool.Spawn(scoreFloating, new Vector3(_pos.x, _pos.y , -8f), Quaternion.Euler(0, 0, 0));
        _audioSound.PlayOneShot(explosionSound, 1f);

        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y, -6f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(wheelPrefab, new Vector3(_pos.x, _pos.y, -6f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(partsPrefab, new Vector3(_pos.x, _pos.y, -6f), Quaternion.Euler(0, 0, 0));

        // SendMessage calls Shake on the camera's components, which plays the "camerashake"
        // animation.
        _cam.SendMessage("Shake");
        Lean.LeanPool.Despawn(gameObject);

        yield return new WaitForSeconds(0.1f);
    }


}
