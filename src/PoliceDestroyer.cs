/*
 * Handles a police car that explodes when it meets the player while the shield is on, or meets a
 * bullet. It adds ten points, spawns explosion, parts, wheel and floating score effects at its
 * position, shakes the camera, plays a sound and returns itself to the pool. crashOnce keeps a
 * second hit from repeating this.
 */
using UnityEngine;

using System.Collections;

public class PoliceDestroyer : MonoBehaviour {

    private bool crashOnce;
    private Rigidbody2D _rb;
    private Vector2 _pos;
    private GameObject _manager;
    private GameScore _scoreController;
    public GameObject scoreFloating;
    public GameObject explosionPrefab;
    public GameObject wheelParticle;
    public GameObject partsParticle;

    private AudioSource _audioSound;
    private GameObject _audioObject;

    private GameObject _cam;

    public AudioClip explosionSound;
    

    void Start () {
        _rb = GetComponent<Rigidbody2D>();
        _cam = GameObject.Find("Main Camera");
        _audioObject = GameObject.Find("Audio Sound Src");
        _audioSound = _audioObject.GetComponent<AudioSource>();
        crashOnce = false;

    }
    
    
    /// <summary>
    /// Runs on every spawn from the pool, so a reused car re-fetches the score controller and can
    /// explode again.
    /// </summary>
    void OnEnable () {
        _manager = GameObject.Find("GameManager");
        _scoreController = _manager.GetComponent<GameScore>();
        crashOnce = false;
    }

    void OnCollisionEnter2D(Collision2D col) {

        // Without the shield, a player hit does nothing here.
        if (col.gameObject.tag == "Player" && PlayerController.globalPowerUpOne == true) {
            if (!crashOnce) {
                StartCoroutine(AfterCrash());
            }
        } else if (col.gameObject.tag == "Bullet") {
            if (!crashOnce) {
                StartCoroutine(AfterCrash());
            }
        }
    }

    IEnumerator AfterCrash() {
        crashOnce = true;
        _pos = _rb.position;
        _scoreController.PlusTen();
        Lean.LeanPool.Spawn(explosionPrefab, new Vector3(_pos.x, _pos.y + 1.0f, -6.0f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(partsParticle, new Vector3(_pos.x, _pos.y + 1.0f, -6.0f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(wheelParticle, new Vector3(_pos.x, _pos.y + 1.0f, -6.0f), Quaternion.Euler(0, 0, 0));
        Lean.LeanPool.Spawn(scoreFloating, new Vector3(_pos.x, _pos.y, -8.0f), Quaternion.Euler(0, 0, 0));   
        _cam.SendMessage("Shake");
        _audioSound.PlayOneShot(explosionSound, 1.0f);
        // Despawns before the yield, so the effects above are already out when the car leaves.
        Lean.LeanPool.Despawn(gameObject, 0.0f);
        yield return new WaitForSeconds(0.1f);
        
    }

}
