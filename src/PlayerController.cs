/*
 * Drives the player's car. Held left and right buttons set flags, and FixedUpdate turns those
 * flags into sideways kinematic moves with a smoothed tilt. Collisions, sorted by tag, collect
 * money, start timed power-ups or end the run. Speed and power-up state sit in public static
 * fields, and Start resets them on every load. A crash stops steering, zeroes the shared speed,
 * hides spawners and effects, plays a staged explosion, and after 0.8 seconds swaps the main
 * canvas for the crash canvas, stopping every coroutine still running on this component.
 */
using UnityEngine;

using System.Collections;

public class PlayerController : MonoBehaviour {

    /// <summary>
    /// Made kinematic in Start, so the car moves only through MovePosition and is never pushed by
    /// what it hits.
    /// </summary>
    private Rigidbody2D _rb;
    private Transform _tr;
    /// <summary>
    /// Last sampled body position, set on each collision and steer, and read by AfterCrash to place
    /// explosions.
    /// </summary>
    private Vector2 _pos;

    [Header("Setup:")]
    public static bool winter;
    [Range(0, 20)]
    public int steeringSpeed;
    /// <summary>
    /// Indexed by the saved "Car Type" value from 0 to 17, so it needs an entry at every index that
    /// can be saved.
    /// </summary>
    public Sprite[] carSprites;

    [Space(5)]
    public Transform firePoint1;
    public Transform firePoint2;
    private Vector3 firePosition1;
    private Vector3 firePosition2;
    public GameObject bulletPrefab;
    public GameObject gunObject;
    private Animator gunAnimator;

    /// <summary>
    /// Index 0 is the shield effect, 1 the nitro particles and 2 the magnet effect; PlayerCrash
    /// touches all three, so the array needs at least three entries.
    /// </summary>
    public GameObject[] puEffects;
    public GameObject particleDust;
    public GameObject particleWheel;
    public GameObject explosionPrefab;
    public Sprite crashedSprite;

    [Space(5)]
    public AudioSource _audioSound;
    public AudioClip explosionSound;
    public AudioClip steerSound;
    public AudioClip moneySound;
    public AudioClip[] powerUpSounds;

    [Space(5)]
    public PlayServicesController _gpg;
    public MoneyController _moneyController;
    public GameScore _scoreController;

    [Space(5)]
    public GameObject moneyFloating;
    public GameObject scoreFloating;

    [Space(5)]
    public GameObject _cam;

    [Space(5)]
    public GameObject spawnerA;
    public GameObject spawnerB;
    public GameObject spawner;

    [Space(5)]
    public GameObject mainCanvas;
    public GameObject crashCanvas;

    private bool turningLeft;
    private bool turningRight;
    /// <summary>
    /// Cleared for good by PlayerCrash; it gates steering, button input and the effects of nitro
    /// and magnet.
    /// </summary>
    private bool canGo;
    private bool hasGun;
    private bool shooting;
    /// <summary>
    /// Each is true for 0.1 seconds after a button release in winter, and FixedUpdate keeps
    /// steering that way while it holds.
    /// </summary>
    private bool skidL;
    private bool skidR;

    private Vector2 velocity;

    private SpriteRenderer _sprRend;

    private int carType;

    [Space(5)]
    public float smoothTilt = 10.0f;
    public float tiltAngle = 10.0f;
    /// <summary>
    /// Set to 1 for left and -1 for right; multiplied by tiltAngle it gives the target z angle, for
    /// example +10 degrees when steering left with tiltAngle 10.
    /// </summary>
    private int tiltDirection;

    /// <summary>
    /// True only during the 0.4 second explosion sequence in AfterCrash, so car, rocket, police and
    /// bridge hits can't start a second crash meanwhile.
    /// </summary>
    private bool crashOnce;
    /// <summary>
    /// Set by the first Steering burst of a press and cleared on release, so each press spawns dust
    /// once.
    /// </summary>
    private bool oneParticle;
    private GameObject playerSprite;
    /// <summary>
    /// 1 is normal speed, 2 is nitro and 0 means crashed.
    /// </summary>
    public static int globalSpeed;
    /// <summary>
    /// Shield flag: while it is true, hitting a car or police car scores instead of crashing, and
    /// PoliceDestroyer reads it too.
    /// </summary>
    public static bool globalPowerUpOne;
    public static bool globalPowerUpTwo;
    public static bool globalPowerUpThree;
    public static bool globalPowerUpFour;
    private ParticleSystem pu2particle;
    private Animator pu1animator;
    /// <summary>
    /// Handle of the running PowerUpOne, kept so a new shield pickup can stop it.
    /// </summary>
    private Coroutine shieldCor;


