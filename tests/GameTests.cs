// The game's jobs, played through the start's scenes, in one class: one test at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// The constructor sends all console output here, so sound lines and Debug.Log text can be
    /// counted and matched.
    /// </summary>
    readonly StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
        Host.Load(0);
    }

    static Transform Player => GameObject.Find("Player").transform;

    static PlayerHealthManager PlayerHealth => Player.GetComponent<PlayerHealthManager>();

    /// <summary>
    /// Found by object name in scene order, so Bosses[0] is the one built at x -3 and Bosses[1] the
    /// one at x 3.
    /// </summary>
    static EnemyHealthManager[] Bosses => Object.FindObjectsOfType<EnemyHealthManager>().Where(e => e.gameObject.name == "Boss").ToArray();

    /// <summary>
    /// ToList runs every command before Last picks the screen printed after the final one.
    /// </summary>
    static string Run(string commands) => commands.Split(';').Select(Host.Run).ToList().Last();

    static string SetHealth(int health, params Object[] targets)
    {
        Array.ForEach(targets, t => Host.Set(t, "currentHealth", health));
        return Run("wait 0.1");
    }

    int Count(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);

    /// <summary>
    /// Each case matches the whole log plus the last screen; mouse 200 300 lies (200-400)/40 = 5
    /// units toward -x of the camera, hence facing (-1, 0, 0), and a one-second hold at 0.2 seconds
    /// per shot allows 5 or 6 shots.
    /// </summary>
    [Theory]
    [InlineData("wait 0", "^T i m e : 0 \\| K i l l s : 0 .*\nscreens up: none")]
    [InlineData("wait 3", "^T i m e : 3 ")]
    [InlineData("down R;wait 1", "^T i m e : 1 ")]
    [InlineData("down Escape;wait 2", "^T i m e : 0 .*\nscreens up: PauseMenuScreen")]
    [InlineData("down Escape;wait 0.1;click Resume;wait 1", "^T i m e : 1 .*\nscreens up: none")]
    [InlineData("down Escape;wait 0.1;click QuitToMenu;click Play;wait 1", "^T i m e : 1 ")]
    [InlineData("mouse 200 300;down Mouse0;wait 1;up Mouse0;wait 1", "^(Sound: shot\n){5,6}T(.*\n){2}.*facing \\(-1.00, 0.00, 0.00\\)\nenemies 4, bullets [56],")]
    public void CommandsShowTheirResult(string commands, string expected)
    {
        var screen = Run(commands);
        Assert.Matches(expected, log + screen);
    }

    [Fact]
    public void WasdMovesAndTheCameraAndModelFollow()
    {
        // At _moveSpeed 5, one second of D moves five units along +x, and the second after release
        // adds nothing.
        Assert.Contains("player at (5.00, 0.00, 0.00)", Run("down D;wait 1;up D;wait 1"));
        Assert.Equal("(5.00, 3.00, 0.00)", Object.FindObjectOfType<Camera>().transform.position.ToString());
        Assert.Equal("(5.00, 0.00, 0.00)", Object.FindObjectOfType<CopyPosition1>().transform.position.ToString());
    }

    [Fact]
    public void BulletsFlyHurtTheEnemyTheyHitAndExpire()
    {
        // Placed on the +x side with 1 health, so the shot aimed at mouse 600 300 kills it; the
        // later shot toward -x is the stray.
        Bosses[0].transform.position = new Vector3(6, 0, 0);
        SetHealth(1, Bosses[0]);
        Run("mouse 600 300;down Mouse0;wait 0.02;up Mouse0;mouse 200 300;wait 0.5;down Mouse0;wait 0.02;up Mouse0");
        var stray = Object.FindObjectOfType<BulletController>().transform;
        Assert.Matches("K i l l s : 1 (?s).*bullets 1", Run("wait 1"));
        Assert.InRange(stray.position.x, -11.2f, -10.8f);
        Assert.Contains("bullets 0", Run("wait 4.2"));
    }

    [Fact]
    public void SpawnersAddAnEnemyAtOnceThenEveryThreeToNineSeconds()
    {
        var container = GameObject.Find("EnemyContainer").transform;
        // One enemy from each spawner by 2.9 seconds; by 9.1 seconds each has added one to three
        // more.
        Run("wait 2.9");
        Assert.Equal(2, container.childCount);
        Run("wait 6.2");
        Assert.InRange(container.childCount, 4, 8);
    }

    [Fact]
    public void EnemyDeathCountsOnceLeavesItsEffectAndEndsOnTime()
    {
        var boss = Bosses[0].gameObject;
        Assert.Contains("K i l l s : 1", SetHealth(0, Bosses[0]));
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), p => p.isPlaying);
        Run("wait 3");
        Assert.DoesNotContain(boss, Engine.objects);
        // The death effect is still counted 6.9 seconds after the kill and gone 0.2 seconds later,
        // with its boom heard once.
        Assert.Matches("(?s)K i l l s : 1 .*death effects 1", Run("wait 3.8"));
        Assert.Contains("death effects 0", Run("wait 0.2"));
        Assert.Equal(1, Count("Sound: boom"));
    }

    [Fact]
    public void EnemiesChaseAndBiteThePlayerAndOnlyLogOtherContacts()
    {
        var boss = Bosses[0].transform;
        Run("wait 1");
        // After one second the boss faces the player, and at moveSpeed 2 it has come from z 15 to
        // between 13 and 13.3.
        Assert.True(Vector3.Dot(boss.forward, (Player.position - boss.position).normalized) > 0.99f);
        Assert.InRange(boss.position.z, 13, 13.3f);
        Bosses[1].transform.position = boss.position;
        Run("wait 0.1");
        Assert.Contains("Player is NULL - Tamsin Sorry", log.ToString());
        SetHealth(10, PlayerHealth);
        boss.position = Player.position;
        Assert.Contains("GameOverScreen", Run("wait 0.1"));
        Assert.Equal(1, Count("Sound: bite"));
    }

    [Fact]
    public void GameOverStopsTimeAndKeepsAScoreThatTiesOrBeatsTheBest()
    {
        // HighScore is set to -100, which the -2 scored with no kills at one second beats; the
        // next game, ended at time 5, still shows -2 as the best.
        PlayerPrefs.SetInt("HighScore", -100);
        Host.Load(0);
        Run("wait 1");
        Assert.Matches("-2\nscreens up: GameOverScreen\nplayer gone", SetHealth(0, PlayerHealth));
        Assert.StartsWith("T i m e : 1 |", Run("wait 2"));
        Host.Load(0);
        Object.FindObjectOfType<UIManager>().CurrentTime = 5;
        Assert.Contains("B e s t  S c o r e : -2", SetHealth(0, PlayerHealth));
    }

    [Fact]
    public void ScoreCountsKillsLessTimeAndTheGameEndsPastHundredSeconds()
    {
        var ui = Object.FindObjectOfType<UIManager>();
        ui.Kills = 1;
        // With one kill the score after one second is 98, against -2 with none.
        Assert.Contains("S c o r e : 98", Run("wait 1"));
        ui.CurrentTime = 100;
        // From time 100, no screen is up 0.5 seconds later, and game over comes by 1.1 seconds.
        Assert.Contains("screens up: none", Run("wait 0.5"));
        Assert.Contains("screens up: GameOverScreen", Run("wait 0.6"));
    }

    [Fact]
    public void KillingBothBossesWinsAndRRestartsAfterVictoryOrGameOver()
    {
        SetHealth(0, Bosses);
        // Victory shows between 2.9 and 4.1 seconds after both bosses die, with Bosses gone; R
        // restarts after victory and after game over alike.
        Assert.Contains("screens up: none", Run("wait 2.8"));
        Assert.Matches("^T i m e : 3 .*\nscreens up: VictoryScreen", Run("wait 1.2"));
        Assert.Null(GameObject.Find("Bosses"));
        Assert.Matches("^T i m e : 1 .*\nscreens up: none", Run("down R;wait 0.1;up R;wait 1"));
        SetHealth(0, PlayerHealth);
        Assert.StartsWith("T i m e : 1 |", Run("down R;wait 0.1;up R;wait 1"));
    }

    [Fact]
    public void ExitFromTheMenuEndsTheProgram()
    {
        Host.Load(1);
        Run("click ExitGameFromMenu");
        Assert.True(Host.quit);
    }
}
