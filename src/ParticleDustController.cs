/*
 * Moves the object straight down in world space at Speed units per second and returns it to
 * LeanPool once its y reaches -8.
 */
using UnityEngine;
using Lean;

public class ParticleDustController : MonoBehaviour {

	public int Speed;
	private float movePrtcl;

	private Transform _tr;

	void Start () {
		_tr = transform;
	}

	void Update () {

		movePrtcl = Speed * Time.deltaTime; 
		_tr.Translate(Vector3.down * movePrtcl, Space.World);
		if (_tr.position.y <= -8f) {

			LeanPool.Despawn (gameObject);
		}
	}
}