    void Start() {

        hasGun = false;
        gunObject.SetActive(false);
        gunAnimator = gunObject.GetComponent<Animator>();
        playerSprite = GameObject.Find("PlayerSprite");
        _sprRend = playerSprite.GetComponent<SpriteRenderer>();
        _rb = GetComponent<Rigidbody2D>();
        // Kinematic bodies ignore collision forces, so position changes only through TurnLeft and
        // TurnRight.
        _rb.isKinematic = true;
        _tr = transform;
        // The nitro particles stay active with zero emission, so NitroSpeed only has to change the
        // rate.
        puEffects[1].SetActive(true);
        pu2particle = puEffects[1].GetComponent<ParticleSystem>();
        var pu2emission = pu2particle.emission;
        pu2emission.rateOverTime = 0;
        puEffects[0].SetActive(false);
        canGo = true;
        oneParticle = false;
        crashOnce = false;
        // Static fields outlive a scene reload, so every run starts from these values.
        globalSpeed = 1;
        globalPowerUpOne = false;
        globalPowerUpTwo = false;
        globalPowerUpThree = false;
        globalPowerUpFour = false;
        // GetInt returns 0 when the key is missing, giving the first sprite; a value outside 0 to
        // 17 leaves the sprite as it was.
        carType = PlayerPrefs.GetInt("Car Type");
        if (carType == 0) {
            _sprRend.sprite = carSprites[0];
        } else if (carType == 1) {
            _sprRend.sprite = carSprites[1];
        } else if (carType == 2) {
            _sprRend.sprite = carSprites[2];
        } else if (carType == 3) {
            _sprRend.sprite = carSprites[3];
        } else if (carType == 4) {
            _sprRend.sprite = carSprites[4];
        } else if (carType == 5) {
            _sprRend.sprite = carSprites[5];
        } else if (carType == 6) {
            _sprRend.sprite = carSprites[6];
        } else if (carType == 7) {
            _sprRend.sprite = carSprites[7];
        } else if (carType == 8) {
            _sprRend.sprite = carSprites[8];
        } else if (carType == 9) {
            _sprRend.sprite = carSprites[9];
        } else if (carType == 10) {
            _sprRend.sprite = carSprites[10];
        } else if (carType == 11) {
            _sprRend.sprite = carSprites[11];
        } else if (carType == 12) {
            _sprRend.sprite = carSprites[12];
        } else if (carType == 13) {
            _sprRend.sprite = carSprites[13];
        } else if (carType == 14) {
            _sprRend.sprite = carSprites[14];
        } else if (carType == 15) {
            _sprRend.sprite = carSprites[15];
        } else if (carType == 16) {
            _sprRend.sprite = carSprites[16];
        } else if (carType == 17) {
            _sprRend.sprite = carSprites[17];
        }
    }


    void FixedUpdate() {

        if (canGo) {

            // With exactly one button held the car turns; with both or neither held it
            // straightens.
            if (turningLeft && !turningRight) {
                TurnLeft();
            }

            if (turningRight && !turningLeft) {
                TurnRight();
            }

            if (turningRight && turningLeft) {
                TiltBack();
            }
                
            if (!turningRight && !turningLeft) {
                TiltBack();
            }

            // Past either edge the Turn methods neither move nor tilt, so this straightens the car
            // while a button is still held.
            if (_rb.position.x < -3.2 || _rb.position.x > 3.5) {
                TiltBack();
            }

        }

        // Runs outside the canGo check, but TurnLeft and TurnRight test canGo themselves.
        if (skidL) {
            TurnLeft();
        } else if (skidR) {
            TurnRight();
        }

    }

