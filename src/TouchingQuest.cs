/*
 * Lets the player complete a quest by pressing Submit while standing in this object's trigger. The
 * trigger callbacks track whether a Player-tagged collider is inside. On a press while inside,
 * Update ends quest questNumber through the QuestManager found at Start, shows the quest-end
 * dialogue, plays SonidoMision and activates Test.
 */
using UnityEngine;

public class TouchingQuest : MonoBehaviour
{
    private AudioSource FxSound;
    public AudioClip SonidoMision;

    private bool SinCompletar;
    private bool Completado;
    public GameObject Test;

    private QuestManager theQM;
    private DialogueManager dMan;

    public int questNumber;
    public bool TouchingActive;
    // Use this for initialization
    void Start()
    {
        FxSound = GetComponent<AudioSource>();
        theQM = FindObjectOfType<QuestManager>();
        dMan = FindObjectOfType<DialogueManager>();
        SinCompletar = true;
        Completado = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (TouchingActive && SinCompletar == true)
        {
            if (Input.GetButtonDown("Submit"))
            {
                theQM.quests[questNumber].EndQuest();
                dMan.ShowQuestEnd();

                FxSound.PlayOneShot(SonidoMision);

                Test.SetActive(true);
                Completado = true;
                // Clearing SinCompletar makes the completion run only once, even if the player
                // stays inside and presses again.
                SinCompletar = false;
            }
        }
    }

    public void Tach()
    {
        gameObject.SetActive(true);
    }

    // Only marks the player inside; Update reads the press once a frame.
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
            TouchingActive = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
            TouchingActive = false;
    }
    }
