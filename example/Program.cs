// The start: the Unity host's part, on the stand-in in stubs/UnityEngine. Builds the level, runs typed commands.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Console = System.Console;

public static class Program
{
    /// <summary>
    /// Fixes the four scene names by build index and loads index 1, "Level1", which clears the
    /// scene and runs BuildLevel.
    /// </summary>
    public static void Setup()
    {
        SceneManager.sceneNames = new[] { "Menu", "Level1", "Level1Jam", "GameOver" };
        // Every load runs BuildLevel, and BuildLevel never reads its index, so each of the four
        // scenes gets the same objects.
        SceneManager.sceneBuilder = BuildLevel;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Every GameObject enters GameObject.scene in its constructor, so what Make returns is live at
    /// once, placed on the x axis with y and z at 0.
    /// </summary>
    static GameObject Make(string name, float x = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0, 0);
        return gameObject;
    }

    static void BuildLevel(int index)
    {
        // The first active Camera is Camera.main, so this camera must stay the only one that
        // Status and the tests read.
        var follow = Make("Main Camera").AddComponent<SmoothCamera2D>();
        follow.gameObject.AddComponent<Camera>();
        follow.offset = new Vector3(0, 0, -10);

        var bullet = Make("Bullet");
        bullet.AddComponent<Collider2D>();
        bullet.AddComponent<Rigidbody2D>();
        // The bullet is a template: Components<T> skips inactive objects, so it gets no messages
        // and no contacts.
        bullet.SetActive(false);

        var player = Make("Player");
        player.tag = "Player";
        follow.player = player.transform;
        player.AddComponent<Collider2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        var weapon = player.AddComponent<WeaponShoot>();
        weapon.Bullet = bullet;
        weapon.Current_Weapon = 6;
        weapon.canShoot = true;
        // The clip names are what the stub AudioSource prints as "plays NAME", and the tests count
        // those lines by name.
        weapon.Gunfile = new AudioClip { name = "gunshot" };
        var shootMouse = player.AddComponent<ShootMouse>();
        shootMouse.Bullet = bullet;
        shootMouse.attackTime = 1;

        var timeLeft = Make("Timer").AddComponent<TimeLeft>();
        timeLeft.timeLeft = 30;
        timeLeft.TimerT = timeLeft.gameObject.AddComponent<Text>();

        // Contacts count only under 1 world unit, so the player at the origin touches neither the
        // NPC at x = 3 nor the quest zone at x = -3.
        var holder = Make("NPC", 3).AddComponent<dialogHolder>();
        holder.gameObject.AddComponent<Collider2D>();
        holder.gameObject.AddComponent<AudioSource>();
        holder.dialogueLines = new[] { "Hello, traveller.", "The rain never stops here." };
        holder.submitsound = new AudioClip { name = "submit" };

        var quest = Make("Quest Zone", -3).AddComponent<TouchingQuest>();
        quest.gameObject.AddComponent<Collider2D>();
        quest.gameObject.AddComponent<AudioSource>();
        quest.SonidoMision = new AudioClip { name = "mission" };
        quest.Test = Make("Reward", -3);
        quest.Test.SetActive(false);

        // After the holders: a dialogue shows its line in the frame it opens.
        var dialogue = Make("Dialogue Manager").AddComponent<DialogueManager>();
        dialogue.dBox = Make("Dialogue Box");
        dialogue.dText = dialogue.dBox.AddComponent<Text>();
        dialogue.dBox.SetActive(false);
        dialogue.questEndLine = "Thank you, the quest is done!";
        // Status and the tests read quests[0], so this array needs at least one quest.
        Make("Quest Manager").AddComponent<QuestManager>().quests = new[] { new Quest() };

        var rain = Make("Rain").AddComponent<lluviasound>();
        rain.gameObject.AddComponent<AudioSource>();
        rain.backmusic = new AudioClip { name = "rain" };

        // The Sound Manager is created last; the music test finds its AudioSource as
        // GameObject.scene.Last(), so nothing may be made after it.
        var sound = Make("Sound Manager").AddComponent<SoundManager>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource.clip = new AudioClip { name = "music" };
    }

    /// <summary>
    /// Gives the first matching component on an active object, or null when there is none.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    static string Status()
    {
        var box = Find<DialogueManager>();
        var music = GameObject.scene.Any(g => g.GetComponent<SoundManager>()?.musicSource.isPlaying == true);
        var bullets = GameObject.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Rigidbody2D>()?.velocity).OfType<Vector2>();
        // Only the player has an Animator, so Find<Animator>() stands for the player here.
        return $"{Application.loadedLevelName}, timer {Find<TimeLeft>().TimerT.text}, player {Find<Animator>().transform.position}"
            + $", camera {Camera.main.transform.position}, box: {(box.dBox.activeSelf ? box.dText.text : "closed")}"
            + $", quest 0 done {Find<QuestManager>().quests[0].completed}, reward {Find<TouchingQuest>().Test.activeSelf}"
            + $", music {music}, Shooting {Find<Animator>().GetBool("Shooting")}, bullets: {string.Join(" ", bullets)}";
    }

    public static void Main()
    {
        // Makes float parsing and printing use a dot, so "step 0.5" reads as half a second
        // whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Setup();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // Holds every word after the first; a word that is no number becomes NaN, and NaN
            // fails each comparison in the load guard, so "load x" falls to the usage line.
            var n = words.Skip(1).Select(w => float.TryParse(w, out var number) ? number : float.NaN).ToArray();
            switch (words.FirstOrDefault())
            {
                case "mouse" when n.Length == 2:
                    Input.mousePosition = new Vector3(n[0], n[1], 0);
                    break;
                case "move" when n.Length == 2:
                    Find<Animator>().transform.position = new Vector3(n[0], n[1], 0);
                    break;
                case "press" when words.Length == 2:
                    Input.pressed.Add(words[1]);
                    break;
                case "release" when words.Length == 2:
                    Input.released.Add(words[1]);
                    break;
                case "load" when n.Length == 1 && n[0] >= 0 && n[0] < 4:
                    SceneManager.LoadScene((int)n[0]);
                    break;
                case "step" when n.Length == 1:
                    // Always runs at least one 0.02 s frame, even for "step 0"; the 0.001 margin
                    // absorbs float drift, so "step 0.1" runs t = 0, 0.02, 0.04, 0.06, 0.08 (five
                    // frames) and not a sixth.
                    for (var t = 0f; t == 0 || t < n[0] - 0.001f; t += 0.02f)
                        Engine.Frame(0.02f);
                    Console.WriteLine(Status());
                    break;
                default:
                    // Also reached when a known command has the wrong number of arguments.
                    Console.WriteLine("commands: mouse X Y | move X Y | press BUTTON | release BUTTON | load N | step SECONDS");
                    break;
            }
        }
    }
}
