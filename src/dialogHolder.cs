using UnityEngine;

/// <summary>
/// A trigger zone that opens the dialogue with this holder's lines when the player releases Submit
/// inside it.
/// </summary>
public class dialogHolder : MonoBehaviour
{

    public string dialogueup;

    private DialogueManager dMan;

    //variables para audio (nono necesita source porq lo referencia al principio
    public AudioClip submitsound;
    AudioSource source;
    bool playerInside;


    public string[] dialogueLines;

    // Use this for initialization
    void Start()
    {
        dMan = FindObjectOfType<DialogueManager>();

        // sonidos
        source = GetComponent<AudioSource>();

        // Each holder resets the shared flag at start, so no dialogue counts as open when the
        // scene begins.
        dMan.dialogactive = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Opening is blocked while any dialogue is active, so staying in the trigger does not
        // restart it.
        if (playerInside && Input.GetButtonUp("Submit") && !dMan.dialogactive)
        {
            source.PlayOneShot(submitsound);
            dMan.ShowDialog();

            dMan.mandialoLines = dialogueLines;
        }
    }
    // Only marks the player inside; Update reads the release once a frame.
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerInside = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Leaving the zone closes the box and frees the flag for other holders.
            dMan.dBox.SetActive(false);
            dMan.dialogactive = false;
            playerInside = false;
        }
    }
}
