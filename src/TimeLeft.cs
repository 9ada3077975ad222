/*
 * Counts timeLeft down by frame time and shows it in TimerT with no decimals, so 4.6 displays as
 * 5. Once it drops below zero, it loads the scene at build index 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TimeLeft : MonoBehaviour
{

    public float timeLeft;
    public string CurrentTime;
    public Text TimerT;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;

        CurrentTime = timeLeft.ToString("F0");
        TimerT.text = CurrentTime;
        if (timeLeft < 0)
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        SceneManager.LoadScene(3);
    }
}
