/*
 * Starts the background music once while the static flag is clear and keeps this object across
 * scene loads. While the loaded level is Level1Jam, Update stops the music and clears the flag so
 * a later Awake can start it again.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioSource musicSource;
    public AudioClip MusicS;
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    private static bool AudioBegin = false;
    // Use this for initialization
    void Awake()
    {
        if (AudioBegin == false)
        {
            musicSource.Play();
            DontDestroyOnLoad(this.gameObject);
            AudioBegin = true;

        }

    }
    void  Update(){
    if (Application.loadedLevelName == "Level1Jam"){
            musicSource.Stop();
            AudioBegin = false;
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }
}
