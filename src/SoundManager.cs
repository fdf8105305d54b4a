using UnityEngine;

/// <summary>
/// Plays the button sound. Its object also holds Utils and LoadingScreen, so it is kept across
/// scene loads, and the copy of that object that a later scene brings is destroyed.
/// </summary>
public class SoundManager : MonoBehaviour {

    public AudioClip somBotao;
    private AudioSource audioSourceAt;

    // Singleton
    private static SoundManager instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        audioSourceAt = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public static void Botao()
    {
        instance.audioSourceAt.PlayOneShot(instance.somBotao);
    }
}
