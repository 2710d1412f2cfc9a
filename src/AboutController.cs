/*
 * Button handlers that load the "main" scene or open external profile pages through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AboutController : MonoBehaviour
{
    public void ExitAbout()
    {
        SceneManager.LoadScene("main");
    }

    public void LinkToPixel()
    {
        Application.OpenURL("https://artist.example/profile");
    }

    public void LinkToTwitter()
    {
        Application.OpenURL("https://developer.example/profile");
    }
}