    void TurnLeft() {

        if (canGo) {

            // The bound is checked before moving, so one step can carry the car slightly past
            // -3.2.
            if (_rb.position.x > -3.2) {

                if (!oneParticle) {
                    // Steering sets oneParticle before its first yield, so later steps of the same
                    // press skip this.
                    StartCoroutine(Steering());
                }

                // In FixedUpdate, Time.deltaTime is the fixed step: with steeringSpeed 6 and a
                // 0.02 second step the car moves 0.12 units.
                velocity = new Vector2(-1 * steeringSpeed, 0.0f);
                _rb.MovePosition(_rb.position + velocity * Time.deltaTime);
                tiltDirection = 1;
                Tilt();

            }       

        }
    }

    void TurnRight() {

        if (canGo) {

            if (_rb.position.x < 3.5) {

                if (!oneParticle) {
                    StartCoroutine(Steering());
                }
                
                velocity = new Vector2(steeringSpeed, 0.0f);
                _rb.MovePosition(_rb.position + velocity * Time.deltaTime);
                tiltDirection = -1;
                Tilt();

            }

        }

    }

    /// <summary>
    /// Button handlers: down sets the turn flag, and up clears it; both are ignored after a crash.
    /// </summary>
    public void controllerLeftDown() {

        if (canGo) {
            turningLeft = true;
        }

    }

    public void controllerLeftUp() {

        if (canGo) {
            turningLeft = false;
            // Re-arms the dust burst for the next press.
            oneParticle = false;
            if (winter) {
                StartCoroutine(LeftSkid());
            }

        }

    }

    public void controllerRightDown() {

        if (canGo) {
            turningRight = true;
        }

    }

    public void controllerRightUp() {

        if (canGo) {
            turningRight = false;
            oneParticle = false;
            if (winter){ 
                StartCoroutine(RightSkid());
            }

        }

    }

    /// <summary>
    /// Each call covers a share of the remaining angle: with smoothTilt 10 and a 0.02 second step,
    /// t is 0.2, so a fifth of the way to the target.
    /// </summary>
    void Tilt () {
        float zAngle = tiltDirection * tiltAngle;

        Quaternion newRotation = Quaternion.Euler (0.0f, 0.0f, zAngle);
        _tr.rotation = Quaternion.Slerp (transform.rotation, newRotation, Time.deltaTime * smoothTilt);
    }

    void TiltBack () {
        Quaternion newRotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
        _tr.rotation = Quaternion.Slerp (transform.rotation, newRotation, Time.deltaTime * smoothTilt);
    }

    void OnCollisionEnter2D(Collision2D col) {

        // Sampled so the floating money and score text appear at the car.
        _pos = _rb.position;

        if (col.gameObject.tag == "Money") {
            // The integer overload excludes its upper bound, so the offset is 0 or 1.
            var randomY = Random.Range(0, 2);
            Lean.LeanPool.Spawn(moneyFloating, new Vector3(_pos.x, _pos.y + randomY, -8.0f), Quaternion.Euler(0, 0, 0));
            Lean.LeanPool.Despawn(col.gameObject, 0.0f);
            _audioSound.PlayOneShot(moneySound, 1.0f);
            _moneyController.MoneyPlusOne();
        }

        if (col.gameObject.tag == "PowerUp1") {
            _gpg.AchievmentSix();
            _audioSound.PlayOneShot(powerUpSounds[0], 1.0f);
            Lean.LeanPool.Despawn(col.gameObject, 0.0f);
            // A new shield restarts the timer instead of being ended by the running one.
            if (shieldCor != null) {
                StopCoroutine(shieldCor);
            }
            shieldCor = StartCoroutine(PowerUpOne());
        }

        if (col.gameObject.tag == "PowerUp2") {
            _gpg.Achievment11();
            _audioSound.PlayOneShot(powerUpSounds[1], 1.0f);
            Lean.LeanPool.Despawn(col.gameObject, 0.0f);
            StartCoroutine(NitroSpeed());
        }

        if (col.gameObject.tag == "PowerUp3") {
            _gpg.Achievment12();
            _audioSound.PlayOneShot(powerUpSounds[2], 1.0f);
            Lean.LeanPool.Despawn(col.gameObject, 0.0f);
            StartCoroutine(Magnette());
        }

        if (col.gameObject.tag == "PowerUp4") {
            _gpg.Achievment13();
            _audioSound.PlayOneShot(powerUpSounds[3], 1.0f);
            Lean.LeanPool.Despawn(col.gameObject, 0.0f);
            StartCoroutine(ShootCor());
        }

        // Wood crashes the car even with the shield on and even during the crash sequence.
        if (col.gameObject.tag == "Wood") {
            PlayerCrash();
        } 

        if (crashOnce == false) {

            // Without a shield a car hit ends the run; with one it gives ten points and a camera
            // shake.
            if (col.gameObject.tag == "Cars" && globalPowerUpOne == false) {
                _gpg.AchievmentOne();
                PlayerCrash();
            } else if (col.gameObject.tag == "Cars" && globalPowerUpOne == true) {
                _scoreController.PlusTen();
                var randomY = Random.Range(0, 2);
                Lean.LeanPool.Spawn(scoreFloating, new Vector3(_pos.x, _pos.y + randomY, -8.0f), Quaternion.Euler(0, 0, 0));
                CrashAnother();
            } else if (col.gameObject.tag == "Rocket") {
                PlayerCrash();
            } else if (col.gameObject.tag == "Police" && globalPowerUpOne == false) {
                _gpg.AchievmentFive();
                PlayerCrash();
            } else if (col.gameObject.tag == "Police" && globalPowerUpOne == true) {
                _gpg.AchievmentSeven();
                CrashAnother();
            }

        }

    }

