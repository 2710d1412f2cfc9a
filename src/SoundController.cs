/*
 * Switches the music and effects sources between volume 0.7 and silent, and keeps the Volume pref
 * and the on and off buttons in step: 0 means sound on, 1 means off. Start applies the stored
 * choice; SoundOff and SoundOn change it and write it back. A new player has no key, reads 0 and
 * starts with sound on.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    private AudioSource _audioM;
    private AudioSource _audioS;

    private GameObject _audioObjectM;
    private GameObject _audioObjectS;


    public GameObject onBut;
    public GameObject offBut;

    private int volPref;


    void Start()
    {
        // GameObject.Find needs active objects with exactly these names, each carrying an
        // AudioSource, or the GetComponent call throws.
        _audioObjectM = GameObject.Find("Audio Music Src");
        _audioM = _audioObjectM.GetComponent<AudioSource>();

        _audioObjectS = GameObject.Find("Audio Sound Src");
        _audioS = _audioObjectS.GetComponent<AudioSource>();

        volPref = PlayerPrefs.GetInt("Volume");

        if (volPref == 0)
        {
            _audioM.volume = 0.7f;
            _audioS.volume = 0.7f;
            onBut.SetActive(true);
            offBut.SetActive(false);
        }

        if (volPref == 1)
        {
            _audioM.volume = 0f;
            _audioS.volume = 0f;
            onBut.SetActive(false);
            offBut.SetActive(true);
        }

    }


    /// <summary>
    /// Looks up both sources again on each call rather than using the references Start stored.
    /// </summary>
    public void SoundOff()
    {
        _audioObjectM = GameObject.Find("Audio Music Src");
        _audioM = _audioObjectM.GetComponent<AudioSource>();

        _audioObjectS = GameObject.Find("Audio Sound Src");
        _audioS = _audioObjectS.GetComponent<AudioSource>();

        PlayerPrefs.SetInt("Volume", 1);

        _audioM.volume = 0f;
        _audioS.volume = 0f;
        onBut.SetActive(false);
        offBut.SetActive(true);

    }

    public void SoundOn()
    {
        _audioObjectM = GameObject.Find("Audio Music Src");
        _audioM = _audioObjectM.GetComponent<AudioSource>();

        _audioObjectS = GameObject.Find("Audio Sound Src");
        _audioS = _audioObjectS.GetComponent<AudioSource>();

        _audioM.volume = 0.7f;
        _audioS.volume = 0.7f;
        onBut.SetActive(true);
        offBut.SetActive(false);
        PlayerPrefs.SetInt("Volume", 0);
    }

}
