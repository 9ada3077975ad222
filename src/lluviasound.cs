using UnityEngine;

/// <summary>
/// Plays backmusic once through this object's AudioSource when it starts.
/// </summary>
public class lluviasound : MonoBehaviour
{

    AudioSource FxSound;
    public AudioClip backmusic;
    public float volLowRange = .5f;
    public float volHighRange = 1f;
    // Use this for initialization
    void Start()
    {
        FxSound = GetComponent<AudioSource>();
        FxSound.PlayOneShot(backmusic);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
