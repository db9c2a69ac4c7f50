// The start: builds the game's scenes from the scripts, on the Unity stand-in, and plays them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// One frame at 60 frames per second; Load and Wait step the engine by this much.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// Set when Application.Quit raises quitting; Main then stops reading, and nothing in Host
    /// clears it.
    /// </summary>
    public static bool quit;

    static Host()
    {
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        // The first frame has run before the opening screen prints; then each input line is one
        // command, until input ends or the game quits.
        Load(0);
        Console.WriteLine(Screen());
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Starts scene 0 (the game) or 1 (the menu) afresh and runs its first frame.
    public static void Load(int scene)
    {
        // Set on every load so that SceneManager.LoadScene, which Engine.Step carries out at the
        // end of a frame, finds scene 0 or 1.
        SceneManager.scenes = new Action[] { BuildGame, BuildMenu };
        // Engine.Step scales deltaTime by this, so a timeScale left at another value would carry
        // into the new scene.
        Time.timeScale = 1;
        Input.ResetInputAxes();
        Engine.Load(scene);
        // Start reaches each behaviour of the new scene in this step, before any command runs.
        Engine.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        // 0.1 seconds gives 6 frames, 0.02 gives 1.2 rounded to 1, and 0 runs none.
        for (var frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// A missing word, a key name that is not a KeyCode or a number that does not parse throws, and
    /// Run replies that the command is unknown.
    /// </summary>
    static readonly Dictionary<string, Action<string[]>> commands = new()
    {
        ["wait"] = words => Wait(Number(words[1])),
        ["down"] = words => Input.Press(Enum.Parse<KeyCode>(words[1])),
        ["up"] = words => Input.Release(Enum.Parse<KeyCode>(words[1])),
        ["mouse"] = words => Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0),
        ["click"] = words =>
        {
            // As a button's On Click, then two frames to show what it did.
            var (button, method) = Object.FindObjectsOfType<MonoBehaviour>().Select(b => (b, b.GetType().GetMethod(words[1], Type.EmptyTypes))).First(c => c.Item2 != null);
            // Uses the first active MonoBehaviour in scene order with a public parameterless
            // method of that name; if none has one, First throws and the line counts as unknown.
            method.Invoke(button, null);
            Wait(2 * Frame);
        },
    };

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    public static string Run(string line)
    {
        try
        {
            // An empty line leaves no words, so words[0] throws and is reported as unknown.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            commands[words[0]](words);
        }
        catch (SystemException)
        {
            return "Unknown command: " + line;
        }
        return Screen();
    }

    public static string Screen()
    {
        // Reads everything from the scene: the menu is known by its MainMenu; otherwise all Text
        // components are joined with bars in scene order, then the active screens or none, the
        // player's position and facing, and counts of enemies, bullets and death effects with
        // DestroyPlz set.
        var player = GameObject.Find("Player");
        // GameObject.Find skips inactive objects, so a screen switched off is not listed.
        var screens = new[] { "GameOverScreen", "VictoryScreen", "PauseMenuScreen" }.Where(s => GameObject.Find(s) != null).DefaultIfEmpty("none");
        return Object.FindObjectOfType<MainMenu>() != null ? "Main menu: click Play or ExitGameFromMenu"
            : string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text)) + "\nscreens up: " + string.Join(", ", screens)
            + (player == null ? "\nplayer gone" : "\nplayer at " + player.transform.position + " facing " + player.transform.forward)
            + "\nenemies " + Object.FindObjectsOfType<Enemy>().Length + ", bullets " + Object.FindObjectsOfType<BulletController>().Length
            + ", death effects " + Object.FindObjectsOfType<DeathFX>().Count(fx => fx.DestroyPlz);
    }

    // As Unity's inspector sets a field.
    public static void Set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0, bool inPlay = true)
    {
        // With inPlay false the engine leaves the object out of the scene; the parent is set
        // before the position, so x and z are world coordinates.
        var made = new GameObject(name, inPlay);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, 0, z);
        return made;
    }

    static void BuildGame()
    {
        // Prefabs, kept out of play so they never run; copies made by Instantiate carry their
        // components, ContainThis on the enemy among them.
        var bullet = Make("Bullet", inPlay: false);
        bullet.AddComponent<Collider>().radius = 0.1f;
        bullet.AddComponent<BulletController>().damagerToGive = 1;
        var enemy = MakeEnemy(null, 0, 0, false);
        enemy.AddComponent<ContainThis>();

        // Before the Canvas, so that a Victory later in the frame does not undo a restart.
        var bossContainer = Make("BossContainer").AddComponent<BossContainer>();

        // Screen joins these Texts in the order added: timer, kills, score, best score.
        var canvas = Make("Canvas");
        var ui = canvas.AddComponent<UIManager>();
        ui.Timer = canvas.AddComponent<Text>();
        ui.KillCount = canvas.AddComponent<Text>();
        ui.ScoreText = canvas.AddComponent<Text>();
        ui.BestScoreText = canvas.AddComponent<Text>();
        ui.GameOverScreen = Make("GameOverScreen", canvas);
        ui.VictoryScreen = Make("VictoryScreen", canvas);
        ui.PauseMenuScreen = Make("PauseMenuScreen", canvas);

        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        var controller = player.AddComponent<PlayerController>();
        controller._moveSpeed = 5;
        var health = player.AddComponent<PlayerHealthManager>();
        health.startingHealth = 100;
        health._bite = new AudioClip { name = "bite" };
        var gun = controller.theGun = Make("Gun", player).AddComponent<Gun>();
        gun.bullet = bullet.GetComponent<BulletController>();
        gun.bulletSpeed = 10;
        gun.timeBetweenShots = 0.2f;
        gun._shot = new AudioClip { name = "shot" };
        gun.firePoint = Make("FirePoint", gun.gameObject, 0, 1).transform;
        Make("Model", player, 0, 0.5f).AddComponent<CopyPosition1>();

        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        // Copy is not public, so it is set by reflection.
        Set(camera.AddComponent<CopyPosition>(), "Copy", player.transform);

        Make("EnemyContainer");
        Set(Make("Spawner", null, -10, 10).AddComponent<Spawner>(), "Enemy", enemy);
        Set(Make("Spawner", null, 10, -10).AddComponent<Spawner>(), "Enemy", enemy);

        var bosses = Make("Bosses", null, 0, 15);
        bosses.AddComponent<DestroyAfterSeconds>();
        MakeEnemy(bosses, -3, 15, true);
        MakeEnemy(bosses, 3, 15, true);
        bossContainer.container = bosses.transform;
    }

    static GameObject MakeEnemy(GameObject parent, float x, float z, bool boss)
    {
        var enemy = Make(boss ? "Boss" : "Enemy", parent, x, z, boss);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Collider>();
        // A wider trigger sphere beside the solid one, so the engine sends OnTriggerEnter once
        // anything comes within 0.7 plus its own radius.
        var trigger = enemy.AddComponent<Collider>();
        trigger.radius = 0.7f;
        trigger.isTrigger = true;
        enemy.AddComponent<Enemy>().moveSpeed = 2;
        enemy.AddComponent<EnemyHealthManager>().health = boss ? 20 : 3;
        enemy.AddComponent<HurtPlayer>().damagerToGive = 10;
        // At the enemy's world position, so its local offset is zero.
        var effect = Make("DeathFX", enemy, x, z, boss);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<AudioSource>().clip = new AudioClip { name = "boom" };
        effect.AddComponent<DeathFX>();
        return enemy;
    }

    static void BuildMenu() => Make("MainMenu").AddComponent<MainMenu>();
}
