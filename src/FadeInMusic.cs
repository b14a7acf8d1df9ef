using UnityEngine;

public class FadeInMusic : MonoBehaviour {

    // NOTE: This sciprt should be attached to an empty GameObject located somewhere within the current scene.

    [Header("Music file")]
    public AudioSource backgroundMusic;
    [Header("Start on awake?")]
    public bool startAwake = false;
    [Header("Fade speed")]
    [Range(0.0f, 1.0f)] public float fadeInSpeed = 0.1f;
    [Range(0.0f, 1.0f)] public float fadeOutSpeed = 0.3f;
    [Header("Normal song volume")]
    [Range(0.0f, 1.0f)] public float volume = 0.5f;

    /// <summary>
    /// Once set, a flag stays set, so its fade keeps running every frame. Each click clears the
    /// other flag, so the two fades never run in the same frame.
    /// </summary>
    private bool startFadeIn = false;
    private bool startFadeOut = false;
    private bool isPlaying = false;  // Is the music playing?

    void Awake()  // This happens before Start()
    {
        if (startAwake)
        {
            startFadeIn = true;
        }
    }

    // These can be used for the onClick methods of buttons.
    public void FadeInClicked()
    {
        startFadeIn = true;
        startFadeOut = false;
    }

    public void FadeOutClicked()
    {
        startFadeOut = true;
        startFadeIn = false;
    }
	
    void FadeInTheMusic (float fadeSpeed)
    {
        if (!isPlaying)  // If the music is not currently playing...
        {
            // Play starts only once per fade-in because of isPlaying. The volume is zeroed
            // straight after so the fade starts from silence.
            backgroundMusic.Play();  // ...play it...
            backgroundMusic.volume = 0.0f;  // ...and set the volume to nothing.
            isPlaying = true;
        }

        // Volume rises by speed per second, so 0.1 reaches 0.5 in about 5 seconds.
        if (backgroundMusic.volume < volume)  // If the sound isn't loud enough...
        {
            backgroundMusic.volume += Time.deltaTime * fadeSpeed;  // ...make it louder.
        }
    }

    void FadeOutTheMusic (float fadeSpeed)
    {
        // Stop only happens once the fade has brought the volume down to zero.
        if (isPlaying && backgroundMusic.volume == 0.0f)  // If the music is playing and the volume has gotten to zero...
        {
            backgroundMusic.Stop();  // ...stop the music...
            isPlaying = false;  // ...and set the bool accordingly.
        }

        if (backgroundMusic.volume > 0.0f)  // If the sound is louder than zero...
        {
            // At the default 0.3 per second, a volume of 0.5 fades out in about 1.7 seconds.
            backgroundMusic.volume -= Time.deltaTime * fadeSpeed;  // ...make it quieter.


        }
    }

    void Update()
    {
        if (startFadeIn)
            FadeInTheMusic(fadeInSpeed);

        if (startFadeOut)
            FadeOutTheMusic(fadeOutSpeed);
    }
}
