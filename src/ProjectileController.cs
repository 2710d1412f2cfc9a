/*
 * Drives a projectile that flies toward the spot the player held when it spawned. OnEnable aims
 * its TargetJoint2D at that spot. It explodes and despawns when it drops below y -2.5, with sound
 * and camera shake, or when it hits the player or a police car.
 */
using UnityEngine;

public class ProjectileController : MonoBehaviour {

    TargetJoint2D _joint;
    Transform _playerTr;
    Transform _tr;

    GameObject _player;
    GameObject _cam;

    public GameObject explPrefab;

    GameObject _audioSoundObject;
    AudioSource _audioSound;
    public AudioClip explosionSound;
    

    void OnEnable() {
        _joint = GetComponent<TargetJoint2D>();
        _tr = GetComponent<Transform>();
        _audioSoundObject = GameObject.Find("Audio Sound Src");
        _audioSound = _audioSoundObject.GetComponent<AudioSource>();
        _player = GameObject.Find("Player");
        _cam = GameObject.Find("Main Camera");
        _playerTr = _player.GetComponent<Transform>();
        // Set once per spawn, so the projectile heads for where the player was, not where the
        // player goes.
        _joint.target = new Vector2(_playerTr.position.x, _playerTr.position.y);
    }

    void Update () {
        if (_tr.position.y < -2.5f) {
            Lean.LeanPool.Despawn(gameObject, 0.0f);
            // Uses the position read just before despawn, so the explosion appears where the
            // projectile vanished.
            Lean.LeanPool.Spawn(explPrefab, _tr.position, Quaternion.Euler(0, 0, 0));
            _audioSound.PlayOneShot(explosionSound, 1.0f);
            _cam.SendMessage("Shake");
        }
    }

    void OnCollisionEnter2D(Collision2D col) {	
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Police") {
            Lean.LeanPool.Despawn(gameObject, 0.0f);
            Lean.LeanPool.Spawn(explPrefab, _tr.position, Quaternion.Euler(0, 0, 0));
        }
    }
}
