using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the dialogue box. A holder opens it with ShowDialog and hands over its lines; each Submit
/// press moves to the next line.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public GameObject dBox;
    public Text dText;

    public bool dialogactive;

    public string[] mandialoLines;
    public int currentLine;
    public string questEndLine;

    // Update is called once per frame
    void Update()
    {
        if (dialogactive)
        {
            // The last line stays until the holder closes the box.
            if (Input.GetButtonDown("Submit") && currentLine < mandialoLines.Length - 1)
            {
                currentLine++;
            }
            dText.text = mandialoLines[currentLine];
        }
    }

    public void ShowDialog()
    {
        dialogactive = true;
        dBox.SetActive(true);
        currentLine = 0;
    }

    // Leaves dialogactive as it is, so a holder can still open a dialogue after it.
    public void ShowQuestEnd()
    {
        dBox.SetActive(true);
        dText.text = questEndLine;
    }
}
