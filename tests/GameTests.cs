/*
 * Scripted end-to-end tests that play the game through Session. Start or Level builds a fresh
 * host, and Run then feeds it text commands: wait, click, key, trigger, collide, axis and send.
 * The tests then read scene objects, PlayerPrefs, Time.timeScale, the loaded scene name and the
 * shared output log. A test must call Start or Level before Run, because Run uses the host field
 * that those calls set. Every host writes into the same output writer, so log checks can see lines
 * from every host created earlier in that test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void OnlyUnlockedLevelsAreOpen()
    {
        Start("wait 0.1");
        Assert.False(Active("Lock1"));
        // With no saved progress, Lock1 is hidden and locks 2 through 20 show. Range(2, 19) yields
        // the 19 numbers 2 to 20.
        Assert.All(Enumerable.Range(2, 19), n => Assert.True(Active("Lock" + n)));

        // The host is built directly rather than through Start, so the preference can be set after
        // the host's reset and before the menu runs its first frame.
        host = new Host(output);
        PlayerPrefs.SetInt("unlocklevel", 3);
        Run("wait 0.1");
        // With unlocklevel at 3, locks 1 to 3 are hidden and Lock4 still shows.
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(n => Active("Lock" + n)));
    }

    [Fact]
    public void ButtonsSwitchPanels()
    {
        Start("wait 0.1", "click Menu OnClickPlay");
        Panels("LevelPanel1-10", "MainPanel");
        Run("click Menu OnClickNext_11_20");
        Panels("LevelPanel11-20", "LevelPanel1-10");
        Run("click Menu OnClickBack_1_10");
        Panels("LevelPanel1-10", "LevelPanel11-20");
        Run("click Menu OnClickMenu", "click Menu OnClickInstruction");
        Panels("InstructionPanel", "MainPanel");
        Run("click Menu OnClickMenu");
        Panels("MainPanel", "InstructionPanel", "LevelPanel1-10");
        // From the main panel, Escape opens QuitPanel, and No closes it again.
        Run("key Escape", "click Menu OnQuitNoButtonClicked");
        Panels("MainPanel", "QuitPanel");
        Run("click Menu OnQuitYesbuttonClicked");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeStepsBackThroughPanels()
    {
        // Escape toggles QuitPanel on the main panel. From the instruction page or the first level
        // page it returns to the main panel, and from the second level page it steps back to the
        // first.
        Start("wait 0.1", "key Escape");
        Panels("QuitPanel", "MainPanel");
        Run("key Escape");
        Panels("MainPanel", "QuitPanel");
        Run("click Menu OnClickInstruction", "key Escape");
        Panels("MainPanel", "InstructionPanel");
        Run("click Menu OnClickPlay", "key Escape");
        Panels("MainPanel", "LevelPanel1-10");
        Run("click Menu OnClickPlay", "click Menu OnClickNext_11_20", "key Escape");
        Panels("LevelPanel1-10", "LevelPanel11-20", "MainPanel");
    }

    [Fact]
    public void PickingALevelLoadsItWithTimeRunning()
    {
        // Pausing sets timeScale to 0, and going to the menu leaves it at 0, so this test checks
        // that picking a level restores it to 1.
        Level(1, "click LevelManager OnPauseClicked", "click LevelManager Menu", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Run("click Menu OnClickLevel 7");
        Assert.Equal("Level7", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MainMenuAimsStartsAndQuits()
    {
        // Sending Aim directly sets no Animator integer. Only the clicked Aim sets ArcherState to
        // 0, and 0.5 s later it sets it to 1.
        Start("send Menu Aim", "wait 1");
        Assert.Empty(Host.Find("Menu").GetComponent<Animator>().integers);
        Run("click Menu Aim", "wait 0.4");
        Assert.Equal(0, ArcherState("Menu"));
        Run("wait 0.1");
        Assert.Equal(1, ArcherState("Menu"));
        Run("click Menu StartGame");
        Assert.Equal("Bow&ArrowScene", Application.loadedLevelName);

        // A fresh host starts at the menu again, because the previous one has left for another
        // scene.
        Start("click Menu Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CharacterButtonLoadsTempScene()
    {
        Start("click Menu startCharCon");
        Assert.Equal("tempScene", Application.loadedLevelName);
    }

    [Fact]
    public void SoundOffMutesAndIsRemembered()
    {
        // Muting must hold across the load of level 1 and the return to the menu. The stored sound
        // value flips between 0 and 1.
        Start("wait 0.1", "click Menu SoundOFF");
        Assert.True(Muted());
        Assert.False(Active("SoundOffButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Run("click Menu OnClickLevel 1", "wait 0.1");
        Assert.True(Muted());
        Run("click LevelManager Menu", "wait 0.1");
        Assert.True(Muted());
        Assert.False(Active("SoundOffButton"));
        Run("click Menu SoundON");
        Assert.False(Muted());
        Assert.True(Active("SoundOffButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    /// <summary>
    /// This reads whichever object is tagged MainCamera in the scene that is loaded at the moment,
    /// so it follows scene changes.
    /// </summary>
    static bool Muted() => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute;

    [Fact]
    public void ShareAndMoreAppsReachTheStore()
    {
        Start("click Menu share", "click Menu moreapps");
        Assert.Contains("[share] Wild Hunter Archery https://play.google.com/store/apps/details?id=com.example.wild.hunter.archery", output.ToString());
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=ExampleStudio", output.ToString());
    }

    [Fact]
    public void MusicClipPlaysAndTheCountRises()
    {
        Start("send Menu soundPlay", "send Menu soundPlay");
        var log = output.ToString();
        Assert.Contains("Menu plays menu song at volume 2", log);
        // IndexOf returns -1 for a missing line, so this check needs count=1 to be present and to
        // appear before count=2.
        Assert.InRange(log.IndexOf("count=1"), 0, log.IndexOf("count=2"));
    }
}

public class LevelTests : Session
{
    /// <summary>
    /// Each entry pairs the name of the object a target is hit by with the points that hit should
    /// add. A hit by Rock adds 0.
    /// </summary>
    static readonly (string name, int points)[] Targets =
        { ("Target1", 1), ("Target2", 1), ("Target3", 1), ("Target4", 2), ("Target5", 5), ("Rock", 0) };

    /// <summary>
    /// The test compares the score before and after the trigger, so earlier hits in the same test
    /// do not affect the expected value.
    /// </summary>
    void AssertScores(string target, string other, int points)
    {
        var before = Score.instance.score;
        Run("trigger " + target + " " + other);
        Assert.Equal(before + points, Score.instance.score);
    }

    [Fact]
    public void CountdownShowsWholeSecondsThenEndsTheGame()
    {
        // After 10.5 s (the 0.1 s from Level plus 10.4) the label reads 49, so fractions of a
        // second are dropped. After 60.5 s the label is empty and the game is over.
        Level(1, "wait 10.4");
        Assert.Equal("49", Text("TimeText"));
        Run("wait 50");
        Assert.True(string.IsNullOrEmpty(Text("TimeText")));
        Panels("GameOverPanel", "GamePanel");
    }

    [Fact]
    public void KillGoalCompletesTheLevelAndUnlocksOnlyFromTheHighest()
    {
        // By 9.6 s, enemies have spawned at 3, 6 and 9 s, so the three shots have three targets
        // for the 3-kill goal. The panel then appears between 1.4 and 1.6 s later.
        Level(1, "wait 9.5");
        Assert.Equal("0/3", Text("TargetText"));
        Run("key Z", "key Z", "key Z", "wait 1.4");
        Assert.False(Active("LevelCompletePanel"));
        Run("wait 0.2");
        Panels("LevelCompletePanel", "GamePanel");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklevel"));

        // Beating level 1 again leaves unlocklevel at 2. The log still holds a second "level
        // complete" line, and lines are trimmed so that carriage returns do not block the match.
        Run("click LevelManager OnRestartClicked", "wait 9.5", "key Z", "key Z", "key Z", "wait 1.6");
        Assert.True(Active("LevelCompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklevel"));
        Assert.Equal(2, output.ToString().Split('\n').Count(line => line.Trim() == "level complete"));
    }

    [Fact]
    public void PauseAndResumeByButtonsAndEscape()
    {
        Level(1);
        // Both the button pair and the Escape pair must pause and resume the same way.
        foreach (var (pause, resume) in new[] {
            ("click LevelManager OnPauseClicked", "click LevelManager OnResumeClicked"), ("key Escape", "key Escape") })
        {
            Run(pause);
            Panels("PausePanel", "GamePanel");
            Assert.Equal(0, Time.timeScale);
            Run(resume);
            Panels("GamePanel", "PausePanel");
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void RestartMenuAndNextLevelButtons()
    {
        // A restart reloads Level4 with a full clock: 0.1 s after the restart, the label reads 59.
        Level(4, "wait 5", "click LevelManager OnRestartClicked", "wait 0.1");
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Equal("59", Text("TimeText"));
        Run("click LevelManager OnNextLevelClicked");
        Assert.Equal("Level5", Application.loadedLevelName);
        Run("wait 0.1", "click LevelManager Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LastLifeEndsTheLevelByScore()
    {
        // Lives start at 5 and every shot costs one. Five misses with a score of 0 give game over.
        // The same five shots after a balloon has scored give level complete.
        Level(1, "key Z", "key Z", "key Z", "key Z");
        Assert.True(Active("GamePanel"));
        Run("key Z", "wait 0.1");
        Panels("GameOverPanel", "LevelCompletePanel");

        Level(1, "trigger Target Balloon1", "key Z", "key Z", "key Z", "key Z", "key Z", "wait 0.1");
        Panels("LevelCompletePanel", "GameOverPanel");
    }

    [Fact]
    public void WindLabelShowsTheLevelsWind()
    {
        Level(1);
        Assert.Equal(LevelManager.Instance.wind.ToString(), Text("WindText"));
    }

    [Fact]
    public void JoystickMovesThePlayerInItsOwnSpace()
    {
        Level(1);
        var player = Host.Find("Player").transform;
        // Turning the player 90° about up makes its forward direction world +x. One second of
        // Vertical 1 should therefore move it about 5 units along x and leave z at 0.
        player.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Run("axis Vertical 1", "wait 1");
        Assert.InRange(player.position.x, 5f, 5.2f);
        Assert.Equal(0, player.position.z, 3);
        Assert.Equal(2, ArcherState("Player"));
        Run("axis Vertical 0");
        Assert.Equal(1, ArcherState("Player"));

        // When the player is pushed below the ground, one short step brings y back to 0.
        player.position = new Vector3(player.position.x, -1, 0);
        Run("wait 0.02");
        Assert.Equal(0, player.position.y);

        var before = player.position;
        // While the game is paused, joystick input must not move the player.
        Run("click LevelManager OnPauseClicked", "axis Vertical 1", "wait 1");
        Assert.Equal(before, player.position);
    }

    [Fact]
    public void ShotKillsTheEnemyInItsLine()
    {
        Level(1, "wait 3");
        // The position is stored before the shot, because the enemy is destroyed. The blood and
        // hit sound then appear 0.5 units nearer on z.
        var enemy = Host.Find("enemy(Clone)").transform.position;
        Run("key Z");
        Assert.Equal(0, Count("enemy(Clone)"));
        Assert.Equal("1/3", Text("TargetText"));
        Assert.Equal(4, liveDecre.LiveScore);
        Assert.Equal(enemy.z - 0.5f, Host.Find("blood(Clone)").transform.position.z, 3);
        Assert.Equal(enemy.z - 0.5f, Host.Find("hitSound(Clone)").transform.position.z, 3);

        // A second shot with no enemy left still costs a life but adds no kill.
        Run("key Z");
        Assert.Equal("1/3", Text("TargetText"));
        Assert.Equal(3, liveDecre.LiveScore);
    }

    [Fact]
    public void TargetScoresByNameAndBreaksOnlyInListedLevels()
    {
        Level(1);
        var balloons = new[] { ("Balloon1", 10), ("Balloon2", 9), ("Balloon3", 8), ("Balloon4", 7), ("Balloon5", 5) };
        // The loop runs the shared table and then the five balloon names, worth 10 down to 5, all
        // against the same Target.
        foreach (var (name, points) in Targets.Concat(balloons)) AssertScores("Target", name, points);
        Assert.True(Active("PopUp4"));
        // In level 1, a bullet breaks the Target after more than 0.2 s and within 0.3 s. In level
        // 3 it stays.
        Run("collide Target Bullet Bullet", "wait 0.2");
        Assert.Equal(1, Count("Target"));
        Run("wait 0.1");
        Assert.Equal(0, Count("Target"));

        Level(3, "collide Target Bullet Bullet", "wait 1");
        Assert.Equal(1, Count("Target"));
    }

    [Fact]
    public void BoardScoresTargetsAndAlwaysBreaks()
    {
        Level(3);
        foreach (var (name, points) in Targets) AssertScores("Board", name, points);
        Run("collide Board Bullet Bullet", "wait 0.3");
        Assert.Equal(0, Count("Board"));
    }

    [Fact]
    public void BalloonBurstsOnlyOnBullets()
    {
        // A Rock leaves the Balloon alone, but a Bullet removes it between 0.2 and 0.3 s later.
        Level(1, "trigger Balloon Rock", "wait 1");
        Assert.Equal(1, Count("Balloon"));
        Run("trigger Balloon Bullet Bullet", "wait 0.2");
        Assert.Equal(1, Count("Balloon"));
        Run("wait 0.1");
        Assert.Equal(0, Count("Balloon"));
    }

    [Fact]
    public void GeneratorSpawnsEveryThreeSecondsWhileTimeRuns()
    {
        // At 2.9 s in total no enemy exists, and at 3.1 s one does, at z of 10, 15 or 20. Six
        // paused seconds add no enemy.
        Level(1, "wait 2.8");
        Assert.Equal(0, Count("enemy(Clone)"));
        Run("wait 0.2");
        Assert.Equal(1, Count("enemy(Clone)"));
        Assert.Contains(Host.Find("enemy(Clone)").transform.position.z, new[] { 10f, 15f, 20f });
        Run("wait 3");
        Assert.Equal(2, Count("enemy(Clone)"));
        Run("click LevelManager OnPauseClicked", "wait 6");
        Assert.Equal(2, Count("enemy(Clone)"));
    }

    [Fact]
    public void CrusherDestroysEnemiesAndLowersTheSavedCount()
    {
        // Crushing an enemy removes it and saves -2 as scoreCount. A Rock only logs a line and
        // leaves that count alone.
        Level(1, "wait 3", "trigger Crusher enemy(Clone)");
        Assert.Equal(0, Count("enemy(Clone)"));
        Assert.Equal(-2, PlayerPrefs.GetInt("scoreCount"));
        Run("trigger Crusher Rock");
        Assert.Contains("Wrong Hit", output.ToString());
        Assert.Equal(-2, PlayerPrefs.GetInt("scoreCount"));
    }

    [Fact]
    public void CameraLooksAtThePlayerAndRidesWithIt()
    {
        Level(1, "axis Horizontal 1", "wait 1");
        var camera = Host.Find("Main Camera");
        var player = Host.Find("Player").transform;
        var look = (player.position - camera.transform.position).normalized;
        // A dot product of 1 between forward and the unit vector to the player means the camera
        // faces the player.
        Assert.Equal(1, Vector3.Dot(look, camera.transform.forward), 3);

        // Orbiting keeps the start's offset (0, 2, -5) from the player, turned 15° a second about Z.
        camera.GetComponent<FollowCamera>().move = true;
        Run("axis Horizontal 0", "wait 2");
        var offset = camera.transform.position - player.position;
        // The offset starts at (0, 2) in XY, which is 90°. The expected angle adds 15° for each of
        // the two seconds plus one host step. The XY length stays 2 and z stays -5.
        Assert.Equal(90 + 15 * (2 + Host.Step), Angle(offset), 1);
        Assert.Equal(2, Math.Sqrt(offset.x * offset.x + offset.y * offset.y), 3);
        Assert.Equal(-5, offset.z, 3);
        Assert.Equal(-1, Vector3.Dot(offset.normalized, camera.transform.forward), 3);
    }

    /// <summary>
    /// This gives the angle of v's XY part from +x in degrees, so (0, 2) gives 90.
    /// </summary>
    static double Angle(Vector3 v) => Math.Atan2(v.y, v.x) * 180 / Math.PI;
}

public class BowAndArrowTests : Session
{
    [Fact]
    public void GuiManagerSwitchesScreensAndLoadsScenes()
    {
        Start("click Menu StartGame", "wait 0.1", "click GUIManager OnPauseClicked");
        Panels("PauseScreen", "GameScreen");
        Assert.Equal(0, Time.timeScale);
        Run("click GUIManager OnResumeClicked");
        Panels("GameScreen", "PauseScreen");
        Assert.Equal(1, Time.timeScale);
        Run("click GUIManager OnQuitClicked");
        Assert.True(Active("QuitScreen"));

        // Each button gets a fresh host through Start. The restart button loads CarMoving.
        foreach (var (button, scene) in new[] { ("level1", "Level1"), ("level2", "Level2"), ("OnRestartClicked", "CarMoving") })
        {
            Start("click Menu StartGame", "wait 0.1", "click GUIManager " + button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }
}