    void OnTriggerEnter2D(Collider2D col) {

        _pos = _rb.position;

        // The bridge is a trigger collider and crashes the car even with the shield on.
        if (crashOnce == false && col.gameObject.tag == "Bridge") {
            _gpg.AchievmentFour();
            PlayerCrash();
        } 

    }

    void PlayerCrash () {
        // Zeroing globalSpeed and hiding all three spawners halts the run; the crash sprite
        // replaces the car sprite.
        canGo = false;
        globalSpeed = 0;
        _scoreController.StopScore();
        _audioSound.PlayOneShot(explosionSound, 1.0f);
        _sprRend.sprite = crashedSprite;
        puEffects[0].SetActive(false);
        puEffects[1].SetActive(false);
        puEffects[2].SetActive(false);

        spawnerA.SetActive(false);
        spawnerB.SetActive(false);
        spawner.SetActive(false);
        // Both coroutines run side by side: explosions over 0.4 seconds, then the crash canvas at
        // 0.8 seconds.
        StartCoroutine(AfterCrash());
        StartCoroutine(EnableCrashUI());
    }

    void CrashAnother() {
        _cam.SendMessage("Shake");
        _audioSound.PlayOneShot(explosionSound, 1.0f);
    }

    IEnumerator Steering() {
        oneParticle = true;
        _pos = _rb.position;
        _audioSound.PlayOneShot(steerSound, 0.2f);
        GameObject go1 = Lean.LeanPool.Spawn(particleDust, new Vector3(_pos.x - 0.3f, _pos.y - 0.7f, -6.0f), Quaternion.Euler(0, 0, 0));
        GameObject go2 = Lean.LeanPool.Spawn(particleDust, new Vector3(_pos.x + 0.2f, _pos.y - 0.7f, -6.0f), Quaternion.Euler(0, 0, 0));
        go1.transform.parent = gameObject.transform;
        go2.transform.parent = gameObject.transform;
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Spawns explosions 0.1 seconds apart at offsets around _pos, the position saved when the
    /// crash happened.
    /// </summary>
    IEnumerator AfterCrash() {
        crashOnce = true;
        _cam.SendMessage("Shake");
        yield return new WaitForSeconds(0.1f);
        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y + 1.0f, -6.0f), Quaternion.Euler(0, 0, 0));
        yield return new WaitForSeconds(0.1f);
        Lean.LeanPool.Spawn(particleWheel, new Vector3(_pos.x - 0.5f, _pos.y + 0.5f, -6.0f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x - 0.5f, _pos.y + 0.5f, -6.0f), Quaternion.Euler(0, 0, 0));
        yield return new WaitForSeconds(0.1f);
        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x + 0.2f, _pos.y + 1.5f, -6.0f), Quaternion.Euler(0, 0, 0));
        yield return new WaitForSeconds(0.1f);
        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x - 0.3f, _pos.y - 0.5f, -6.0f), Quaternion.Euler(0, 0, 0));
        crashOnce = false;
    }

    IEnumerator EnableCrashUI() {
        // StopAllCoroutines ends every coroutine on this component, including power-up timers and
        // shooting, so nothing restores speed or effects after the crash screen shows.
        yield return new WaitForSeconds(0.8f);
        mainCanvas.SetActive(false);
        crashCanvas.SetActive(true);
        StopAllCoroutines();
    }

    /// <summary>
    /// The shield lasts 10 seconds, then 2.8 seconds of fade animation while still active, so 12.8
    /// seconds of protection in all.
    /// </summary>
    IEnumerator PowerUpOne() {
        globalPowerUpOne = true;
        puEffects[0].SetActive(true);
        pu1animator = puEffects[0].GetComponent<Animator>();
        pu1animator.Play (Animator.StringToHash ("pueffect"));       
        yield return new WaitForSeconds(10.0f);
        pu1animator.Play (Animator.StringToHash ("pueffect_off"));
        yield return new WaitForSeconds(2.8f);
        puEffects[0].SetActive(false);
        // Plays the steer sound and dust burst as the shield ends.
        StartCoroutine(Steering());
        globalPowerUpOne = false;
    }

    IEnumerator LeftSkid() {
        skidL = true;
        yield return new WaitForSeconds(0.1f);
        skidL = false;
    }

    IEnumerator RightSkid() {
        skidR = true;
        yield return new WaitForSeconds(0.1f);
        skidR = false;
    }

    /// <summary>
    /// Six seconds at double speed with steering 8 and emission 32, then two seconds at emission 8,
    /// then back to speed 1 and steering 6; after a crash the speed stays 0 and the particles are
    /// hidden.
    /// </summary>
    IEnumerator NitroSpeed() {
        globalPowerUpTwo = true;
        var pu2emission = pu2particle.emission;
        if (canGo) {
            pu2emission.rateOverTime = 32;
            globalSpeed = 2;
            steeringSpeed = 8;
        } else {
            globalSpeed = 0;
        }
        yield return new WaitForSeconds(6.0f);
        pu2emission.rateOverTime = 8;
        yield return new WaitForSeconds(2.0f);
        globalPowerUpTwo = false;
        if (canGo) {
            pu2emission.rateOverTime = 0;         
            globalSpeed = 1;
            steeringSpeed = 6;
            StartCoroutine(Steering());
        } else {
            puEffects[1].SetActive(false);
            globalSpeed = 0;
        }
    }

    IEnumerator Magnette() {
        // Only starts before a crash, and then gives 12 seconds of the magnet effect.
        if (canGo) {
            globalPowerUpThree = true;
            puEffects[2].SetActive(true);
            yield return new WaitForSeconds(12.0f);
            puEffects[2].SetActive(false);
            globalPowerUpThree = false;
        }
    }

    /// <summary>
    /// Opens the gun for 0.3 seconds, then fires 48 volleys of two bullets 0.2 seconds apart, about
    /// 9.6 seconds in total, then closes it.
    /// </summary>
    IEnumerator ShootCor () {
        gunObject.SetActive(true);
        gunAnimator.Play (Animator.StringToHash ("gun_open")); 
        yield return new WaitForSeconds(0.3f);
        gunAnimator.Play (Animator.StringToHash ("gun_fire")); 
        hasGun = true;
        shooting = true;
        for (int z = 0; z <48; z++) {
            // Once canGo is false the remaining iterations don't yield, so the loop finishes in
            // the same frame and the gun closes.
            if (canGo) {
                firePosition1 = firePoint1.position;
                _audioSound.PlayOneShot(powerUpSounds[4], 1.0f);
                Lean.LeanPool.Spawn(bulletPrefab, firePosition1, Quaternion.Euler(0, 0, 0));
                firePosition2 = firePoint2.position;
                Lean.LeanPool.Spawn(bulletPrefab, firePosition2, Quaternion.Euler(0, 0, 0));
                yield return new WaitForSeconds(0.2f);
            }
            
        }
        shooting = false;
        gunAnimator.Play (Animator.StringToHash ("gun_close")); 
        yield return new WaitForSeconds(0.3f);
        hasGun = false;
        gunObject.SetActive(false);
    }

}
