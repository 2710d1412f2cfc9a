/*
 * Plays UI clicks through one AudioSource; Start reads the Volume pref, where 0 means full volume,
 * 1 means silent, and any other value leaves the source unchanged.
 */
using UnityEngine;

public class ShopSounds : MonoBehaviour
{
    public AudioClip clickSound;
    public AudioSource _uiSound;
    private int volPref;
    

    void Start()
    {
        volPref = PlayerPrefs.GetInt("Volume");
        
        if (volPref == 0)
        {
            _uiSound.volume = 1f;
        }

        if (volPref == 1)
        {
            _uiSound.volume = 0f;
        }
    }


      public void ClickSound()
    {
       _uiSound.PlayOneShot(clickSound, 1f);
    }
}
