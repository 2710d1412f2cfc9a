/*
 * Switches play between paused and running: Pause shows the fader and resume button, freezes
 * scaled time and pauses the music, and Resume reverses each step. Start looks up the music source
 * by object name, which replaces any value set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseController : MonoBehaviour {

	public GameObject pauseButton, resumeButton, pauseFader;
	public AudioSource _audioMusic;
	public GameObject snowParticles;

	private GameObject _audioGo;

	void Start () {
		pauseButton.SetActive (true);
		resumeButton.SetActive (false);
		pauseFader.SetActive (false);

		_audioGo = GameObject.Find("Audio Music Src");
		_audioMusic = _audioGo.GetComponent<AudioSource> ();

	}

	public void Pause () {
		pauseFader.SetActive (true);
		pauseButton.SetActive (false);
		resumeButton.SetActive (true);
		Time.timeScale = 0f;
		_audioMusic.Pause ();

	}

	public void Resume () {
		pauseFader.SetActive (false);
		pauseButton.SetActive (true);
		resumeButton.SetActive (false);
		Time.timeScale = 1f;
		_audioMusic.Play ();
	}

	public void RestartGame () {

		// LoadScene takes effect at the end of the frame, so the lines below still run here;
		// timeScale is global and carries across scene loads, so it must be reset.
		SceneManager.LoadScene ("main");
		Time.timeScale = 1f;
		snowParticles.SetActive (false);
	}

}
