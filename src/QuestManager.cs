/*
 * Keeps the quests by index; EndQuest only ever sets completed to true.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    public Quest[] quests;
}

[System.Serializable]
public class Quest
{
    public bool completed;

    public void EndQuest()
    {
        completed = true;
    }
}
