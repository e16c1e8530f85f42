/*
 * Opens the privacy policy web page through Application.OpenURL.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    public void GoToPrivacyPolicy()
    {
        Application.OpenURL("http://game-studio.example/privacypolicy.html");
    }
}
