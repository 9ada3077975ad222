using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// One class: the engine stand-in is static, so no two tests may drive it at once.
public class GameTests
{
    readonly StringWriter screen = new StringWriter(), log = new StringWriter();
    readonly GameObject player;
    readonly DialogueManager dialogue;

    public GameTests()
    {
        System.Console.SetOut(screen);
        System.Console.SetError(log);
        Program.Setup();
        player = Object.FindObjectOfType<WeaponShoot>().gameObject;
        dialogue = Object.FindObjectOfType<DialogueManager>();
        // The stub camera centres the screen at (400, 300), so the mouse sits 200 pixels to the
        // right of the camera's point.
        Input.mousePosition = new Vector3(600, 300, 0);
    }

    /// <summary>
    /// Runs whole 0.02 s frames to cover seconds (none for 0), then, if a button is given, one
    /// frame of length frame with it held; Engine.Frame clears it afterwards, so each press lasts
    /// exactly one frame.
    /// </summary>
    static void Step(float seconds, string pressed = null, float frame = 0.02f)
    {
        for (var t = 0f; t < seconds - 0.001f; t += 0.02f)
            Engine.Frame(0.02f);
        if (pressed != null)
        {
            Input.pressed.Add(pressed);
            Engine.Frame(frame);
        }
    }

    /// <summary>
    /// Single throws unless exactly one object moves at that x speed, so each call also asserts
    /// that a single such bullet exists.
    /// </summary>
    static GameObject Bullet(float speed) => GameObject.scene.Single(g => g.GetComponent<Rigidbody2D>()?.velocity.x == speed);

    /// <summary>
    /// Split yields one more piece than there are matches, e.g. two gunshot lines give three pieces
    /// and a count of 2.
    /// </summary>
    int Played(string clip) => screen.ToString().Split(" plays " + clip).Length - 1;

    [Fact]
    public void ShootMouseFiresTowardTheMouseAndCountsDown()
    {
        // A frame with no physics step, later one with two.
        Step(0.02f, "Fire1", 0.01f);
        Engine.Frame(0.01f);
        var bullet = Bullet(15);
        var shootMouse = player.GetComponent<ShootMouse>();
        Assert.Equal(2.18f, shootMouse.attackTimeCounter, 3);
        Step(0.9f);
        Assert.True(bullet);
        Step(0.2f);
        // The implicit bool turns false once the Engine has removed the destroyed bullet.
        Assert.False(bullet);
        Step(1.2f);
        Assert.Equal(0, shootMouse.attackTimeCounter);
        // After the counter is back at 0, a new press fires another bullet at speed 15.
        Step(0, "Fire1", 0.04f);
        Bullet(15);
    }

    [Fact]
    public void WeaponShootWaitsForCooldownAndReload()
    {
        Step(0.02f, "Fire1");
        var bullet = Bullet(20);
        Assert.Contains("Player plays gunshot at volume 0.5", screen.ToString());
        Assert.True(player.GetComponent<Animator>().GetBool("Shooting"));
        // An immediate second press is still within the cooldown, so no second gunshot plays.
        Step(0, "Fire1");
        Assert.Equal(1, Played("gunshot"));
        for (var shot = 2; shot <= 6; shot++)
            Step(0.2f, "Fire1");
        Assert.Equal(6, Played("gunshot"));
        Assert.False(bullet);
        // After six shots a press half a second later plays nothing.
        Step(0.5f, "Fire1");
        Assert.Equal(6, Played("gunshot"));
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffsetDepth()
    {
        player.transform.position = new Vector3(2, -1, 0);
        Step(0.02f);
        Assert.Equal(new Vector3(2, -1, -10), Camera.main.transform.position);
    }

    [Fact]
    public void TimerShowsWholeSecondsThenEndsTheGame()
    {
        Step(1.2f);
        Assert.Equal("29", Object.FindObjectOfType<TimeLeft>().TimerT.text);
        // 1.2 s plus 29 s passes the 30 s on the timer, which then loads the GameOver scene.
        Step(29f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void DialogueOpensAtTheNpcAndClosesOnLeaving()
    {
        var lines = Object.FindObjectOfType<dialogHolder>().dialogueLines;
        // Untagged, the player stands on the NPC but no box opens.
        player.tag = "Untagged";
        player.transform.position = new Vector3(3, 0, 0);
        Input.released.Add("Submit");
        Step(0.02f);
        Assert.False(dialogue.dBox.activeSelf);

        // On a frame with no physics step.
        player.tag = "Player";
        Step(0.02f);
        Input.released.Add("Submit");
        Engine.Frame(0.01f);
        Engine.Frame(0.01f);
        Assert.Equal(lines[0], dialogue.dText.text);
        Assert.Equal(1, Played("submit"));
        Step(0, "Submit");
        Step(0.02f, "Submit");
        Assert.Equal(lines[^1], dialogue.dText.text);

        // Three units from the NPC the contact ends, and its exit closes the box.
        player.transform.position = new Vector3(0, 0, 0);
        Step(0.02f);
        Assert.False(dialogue.dBox.activeSelf || dialogue.dialogactive);
    }

    [Fact]
    public void QuestZoneCompletesTheQuestOnce()
    {
        player.transform.position = new Vector3(-3, 0, 0);
        // On a frame with no physics step.
        Step(0.02f, "Submit", 0.01f);
        Engine.Frame(0.01f);
        Assert.True(Object.FindObjectOfType<QuestManager>().quests[0].completed);
        Assert.True(Object.FindObjectOfType<TouchingQuest>().Test.activeSelf);
        Assert.Equal(dialogue.questEndLine, dialogue.dText.text);
        // A second Submit in the zone does not replay the mission clip.
        Step(0.02f, "Submit");
        Assert.Equal(1, Played("mission"));
    }

    [Fact]
    public void RainPlaysOnceAtTheStart()
    {
        Step(1f);
        Assert.Equal(1, Played("rain"));
    }

    [Fact]
    public void MusicStopsInLevel1JamAndStartsInTheNextScene()
    {
        SceneManager.LoadScene(2);
        Step(0.02f);
        SceneManager.LoadScene(1);
        var music = GameObject.scene.Last().GetComponent<AudioSource>();
        Step(0.02f);
        Assert.True(music.isPlaying);
        SceneManager.LoadScene(2);
        Step(0.02f);
        // The first music object survives the load to scene 2 but stops playing there.
        Assert.True(music.gameObject);
        Assert.False(music.isPlaying);
        SceneManager.LoadScene(1);
        Step(0.02f);
        // The newest Sound Manager, last in the scene, plays again in Level1.
        Assert.True(GameObject.scene.Last().GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void UnassignedBulletIsReportedAtStart()
    {
        Object.FindObjectOfType<ShootMouse>().Bullet = null;
        Object.FindObjectOfType<WeaponShoot>().Bullet = null;
        Step(0.02f);
        // Three pieces mean two messages, one from each shooting script.
        Assert.Equal(3, log.ToString().Split("Bullet is not assigned").Length);
    }
}
