/*
 * Drives the game's scenes one engine step at a time and checks gameplay rules: steering,
 * wrapping, platform bounces, monsters, power-ups, scoring, game over, menus and timed spawning.
 * Every test starts with Open, which resets shared static state, loads a scene and empties
 * Engine.log. Time then moves forward with Run or single Engine.Step calls, and the test inspects
 * Engine.objects, components, PlayerPrefs and the log. The assembly attribute below turns off
 * parallel runs because tests share that static state. Find, Place, Monster and Die set up the
 * situations the tests need.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, run through the scenes that example/ builds.
/// </summary>
public class JobTests
{
    static GameObject Open(string scene = "[Play Scene]")
    {
        // Every reset comes before Engine.Load, so scene start-up sees the default values and not
        // whatever an earlier test left behind.
        Scenes.Register();
        PlayerPrefs.SetInt("Sound", 1);
        // A fixed seed keeps random spawns and positions the same on every run, so exact positions
        // can be asserted.
        UnityEngine.Random.InitState(1);
        Input.held.Clear();
        Input.acceleration = default;
        Social.localUser.authenticated = false;
        Engine.Load(scene);
        // The log is cleared after the load. Entries made while loading therefore don't count:
        // HomePlayAndRestartLoadTheirScenes expects exactly 2 "scene [Play Scene] loaded" lines,
        // not 3.
        Engine.log.Clear();
        return Find("BOB");
    }

    static void Run(float seconds)
    {
        // The step count is seconds divided by deltaTime, rounded. Rounding keeps a quotient like
        // 9.9999 from losing a step. Zero or negative seconds run no steps.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// Matches the exact name and returns the first match in Engine.objects order.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// A copy of the first platform prefab whose name starts with kind.
    /// </summary>
    static GameObject Place(string kind, float y)
    {
        // Uses the GroundDestroyer's spawn list as the prefab source, so it works only in scenes
        // that contain that object. LINQ First throws if no prefab name starts with kind. A prefix
        // such as "Ground" takes whichever matching prefab comes first in the list.
        GameObject prefab = Find("GroundDestroyer").GetComponent<GroundDestroyerScript>().GOSpawn.First(p => p.name.StartsWith(kind));
        // Placed at x 0. The tests use y 0.55 so that a single step brings the platform into
        // contact with the player.
        return Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// Takes the monster prefab held by the spawner at that index, in Engine.objects order.
    /// </summary>
    static GameObject Monster(int spawner) => Engine.objects.Where(o => o.name == "MonsterSpawn").ElementAt(spawner).GetComponent<MonsterSpawn>().monster;

    static void Die(GameObject bob)
    {
        // One unit below Fear_Margin starts the fall. The 2.2 seconds run past the two-second
        // delay that FallEndsTheRun checks, so the game-over screen is up when this returns.
        bob.transform.position = new Vector3(0, Find("Fear_Margin").transform.position.y - 1, 0);
        Run(2.2f);
    }

    [Fact]
    public void SteeringLeftWinsOverRightAndTiltMoves()
    {
        GameObject bob = Open();
        // Holding a left key and a right key together, the test expects -2 after 0.2 s, so left
        // wins.
        Input.held.UnionWith(new[] { KeyCode.LeftArrow, KeyCode.D });
        Run(0.2f);
        Assert.Equal(-2, bob.transform.position.x, 3);
        Input.held.Clear();
        // Tilt alone moves bob from -2 to -0.7, which is 1.3 units in 0.1 s.
        Input.acceleration.x = 1;
        Run(0.1f);
        Assert.Equal(-0.7, bob.transform.position.x, 3);
    }

    [Theory]
    [InlineData(4.3f, -4.24f)]
    [InlineData(-4.3f, 4.24f)]
    public void PlayerWrapsPastEitherSide(float x, float wrapped)
    {
        GameObject bob = Open();
        bob.transform.position = new Vector3(x, 1, 0);
        // One step is enough: x 4.3 wraps to -4.24 and -4.3 wraps to 4.24.
        Engine.Step();
        Assert.Equal(wrapped, bob.transform.position.x);
    }

    [Theory]
    [InlineData("Ground", 0, 14, "jump", "Up")]
    [InlineData("LeftConveyer", -1.5, 14, "conveyer", "Up")]
    [InlineData("RightConveyer", 1.5, 14, "conveyer", "Up")]
    [InlineData("Blower", 0, 22, "blower", "Power_Up")]
    [InlineData("Broken Ground", 0, 3, null, "Down")]
    [InlineData("Nest", 0, 14, "nest", "Up")]
    [InlineData("Wood", 0, 14, "wood", "Up")]
    [InlineData("GameOverGround", 0, 7, "scream", "Fear")]
    public void EachPlatformTagBouncesItsOwnWay(string kind, float vx, float vy, string clip, string sprite)
    {
        GameObject bob = Open();
        Place(kind, 0.55f);
        Engine.Step();
        Rigidbody2D body = bob.GetComponent<Rigidbody2D>();
        // Only the conveyor rows push sideways, by ±1.5. The vertical speed varies by tag: 22 for
        // Blower, 3 for Broken Ground, 7 for GameOverGround, 14 otherwise.
        Assert.Equal(vx, body.velocity.x, 3);
        Assert.Equal(vy, body.velocity.y, 3);
        Assert.Equal(sprite, bob.GetComponent<SpriteRenderer>().sprite.name);
        // Layer 8 together with an enabled RotateScript is expected for the Fear row only.
        Assert.Equal(sprite == "Fear", bob.layer == 8 && bob.GetComponent<RotateScript>().enabled);
        // For the Broken Ground row, clip is null, so this counts lines equal to "clip " and
        // expects none.
        Assert.Equal(clip == null ? 0 : 1, Engine.log.Count(l => l == "clip " + clip));
    }

    [Fact]
    public void GroundBounceSquashesLeavesLeavesAndLandsWithTheColliderBackOn()
    {
        GameObject bob = Open();
        Place("Ground", 0.55f);
        Engine.Step();
        CircleCollider2D collider = bob.GetComponent<CircleCollider2D>();
        // On the bounce step the collider goes off, y scale squashes to 0.8 and the Leaves object
        // moves to y 0.75.
        Assert.False(collider.enabled);
        Assert.Equal(0.8f, bob.transform.localScale.y);
        Assert.Equal(0.75f, Find("Leaves").transform.position.y, 3);
        Run(0.1f);
        // Scale is back to 1 within 0.1 s, but the collider stays off for at least another 1.5 s.
        Assert.Equal(1, bob.transform.localScale.y);
        Run(1.5f);
        Assert.True(collider.enabled);
        Assert.Equal("Down", bob.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void WoodFallsAndGoesNestDropsItsBodyBrokenGroundCracks()
    {
        Open();
        GameObject wood = Place("Wood", 0.55f);
        Run(0.04f);
        // Within 0.04 s the wood turns dynamic and loses its box collider. It is gone by about 3
        // s.
        Assert.False(wood.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Null(wood.GetComponent<BoxCollider2D>());
        Run(3);
        Assert.DoesNotContain(wood, Engine.objects);

        // Each Open reloads the play scene, so the nest and broken-ground checks start fresh.
        Open();
        GameObject nest = Place("Nest", 0.55f);
        Engine.Step();
        Assert.False(nest.GetComponentInChildren<Rigidbody2D>().isKinematic);

        Open();
        GameObject broken = Place("Broken Ground", 0.55f);
        Engine.Step();
        Assert.Equal("Broken", broken.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void MonsterKillsThePlayerUnlessPoweredUpWhenItBursts()
    {
        GameObject bob = Open();
        Engine.Step();
        Object.Instantiate(Monster(0), bob.transform.position, Quaternion.identity);
        Engine.Step();
        // Without the power-up, contact gives layer 8, the Fear sprite and upward speed. gameOver
        // is still false on that step.
        Assert.Equal(8, bob.layer);
        Assert.False(bob.GetComponent<BallControl>().gameOver);
        Assert.Equal("Fear", bob.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(bob.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Contains("clip monster", Engine.log);

        // This second Open clears the log, so both "clip monster" lines counted at the end come
        // from the powered-up contact.
        bob = Open();
        Find("BOBPowerUp").SetActive(true);
        Engine.Step();
        GameObject monster = Object.Instantiate(Monster(0), bob.transform.position, Quaternion.identity);
        Engine.Step();
        // When powered up, the monster is removed and a Burst object appears, while bob stays on
        // layer 0.
        Assert.DoesNotContain(monster, Engine.objects);
        Assert.NotNull(Find("Burst"));
        Assert.Equal(0, bob.layer);
        Assert.Equal(2, Engine.log.Count(l => l == "clip monster"));
    }

    [Fact]
    public void GameOverGroundIsAnOrdinaryBounceWhenPoweredUp()
    {
        GameObject bob = Open();
        Find("BOBPowerUp").SetActive(true);
        Place("GameOverGround", 0.55f);
        Engine.Step();
        Assert.Equal(0, bob.layer);
        // Powered up, GameOverGround gives the ordinary 14 bounce and jump clip instead of the
        // fear state.
        Assert.Equal(14, bob.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Contains("clip jump", Engine.log);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void SoundPlaysOnlyWhenTheSettingIsOn(int setting)
    {
        Open();
        // The setting changes after Open. The assertions therefore rely on the game reading it
        // while running, not only at load.
        PlayerPrefs.SetInt("Sound", setting);
        Run(0.4f);
        Assert.Equal(setting == 1, Engine.log.Contains("clip jump"));
        // The game-over sound's mute flag must mirror the setting: muted exactly when the setting
        // is 0.
        Assert.Equal(setting == 0, Find("GameOverSound").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void ScoreIsTheGreatestHeightShownOnTheScoreText()
    {
        GameObject bob = Open();
        Run(2);
        ScoreScript score = Find("ScoreManager").GetComponent<ScoreScript>();
        // The meter must exceed bob's current height, so it keeps the greatest height reached and
        // not the current one.
        Assert.True(score.Meter > bob.transform.position.y && score.Meter > 9);
        Assert.Equal(Find("Main Camera").transform.position.y, score.Meter, 3);
        // The text shows the meter truncated to an int.
        Assert.Equal(((int)score.Meter).ToString(), Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void FallEndsTheRunAndShowsTheGameOverScreenAfterTwoSeconds()
    {
        GameObject bob = Open();
        Run(1);
        bob.transform.position = new Vector3(0, Find("Fear_Margin").transform.position.y - 1, 0);
        // At 1.9 s after the fall, BallControl is gone, bob spins with negative z, shows Fear, the
        // camera is at or below 0 and the screen is still hidden.
        Run(1.9f);
        Assert.Null(bob.GetComponent<BallControl>());
        Assert.True(bob.GetComponent<RotateScript>().enabled && bob.transform.rotation.eulerAngles.z < 0);
        Assert.Equal(8, bob.layer);
        Assert.Equal("Fear", bob.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Find("Main Camera").transform.position.y <= 0);
        Assert.False(Find("GameOverScreen").activeSelf);
        // By 2.1 s the scream has played once, the truncated meter is saved as "Player Score" and
        // the screen and sound swap in.
        Run(0.2f);
        Assert.Equal(1, Engine.log.Count(l => l == "clip scream"));
        Assert.Equal((int)Find("ScoreManager").GetComponent<ScoreScript>().Meter, PlayerPrefs.GetInt("Player Score"));
        Assert.True(Find("GameOverScreen").activeSelf && Find("GameOverSound").activeSelf);
        Assert.False(Find("Score").activeSelf || bob.activeSelf || Find("BG_Sound").activeSelf);
    }

    [Fact]
    public void GameOverScreenShowsTheSavedScoresAndKeepsAHigherHighScore()
    {
        // Set before Open so the scene reads it. A one-second run is expected to score below 1000,
        // so the stored 1000 stays.
        PlayerPrefs.SetInt("HighScore", 1000);
        GameObject bob = Open();
        Run(1);
        Die(bob);
        Assert.Equal("Your Score : " + PlayerPrefs.GetInt("Player Score"), Find("CurrentScore").GetComponent<Text>().text);
        Assert.Equal("High Score : 1000", Find("HighScore").GetComponent<Text>().text);
        Assert.True(PlayerPrefs.GetInt("Player Score") > 0);
    }

    [Fact]
    public void BeatenHighScoreIsSavedAndReportedOnlyWhenSignedIn()
    {
        foreach (bool signedIn in new[] { false, true })
        {
            // Reset to 0 on each pass, so any positive score beats it.
            PlayerPrefs.SetInt("HighScore", 0);
            GameObject bob = Open();
            // Set after Open because Open forces it to false.
            Social.localUser.authenticated = signedIn;
            Run(1);
            Die(bob);
            int score = PlayerPrefs.GetInt("Player Score");
            Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
            Assert.Equal(signedIn, Engine.log.Contains("score " + score + " reported"));
        }
    }

    [Fact]
    public void InterstitialShowsOnEveryThirdGameOver()
    {
        // With the counter at 0, the interstitial is expected on the third death only. Each Open
        // clears the log, so the check covers one run at a time.
        PlayerPrefs.SetInt("GameOver", 0);
        for (int run = 1; run <= 3; run++)
        {
            Die(Open());
            Assert.Equal(run == 3, Engine.log.Contains("interstitial shown"));
        }
    }

    [Fact]
    public void EscapeOpensTheMenu()
    {
        Open();
        Input.pressed.Add(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("[MainMenu]", Engine.scene);
    }

    [Fact]
    public void HomePlayAndRestartLoadTheirScenes()
    {
        Open();
        Find("Home").GetComponent<RestartHomeScript>().Home();
        Engine.Step();
        Assert.Equal("[MainMenu]", Engine.scene);
        // PLAY is found in the menu scene loaded by the previous step.
        Find("PLAY").GetComponent<GameOverScript>().PLAY();
        Engine.Step();
        Assert.Equal("[Play Scene]", Engine.scene);
        Find("PlayAgain").GetComponent<RestartHomeScript>().Restart();
        Engine.Step();
        Assert.Equal(2, Engine.log.Count(l => l == "scene [Play Scene] loaded"));
    }

    [Fact]
    public void PlatformsAppearEvery8UnitsAndSkipTheFirstFourAbove50()
    {
        GameObject bob = Open();
        bob.transform.position = new Vector3(0, 9, 0);
        Engine.Step();
        // With bob at y 9, exactly one collidable platform is expected at y 32.
        Assert.Single(Engine.objects, o => o.transform.position.y == 32 && o.GetComponent<BoxCollider2D>() != null);
        bob.transform.position = new Vector3(0, 400, 0);
        Run(1);
        // Counts objects whose names end in a digit and sit above 32. The test expects 48, none of
        // them named "Ground" plus one character.
        string[] spawned = Engine.objects.Where(o => char.IsDigit(o.name[^1]) && o.transform.position.y > 32).Select(o => o.name).ToArray();
        Assert.Equal(48, spawned.Length);
        Assert.DoesNotContain(spawned, name => name.Length == 7 && name.StartsWith("Ground"));
    }

    [Fact]
    public void GroundDestroyerRemovesPlatformsAndPickupsButNotBrokenGround()
    {
        Open();
        Engine.Step();
        float y = Find("GroundDestroyer").transform.position.y;
        // Ground and broken ground sit at the destroyer's height and the pickup one unit lower.
        // After a step the ground is gone and the broken ground stays. The pickup object stays
        // too, but nothing tagged PowerUp is left.
        GameObject ground = Place("Ground", y), broken = Place("Broken Ground", y), pickup = Place("PowerUp", y - 1);
        Engine.Step();
        Assert.DoesNotContain(ground, Engine.objects);
        Assert.Contains(broken, Engine.objects);
        Assert.Contains(pickup, Engine.objects);
        Assert.DoesNotContain(Engine.objects, o => o.tag == "PowerUp");
    }

    [Fact]
    public void TreeReachingTheDestroyerReappears5AboveTheLastOnItsSide()
    {
        GameObject bob = Open();
        bob.transform.position = new Vector3(0, 14.5f, 0);
        Engine.Step();
        foreach (string side in new[] { "Left_Tree", "Right_Tree" })
        {
            // After one step with bob at 14.5, each side's trees are expected at 6, 11, 16, 21 and
            // 26, 5 units apart.
            Assert.Equal(new float[] { 6, 11, 16, 21, 26 }, Engine.objects.Where(o => o.tag == side).Select(o => o.transform.position.y).OrderBy(y => y));
        }
    }

    [Fact]
    public void FirstMonstersComeAfter30Seconds()
    {
        Open();
        Run(29.9f);
        Assert.DoesNotContain(Engine.objects, o => o.tag == "Monster");
        Run(0.2f);
        GameObject[] monsters = Engine.objects.Where(o => o.tag == "Monster").ToArray();
        Assert.Equal(2, monsters.Length);
        Assert.All(monsters, m => Assert.InRange(m.transform.position.x, -2.95f, 2.95f));
    }

    [Fact]
    public void MonstersDriftAndGoAfter15SecondsOrAtTheDestroyer()
    {
        GameObject bob = Open();
        // Deactivating bob keeps the player out of contact with the monsters.
        bob.SetActive(false);
        GameObject up = Object.Instantiate(Monster(1), new Vector3(3, -5, 0), Quaternion.identity);
        GameObject down = Object.Instantiate(Monster(0), new Vector3(-3, -12, 0), Quaternion.identity);
        Run(1);
        Assert.DoesNotContain(down, Engine.objects);
        // Starting at -5, the up monster reaches about -3 after 1 s. The down monster, from -12,
        // is gone by then.
        Assert.Equal(-3, up.transform.position.y, 1);
        Run(13.9f);
        Assert.Contains(up, Engine.objects);
        Run(0.2f);
        Assert.DoesNotContain(up, Engine.objects);
    }

    [Fact]
    public void PowerUpLasts20SecondsFromTheLastPickupWithItsMusic()
    {
        GameObject bob = Open();
        Place("PowerUp", 0);
        Engine.Step();
        Assert.DoesNotContain(Engine.objects, o => o.tag == "PowerUp");
        Assert.True(Find("BOBPowerUp").activeSelf && Find("Power_up_sound").activeSelf);
        Assert.False(Find("BG_Sound").activeSelf);
        Run(10);
        // The second pickup comes at 10 s. The boost is still on at 29.9 s and off by 30.1 s, 20 s
        // after the second pickup. Timed from the first, it would have ended near 20 s.
        Place("PowerUp", 0).transform.position = bob.transform.position - new Vector3(0, 1, 0);
        Run(19.9f);
        Assert.True(Find("BOBPowerUp").activeSelf);
        Run(0.2f);
        Assert.False(Find("BOBPowerUp").activeSelf || Find("Power_up_sound").activeSelf);
        Assert.True(Find("BG_Sound").activeSelf);
    }

    [Fact]
    public void CloudsComeAfter5ThenEvery20SecondsAndGoAfter15()
    {
        Open();
        Run(4.9f);
        Assert.Null(Find("Cloud"));
        Run(0.2f);
        GameObject cloud = Find("Cloud");
        Assert.Equal(Find("Clouds").transform, cloud.transform.parent);
        Run(14.8f);
        // After about 15 s the cloud has moved to x 14.8–15, then it disappears. A new one appears
        // within 5 more seconds.
        Assert.InRange(cloud.transform.position.x, 14.8f, 15);
        Run(0.2f);
        Assert.Null(Find("Cloud"));
        Run(5);
        Assert.NotNull(Find("Cloud"));
    }

    [Fact]
    public void WheelsSpinOppositeWaysAndTheMovingPlatformSwingsBetweenMinus2And2()
    {
        GameObject bob = Open();
        bob.SetActive(false);
        GameObject left = Place("LeftConveyer", -5), right = Place("RightConveyer", -7), swing = Place("Scroll", -9);
        // The extremes start at 0, so each bound is reached only if the swing actually goes past
        // it on that side.
        float min = 0, max = 0;
        for (int i = 0; i < 350; i++)
        {
            Engine.Step();
            min = Math.Min(min, swing.transform.position.x);
            max = Math.Max(max, swing.transform.position.x);
        }
        // Over 350 steps the wheels turn an equal amount, 1050 degrees, in opposite directions.
        Assert.Equal(1050, left.GetComponentInChildren<ConveyerLeftRotate>().transform.rotation.eulerAngles.z, 1);
        Assert.Equal(-1050, right.GetComponentInChildren<ConveyerRightRoate>().transform.rotation.eulerAngles.z, 1);
        Assert.InRange(min, -2.05f, -2);
        Assert.InRange(max, 2, 2.05f);
    }

    [Fact]
    public void MenuCameraEasesToItsMarkerBackgroundFitsTheScreenCloudDriftsLeft()
    {
        Open("[MainMenu]");
        // Six seconds let the camera settle within 0.05 below its marker and let the cloud drift
        // left past -0.9.
        Run(6);
        Assert.InRange(Find("Main Camera").transform.position.y, -0.05f, 0);
        Assert.Equal(120, Find("Background").transform.localScale.x);
        Assert.Equal(213, Find("Background").transform.localScale.y);
        Assert.True(Find("Cloud").transform.position.x < -0.9f);
    }
}
