/*
 * Keeps one audio source alive across scene loads and plays it at half volume in build index 2,
 * full volume elsewhere.
 */
#pragma warning disable 0649
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _Instance;

    AudioSource source;

    private void Awake()
    {
        // The first instance becomes the shared one; later copies destroy themselves.
        if (!_Instance)
        {
            _Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        source = GetComponent<AudioSource>();
    }

    void Update()
    {

        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            source.volume = 0.5f;
        }
        else
        {
            source.volume = 1f;
        }
    }
}
