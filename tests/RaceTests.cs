/*
 * Drives race scenes through the host's text commands and checks the game's reactions, from the
 * tenths clock and checkpoints through finishing, crashing, replay, pause, the tutorial and sound
 * choice. Each case builds a Play with Race, which seeds the settings a race needs. Commands such
 * as hit, wait, press and click act on objects by name. Assertions then read the returned log,
 * scene objects, PlayerPrefs and the game's statics. Finish and Crash bundle the command sequences
 * several cases share.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Seeds character, char_onetime and FirstLoad, then applies kv as alternating key and int
    /// value pairs, so later pairs override. For example, Race("tutor", 2, "forest", 1) gives
    /// character 2, char_onetime 1, FirstLoad 1 and forest 1. A non-string key or non-int value
    /// throws InvalidCastException, and an odd count throws IndexOutOfRangeException on the last
    /// key.
    /// </summary>
    static Play Race(string scene = "Sand_location_1", int character = 1, params object[] kv)
    {
        var prefs = new Dictionary<string, int> { { "character", character }, { "char_onetime", 1 }, { "FirstLoad", 1 } };
        for (int i = 0; i < kv.Length; i += 2) prefs[(string)kv[i]] = (int)kv[i + 1];
        return new Play(scene, prefs);
    }

    static Vector3 Velocity(Play play) { return play.Get<Rigidbody>("MOTORBIKE1").velocity; }

    /// <summary>
    /// Ends the run by touching the rider to the ground, the contact the crash test shows sets
    /// GameButClick.killed.
    /// </summary>
    static void Crash(Play play) { play.Do("hit biker_animated Ground"); }

    // The race is reset; the clock counts tenths; the bar and marker follow the bike.
    [Fact]
    public void StartCheckpointRunsTheClockAndTheBarFollowsTheBike()
    {
        using (Play play = Race())
        {
            // Before any input, the front wheel body, afterburner, result panel and second bike
            // are all inactive.
            Assert.False(play.Get("FrontWheelBody").activeSelf);
            Assert.False(play.Get("Afterburner1").activeSelf);
            Assert.False(play.Get("ResultSub").activeSelf);
            Assert.False(play.Get("MOTORBIKE2").activeSelf);
            play.Do("hit MOTORBIKE1 StartCheckPoint", "wait 5");
            // raceTime counts tenths of a second, so 5 s of waiting after the start gives about
            // 50.
            Assert.InRange(CheckPointDetector.raceTime, 48, 52);
            // The label reads minutes:seconds:tenths followed by 0, so 50 tenths shows as
            // 00:05:00.
            Assert.Matches(@"^00:0[45]:\d0$", play.Get<UILabel>("TimeLabel").text);
            // The host answers "no contact" to the repeated hit, so the start checkpoint fires
            // only once.
            Assert.Contains("no contact", play.Do("hit MOTORBIKE1 StartCheckPoint"));
            play.Do("press GoBut", "wait 2");
            float z = play.Get("MOTORBIKE1").transform.position.z;
            Assert.True(z > 5f);
            play.Do("release GoBut", "wait 0.3");
            z = play.Get("MOTORBIKE1").transform.position.z;
            float fill = play.Get<UITexture>("ProgressLine").fillAmount;
            // The bar tracks z over 700 units. At z = 140, fill must lie between 0.18 and 0.201:
            // it may lag by up to 0.02 but is never ahead.
            Assert.InRange(fill, z / 700f - 0.02f, z / 700f + 0.001f);
            // The mini bike sits at 490 times the fill and may trail by up to 10 units.
            Assert.InRange(play.Get("BikeMini").transform.localPosition.x, 490f * fill - 10f, 490f * fill + 0.1f);
        }
    }

    // Each checkpoint moves the respawn point, keeps the time and leaves one flag.
    [Fact]
    public void CheckpointsSetRespawnTimeAndFlag()
    {
        using (Play play = Race())
        {
            int gains = 0;
            // Counts OnCheckpointGain. The three numbered checkpoints below raise it; the start
            // checkpoint does not.
            CheckPointDetector.OnCheckpointGain.AddListener(() => gains++);
            play.Do("hit MOTORBIKE1 StartCheckPoint", "wait 2");
            string log = play.Do("hit MOTORBIKE1 CheckPoint1", "wait 1");
            // Each checkpoint reports the scene name plus its own number to analytics.
            Assert.Contains("analytics: Sand_location_1_check1", log);
            Assert.Contains("sound: checkPoint", log);
            log = play.Do("hit MOTORBIKE1 CheckPoint3");
            Assert.Contains("analytics: Sand_location_1_check3", log);
            // The respawn point is 100 units along z per checkpoint number: CheckPoint3 gives 300
            // and CheckPoint6 gives 600.
            Assert.Equal(new Vector3(0, 0, 300), CheckPointDetector.respawnTarget);
            // The checkpoint stores the clock value at the moment of contact.
            Assert.Equal(CheckPointDetector.raceTime, CheckPointDetector.TimeCheck3);
            Assert.True(CheckPointDetector.TimeCheck1 < CheckPointDetector.TimeCheck3);
            Assert.True(CheckPointDetector.Checkp3);
            // Taking CheckPoint3 clears the CheckPoint1 flag, yet Checkp3 stays set after
            // CheckPoint6.
            Assert.False(CheckPointDetector.Checkp1);
            // The progress marker switches to the Oval2 sprite and the checkpoint's collider is
            // disabled.
            Assert.Equal("Oval2", play.Get<UI2DSprite>("prog3").sprite2D.name);
            Assert.False(play.Get<Collider>("CheckPoint3").enabled);
            play.Do("hit MOTORBIKE1 CheckPoint6");
            Assert.Equal(new Vector3(0, 0, 600), CheckPointDetector.respawnTarget);
            Assert.True(CheckPointDetector.Checkp3);
            Assert.Equal(3, gains);
        }
    }

    // Coins are taken, counted and faded.
    [Fact]
    public void CoinsAreCountedAndTheLabelFades()
    {
        using (Play play = Race())
        {
            // Holds the first coin found, so the later check shows that this coin was destroyed.
            GameObject first = play.Get("Coin");
            // The second hit finds a different object named Coin, because the first one is already
            // gone.
            string log = play.Do("hit MOTORBIKE1 Coin", "hit MOTORBIKE1 Coin");
            // A destroyed Unity object compares false, which is what this checks.
            Assert.False(first);
            // The count is shown out of the scene's 15 coins, at full opacity right after a
            // pickup.
            Assert.Equal(Words.coins + " 2/15", play.Get<UILabel>("CoinsLabel").text);
            Assert.Equal(1f, play.Get<UILabel>("CoinsLabel").color.a);
            Assert.Equal(2, Regex.Matches(log, "sound: coin ").Count);
            play.Do("wait 2.5");
            // After 2.5 s without a pickup, the label has faded almost to transparent.
            Assert.True(play.Get<UILabel>("CoinsLabel").color.a < 0.05f);
        }
    }

    // Nitro rides on the bike, pushes 29 times, then drops and goes.
    [Fact]
    public void NitroBoostsThenDrops()
    {
        using (Play play = Race())
        {
            play.Do("wait 2");
            GameObject nitro = play.Get("Nitro");
            string log = play.Do("hit MOTORBIKE1 Nitro", "wait 0.6");
            Assert.True(play.Get("Afterburner1").activeSelf);
            // On contact, the nitro is parented to the bike and the first afterburner lights.
            Assert.Same(play.Get("MOTORBIKE1").transform, nitro.transform.parent);
            Assert.Contains("sound: nitro", log);
            Assert.Contains("sound: biker_yohoo", log);
            play.Do("wait 1");
            Assert.False(play.Get("Afterburner2").activeSelf);
            Assert.InRange(Velocity(play).z, 50f, 80f);
            // After the boost, the pickup is renamed Nitro_old and becomes a solid body of mass
            // 10.
            Assert.Equal("Nitro_old", nitro.name);
            Assert.Equal(10f, nitro.GetComponent<Rigidbody>().mass);
            Assert.False(nitro.GetComponent<Collider>().isTrigger);
            play.Do("wait 1.6");
            // About 3.2 s after the pickup, the old nitro object has been destroyed.
            Assert.False(nitro);
        }
    }

    // Falling pieces get their bodies after their delays; crowd points play and re-arm.
    [Fact]
    public void SceneryFallsAndTheCrowdReacts()
    {
        using (Play play = Race())
        {
            GameObject doska = play.Get("FallingDoska"), opora = play.Get("FallingOpora"), constr = play.Get("FallingConstr");
            play.Do("hit MOTORBIKE1 FallingDoska", "hit MOTORBIKE1 FallingOpora", "hit MOTORBIKE1 FallingConstr", "hit MOTORBIKE1 FallingBarrel");
            // FallingDoska reacts at once, renamed Falled with its collider off, while the barrel
            // is simply deactivated.
            Assert.Equal("Falled", doska.name);
            Assert.False(doska.GetComponent<Collider>().enabled);
            Assert.False(play.Get("FallingBarrel").activeSelf);
            play.Do("wait 0.3");
            // By 0.3 s the support has a body of mass 100000 locked in x and rotation. The
            // construction gets its body somewhere between 0.3 and 0.8 s.
            Assert.Equal(100000f, opora.GetComponent<Rigidbody>().mass);
            Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation, opora.GetComponent<Rigidbody>().constraints);
            Assert.Null(constr.GetComponent<Rigidbody>());
            play.Do("wait 0.5");
            Assert.Equal(10000f, constr.GetComponent<Rigidbody>().mass);
            // By 0.8 s the construction weighs 10000 and the board 1000.
            Assert.Equal(1000f, doska.GetComponent<Rigidbody>().mass);

            Assert.Matches("sound: cheering[12] ", play.Do("hit MOTORBIKE1 CheeringPoint"));
            // A crowd point plays a random clip once and then ignores contact; its collider is
            // back on within 2.1 s.
            Assert.Contains("no contact", play.Do("hit MOTORBIKE1 CheeringPoint"));
            play.Do("wait 2.1");
            Assert.True(play.Get<Collider>("CheeringPoint").enabled);
            Assert.Matches("sound: laugh[12] ", play.Do("hit MOTORBIKE1 LaughPoint"));
            Assert.Matches("sound: oh[1-4] ", play.Do("hit MOTORBIKE1 OhPoint"));
            Assert.Matches("sound: yeah[1-6] ", play.Do("hit MOTORBIKE1 FinishYeahPoint"));
            string voices = "";
            // Twelve rounds, each waiting 2.1 s so both points re-arm, give the random choices
            // enough tries for a wow clip and a biker voice to appear.
            for (int i = 0; i < 12; i++) voices += play.Do("hit MOTORBIKE1 WowPoint", "hit MOTORBIKE1 YeahPoint", "wait 2.1");
            Assert.Matches("sound: wow[1-3] ", voices);
            Assert.Matches("sound: biker_(eheheh|ohohoh|yohoo) ", voices);
        }
    }

    /// <summary>
    /// Starts the clock and takes a coin as many times as coins asks, with no time passing. It then
    /// waits and crosses the finish, so the recorded time is about seconds.
    /// </summary>
    static void Finish(Play play, float seconds, int coins)
    {
        play.Do("hit MOTORBIKE1 StartCheckPoint");
        for (int i = 0; i < coins; i++) play.Do("hit MOTORBIKE1 Coin");
        play.Do("wait " + seconds);
        play.Do("hit MOTORBIKE1 FinishCheckPoint");
    }

    // Three stars for a fast finish with every coin, saved, with the next level unlocked.
    [Fact]
    public void FastFinishWithAllCoinsEarnsThreeStars()
    {
        using (Play play = Race())
        {
            // 10 s with all 15 coins. The later cases show that 10 s with no coins earns two stars
            // and 31 s with 3 coins earns one.
            Finish(play, 10, 15);
            Assert.Null(play.Get("Coin"));
            Assert.True(CheckPointDetector.ended);
            Assert.False(play.Get("GoBut").activeSelf);
            // Finishing ends the race, hides the go button and clears the go flag.
            Assert.False(GameButClick.go);
            play.Do("wait 1.9");
            // The result panel is still hidden 1.9 s after the finish and is shown by 4.4 s.
            Assert.False(play.Get("ResultSub").activeSelf);
            string log = play.Do("wait 2.5");
            Assert.True(play.Get("ResultSub").activeSelf);
            Assert.Contains(play.Get<UILabel>("PreciousLabel").text, new[] { Words.super, Words.excellent, Words.well_done, Words.fantastic, Words.master }.Select(w => w + "!"));
            // Each star has grown to scale 1, compared to two decimal places.
            foreach (string star in new[] { "Star1", "Star2", "Star3" }) Assert.Equal(1f, play.Get(star).transform.localScale.x, 2);
            // The star key for desert level 1 is saved and level2Desert is unlocked.
            Assert.Equal(1, PlayerPrefs.GetInt("level1DesertStar3"));
            Assert.Equal(1, PlayerPrefs.GetInt("level2Desert"));
            Assert.Equal(1, MenuButClick.location);
            Assert.Equal(3, MenuCameraLook.cameraMode);
            Assert.Contains("analytics: complete_1-1", log);
            Assert.Contains("ad: interstitial shown", log);
            Assert.Contains("sound: star3", log);
        }
    }

    [Fact]
    public void SlowFinishEarnsOneStarAndTheLastDesertTrackOpensTheForest()
    {
        using (Play play = Race())
        {
            // With 31 s and 3 coins, only the first star grows and only its key is saved.
            Finish(play, 31, 3);
            play.Do("wait 5");
            Assert.Equal(1f, play.Get("Star1").transform.localScale.x, 2);
            Assert.Equal(0f, play.Get("Star2").transform.localScale.x);
            Assert.Equal(1, PlayerPrefs.GetInt("level1DesertStar1"));
            Assert.Equal(0, PlayerPrefs.GetInt("level1DesertStar2"));
        }
        // A fresh Play restores the statics and uses a new prefs file, so nothing carries over
        // from the first race.
        using (Play play = Race("Sand_location_5"))
        {
            Finish(play, 10, 0);
            play.Do("wait 5");
            Assert.Equal(1f, play.Get("Star2").transform.localScale.x, 2);
            Assert.Equal(0f, play.Get("Star3").transform.localScale.x);
            // Finishing the fifth desert track unlocks forest and leaves the menu camera in mode 2
            // instead of 3.
            Assert.Equal(1, PlayerPrefs.GetInt("forest"));
            Assert.Equal(1, PlayerPrefs.GetInt("level5DesertStar2"));
            Assert.Equal(2, MenuCameraLook.cameraMode);
        }
    }

    [Fact]
    public void FinishWhileKilledIsIgnored()
    {
        using (Play play = Race())
        {
            Crash(play);
            // A killed rider crossing the finish neither ends the race nor disables the finish
            // collider.
            play.Do("hit MOTORBIKE1 FinishCheckPoint");
            Assert.False(CheckPointDetector.ended);
            Assert.True(play.Get<Collider>("FinishCheckPoint").enabled);
        }
    }

    // The controls set their flags, bools and scale; the bike tilts, goes and brakes.
    [Fact]
    public void ControlsDriveTheBike()
    {
        using (Play play = Race())
        {
            Animator rider = play.Get<Animator>("biker_animated");
            int goClicks = 0;
            // OnGoClick fires on each press and release of both GoBut and StopBut, so the four
            // commands below give four counts.
            GameButClick.OnGoClick.AddListener(() => goClicks++);
            play.Do("press GoBut");
            Assert.True(GameButClick.go);
            // The rider's Go bool is the inverse of holding the button: false while pressed and
            // true after release. The button shrinks to 0.9 while held.
            Assert.False(rider.GetBool("Go"));
            Assert.Equal(0.9f, play.Get("GoBut").transform.localScale.x);
            play.Do("wait 1");
            Assert.True(Velocity(play).z > 5f);
            play.Do("release GoBut");
            Assert.False(GameButClick.go);
            Assert.True(rider.GetBool("Go"));
            Assert.Equal(1f, play.Get("GoBut").transform.localScale.x);
            float before = Velocity(play).z;
            play.Do("press StopBut", "wait 0.5");
            Assert.True(GameButClick.stop);
            // Half a second of braking more than halves forward speed.
            Assert.True(Velocity(play).z < before * 0.5f);
            play.Do("release StopBut");
            Assert.False(GameButClick.stop);
            Assert.Equal(4, goClicks);

            play.Do("press LeftTiltBut", "wait 0.2");
            Assert.True(BikeTilt.left);
            // The tilt bools follow the same pattern: TiltLeft stays false while the button is
            // held and is set once it is released.
            Assert.False(rider.GetBool("TiltLeft"));
            // Left tilt spins the bike negative about x, and right tilt positive.
            Assert.True(play.Get<Rigidbody>("MOTORBIKE1").angularVelocity.x < 0);
            play.Do("release LeftTiltBut", "press RightTiltBut", "wait 0.4");
            Assert.False(BikeTilt.left);
            Assert.True(rider.GetBool("TiltLeft"));
            Assert.False(rider.GetBool("TiltRight"));
            Assert.True(play.Get<Rigidbody>("MOTORBIKE1").angularVelocity.x > 0);
            play.Do("release RightTiltBut");

            // The arrow keys act like the on-screen buttons, setting the rider's bools on key up.
            play.Do("keydown LeftArrow");
            Assert.False(rider.GetBool("TiltLeft"));
            play.Do("keyup LeftArrow", "keydown RightArrow", "keyup RightArrow");
            Assert.True(rider.GetBool("TiltLeft"));
            Assert.True(rider.GetBool("TiltRight"));
            float z = Velocity(play).z;
            play.Do("keydown UpArrow", "wait 0.5");
            Assert.False(rider.GetBool("Go"));
            // Holding UpArrow for 0.5 s adds more than 3 to forward speed.
            Assert.True(Velocity(play).z > z + 3f);
            play.Do("keyup UpArrow");
            Assert.True(rider.GetBool("Go"));
        }
    }

    // The rider hitting the ground, or the bike a barrel, ends the run.
    [Fact]
    public void CrashThrowsTheRiderAndHidesTheControls()
    {
        using (Play play = Race())
        {
            int fails = 0;
            CharacterBodyCollision.OnFail.AddListener(() => fails++);
            // Rider contacts other than the ground, such as a coin or a checkpoint, do not kill.
            play.Do("hit biker_animated Coin", "hit biker_animated CheckPoint1");
            Assert.False(GameButClick.killed);
            string log = play.Do("hit biker_animated Ground", "wait 1.2");
            Assert.True(GameButClick.killed);
            Assert.Equal(1, fails);
            // The go button's alpha drops to 1 of 255 after the crash; replay restores 255.
            Assert.Equal(1, ((Color32)play.Get<UITexture>("GoBut").color).a);
            Assert.True(play.Get<Animation>("LoseLabel1").isPlaying);
            Assert.True(play.Get("BIKER_RAGDOLL").activeSelf);
            // The ragdoll and bike body are shown and detached from their parents, while the live
            // bike is parked at y 1000 and made kinematic.
            Assert.Null(play.Get("BIKER_RAGDOLL").transform.parent);
            Assert.True(play.Get("BikeBody").activeSelf);
            Assert.Null(play.Get("BikeBody").transform.parent);
            Assert.Equal(1000f, play.Get("MOTORBIKE1").transform.position.y);
            Assert.True(play.Get<Rigidbody>("MOTORBIKE1").isKinematic);
            Assert.False(play.Get<Animator>("biker_animated").enabled);
            foreach (string s in new[] { "analytics: Sand_location_1_fail", "sound: crash", "sound: biker_aaa", "sound: LoseLabSnd" }) Assert.Contains(s, log);
            // The crowd reacts with either an oh or a laugh clip.
            Assert.Matches("sound: (oh[1-4]|laugh[12]) ", log);
        }
        using (Play play = Race())
        {
            int fails = 0;
            BarrelExplode.OnFail.AddListener(() => fails++);
            // Touching a barrel kills through BarrelExplode instead, spawning an explosion clone
            // and destroying the barrel.
            string log = play.Do("hit MOTORBIKE1 Barrel", "wait 0.2");
            Assert.True(GameButClick.killed);
            Assert.Equal(1, fails);
            Assert.NotNull(play.Get("ExplosionSampleCombined(Clone)"));
            Assert.Null(play.Get("Barrel"));
            Assert.True(play.Get("BIKER_RAGDOLL").activeSelf);
            Assert.True(play.Get<Rigidbody>("MOTORBIKE1").isKinematic);
            foreach (string s in new[] { "analytics: Sand_location_1_fail", "sound: explosion", "sound: crash" }) Assert.Contains(s, log);
        }
    }

    // Replay puts the bike back at the last checkpoint with its time.
    [Fact]
    public void ReplayReturnsToTheLastCheckpoint()
    {
        using (Play play = Race())
        {
            play.Do("hit MOTORBIKE1 StartCheckPoint", "wait 2", "hit MOTORBIKE1 CheckPoint2", "wait 2");
            Crash(play);
            play.Do("click ReplayBut");
            // Replay sets the clock back to the stored CheckPoint2 time at once; the bike's move
            // is checked after 0.3 s.
            Assert.Equal(CheckPointDetector.TimeCheck2, CheckPointDetector.raceTime);
            play.Do("wait 0.3");
            Assert.False(GameButClick.killed);
            // CheckPoint2 respawns the bike at z 200, with physics, rider and controls restored.
            Assert.Equal(new Vector3(0, 0, 200), play.Get("MOTORBIKE1").transform.position);
            Assert.False(play.Get<Rigidbody>("MOTORBIKE1").isKinematic);
            Assert.False(play.Get("BIKER_RAGDOLL").activeSelf);
            Assert.True(play.Get("biker_animated").activeSelf);
            Assert.Equal(0f, play.Get("LoseLabel1").transform.localScale.x);
            Assert.Equal(255, ((Color32)play.Get<UITexture>("GoBut").color).a);
        }
        using (Play play = Race())
        {
            play.Do("hit MOTORBIKE1 StartCheckPoint", "wait 2");
            Crash(play);
            play.Do("click ReplayBut");
            // Without a checkpoint, the clock returns to zero.
            Assert.Equal(0, CheckPointDetector.raceTime);
        }
        using (Play play = Race("Forest_location_3"))
        {
            Crash(play);
            // In Forest_location_3, the host reports loading the same scene again on replay.
            Assert.Contains("scene: Forest_location_3", play.Do("click ReplayBut"));
        }
    }

    // Every way to pause stops the race; the back button resumes and reapplies the sound.
    [Theory]
    [InlineData("click PauseBut")]
    [InlineData("keydown Escape")]
    [InlineData("background")]
    [InlineData("adclick")]
    public void PauseStopsTheRaceAndBackResumes(string pause)
    {
        using (Play play = Race())
        {
            // Each pause source is applied one second into the race.
            play.Do("hit MOTORBIKE1 StartCheckPoint", "wait 1", pause);
            Assert.True(GameButClick.pause);
            // The pause panel moves to y 0, and both time scale and audio stop.
            Assert.Equal(0f, play.Get("PauseSub").transform.localPosition.y);
            Assert.False(play.Get("GoBut").activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause);
            int time = CheckPointDetector.raceTime;
            // The key is released first so the Escape case can press it again. The clock must not
            // move during the 2 s.
            play.Do("keyup Escape", "wait 2");
            Assert.Equal(time, CheckPointDetector.raceTime);
            if (pause == "keydown Escape")
            {
                // A second Escape resumes the race: the panel returns to y 2000 and the clock runs
                // again.
                play.Do("keydown Escape", "keyup Escape", "wait 1");
                Assert.Equal(2000f, play.Get("PauseSub").transform.localPosition.y);
                Assert.True(play.Get("GoBut").activeSelf);
                Assert.True(CheckPointDetector.raceTime > time);
                return;
            }
            // The saved volume and the slider are set to 0.2, and after resuming, the bike's audio
            // source uses that value.
            PlayerPrefs.SetFloat("soundVolume", 0.2f);
            play.Do("slide SoundBar 0.2");
            string log = play.Do("click PauseBackToGameBut");
            Assert.Contains("KEK", log);
            Assert.False(GameButClick.pause);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(play.Get("GoBut").activeSelf);
            Assert.Equal(0.2f, play.Get<AudioSource>("MOTORBIKE1").volume);
            Assert.Equal(0.2f, PlayerPrefs.GetFloat("soundVolume"));
        }
    }

    [Fact]
    public void NoPauseAfterTheFinishOrOverAPurchaseError()
    {
        using (Play play = Race())
        {
            Finish(play, 1, 0);
            // After the finish, neither going to the background nor an ad click pauses the race.
            play.Do("background", "adclick");
            Assert.False(GameButClick.pause);
        }
        using (Play play = Race())
        {
            // While the purchase error flag is set, neither background nor Escape pauses the race.
            PurchaseError.active = true;
            play.Do("background", "keydown Escape");
            Assert.False(GameButClick.pause);
        }
    }

    // The result and pause buttons reload, go on or leave.
    [Theory]
    [InlineData("Sand_location_5", "NextBut", "Forest_location_1")]
    [InlineData("City_location_5", "NextBut", "menu")]
    [InlineData("tutor", "NextBut", "Sand_location_1")]
    [InlineData("tutor", "RetryBut", "tutor")]
    [InlineData("Sand_location_2", "RetryBut", "Sand_location_2")]
    [InlineData("City_location_3", "ExitBut", "menu")]
    public void ResultButtons(string scene, string button, string next)
    {
        using (Play play = Race(scene))
        {
            // location is set to 3 so the exit case can show it reset to 1.
            MenuButClick.location = 3;
            // The result panel is opened directly so its buttons can be clicked without finishing.
            play.Get("ResultSub").SetActive(true);
            Assert.Contains("scene: " + next, play.Do("click " + button));
            if (button == "ExitBut") Assert.Equal(1, MenuButClick.location);
        }
    }

    [Fact]
    public void PauseRetryAndExit()
    {
        using (Play play = Race("Forest_location_2"))
        {
            // Pause retry reloads the current scene, and pause exit goes to the menu and resets
            // cameraMode from 3 to 1.
            Assert.Contains("scene: Forest_location_2", play.Do("click PauseBut", "click PauseRetryBut"));
            MenuCameraLook.cameraMode = 3;
            Assert.Contains("scene: menu", play.Do("click PauseBut", "click PauseExitBut"));
            Assert.Equal(1, MenuCameraLook.cameraMode);
        }
        using (Play play = Race("tutor"))
        {
            // In the tutorial, pause retry loads no scene.
            Assert.DoesNotContain("scene:", play.Do("click PauseBut", "click PauseRetryBut"));
        }
    }

    // The tutorial freezes at CheckPoint2 and lights the tilt that rights the bike.
    [Fact]
    public void TutorialGuidesTheTiltAndTheReplay()
    {
        using (Play play = Race("tutor"))
        {
            // A short left tilt leaves the bike pitched negative before CheckPoint2.
            play.Do("keydown LeftArrow", "wait 0.2", "keyup LeftArrow");
            Assert.True(play.Get("MOTORBIKE1").transform.rotation.x < 0);
            // CheckPoint2 freezes time and highlights only the right tilt button. Its oval tween
            // runs and its depth rises to 151. The go button's collider is off, and the temno
            // overlay darkens past 0.6 alpha.
            play.Do("hit MOTORBIKE1 CheckPoint2", "wait 0.5");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(play.Get<TweenScale>("RightTiltBut/oval").enabled);
            Assert.Equal(151, play.Get<UITexture>("RightTiltBut").depth);
            Assert.False(play.Get<TweenScale>("LeftTiltBut/oval").enabled);
            Assert.False(play.Get<Collider>("GoBut").enabled);
            Assert.True(play.Get<UIWidget>("temno").color.a > 0.6f);
            // Pressing the highlighted button resumes time and drops its depth back to 1. After
            // the go press, the overlay fades and the arrow animation stops.
            play.Do("press RightTiltBut");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, play.Get<UITexture>("RightTiltBut").depth);
            play.Do("release RightTiltBut", "press GoBut", "wait 0.5");
            Assert.Equal(1, play.Get<UITexture>("GoBut").depth);
            Assert.True(play.Get<UIWidget>("temno").color.a < 0.05f);
            Assert.False(play.Get<Animation>("arrow").enabled);

            // The first tutorial crash logs fail_tutor and highlights ReplayBut; a second ground
            // hit logs nothing more.
            string log = play.Do("hit biker_animated Ground", "wait 0.5");
            Assert.Contains("analytics: fail_tutor", log);
            Assert.Equal(151, play.Get<UITexture>("ReplayBut").depth);
            Assert.True(play.Get<Animation>("ReplayBut/kvad").isPlaying);
            Assert.DoesNotContain("fail_tutor", play.Do("hit biker_animated Ground"));
            play.Do("click ReplayBut", "wait 0.5");
            // Finishing the tutorial saves FirstStart and reports completion.
            log = play.Do("hit MOTORBIKE1 FinishCheckPoint", "wait 5");
            Assert.Equal(1, PlayerPrefs.GetInt("FirstStart"));
            Assert.Contains("analytics: complete_tutor", log);
        }
    }

    // The race camera follows the ragdoll to its offset.
    [Fact]
    public void RaceCameraFollowsItsTarget()
    {
        using (Play play = Race())
        {
            Transform camera = play.Get("Race Camera").transform;
            // The goal is the target's position plus (7, 4, -1).
            Vector3 goal = CameraLook.target.position + new Vector3(7, 4, -1);
            float before = (camera.position - goal).magnitude;
            play.Do("wait 0.5");
            // The camera closes at least half the gap in 0.5 s and is within 0.01 after 5 more
            // seconds. It then faces the target within 0.1 in direction.
            Assert.True((camera.position - goal).magnitude < before * 0.5f);
            play.Do("wait 5");
            Assert.True((camera.position - goal).magnitude < 0.01f);
            Vector3 look = camera.rotation * Vector3.forward;
            Vector3 toward = CameraLook.target.position - camera.position;
            Assert.True((look - toward / toward.magnitude).magnitude < 0.1f);
        }
    }

    // The offline overlay comes up, and closing it pauses the race.
    [Fact]
    public void OfflineOverlayClosesIntoPause()
    {
        using (Play play = Race())
        {
            // noinet spawns the offline canvas and an event system. Destroying the canvas shows an
            // interstitial, pauses the race and removes both.
            play.Do("noinet");
            Assert.NotNull(play.Get("NoInet-Canvas(Clone)"));
            Assert.NotNull(play.Get("MyEventSystem(Clone)"));
            string log = play.Do("send NoInet-Canvas(Clone) DestroyObject");
            Assert.Contains("ad: interstitial shown", log);
            Assert.True(GameButClick.pause);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0f, play.Get("PauseSub").transform.localPosition.y);
            Assert.Null(play.Get("NoInet-Canvas(Clone)"));
            Assert.Null(play.Get("MyEventSystem(Clone)"));
        }
    }

    // The race labels, and del wiping the settings.
    [Fact]
    public void RaceLabelsAndDel()
    {
        using (Play play = Race())
        {
            // PreciousLabel already holds the excellent word before any finish.
            Assert.Equal(Words.excellent, play.Get<UILabel>("PreciousLabel").text);
            // 754 tenths is 75.4 s, that is 1 minute, 15 seconds and 4 tenths, shown as 01:15:40.
            CheckPointDetector.raceTime = 754;
            play.Do("wait 0.2");
            Assert.Equal("01:15:40", play.Get<UILabel>("TimeLabel").text);
            // Setting del wipes the saved settings within 0.1 s, and a missing key reads back as
            // 0.
            play.Get<LoadLabels>("Labels").del = true;
            play.Do("wait 0.1");
            Assert.Equal(0, PlayerPrefs.GetInt("character"));
        }
    }

    // The next level's lock, and saving like the finish.
    [Fact]
    public void LevelStatusAnswersForTheLoadedScene()
    {
        using (Play play = Race())
        {
            // True means the next level is locked. In Sand_location_1 it stays locked until
            // level2Desert is set.
            Assert.True(StatusLevel.GetLockStatusNextLevel());
            PlayerPrefs.SetInt("level2Desert", 1);
            Assert.False(StatusLevel.GetLockStatusNextLevel());
        }
        using (Play play = Race("City_location_5"))
        {
            // City_location_5 reports no lock.
            Assert.False(StatusLevel.GetLockStatusNextLevel());
        }
        using (Play play = Race("Forest_location_5"))
        {
            // saveData(2) on the fifth forest track writes only the two-star key and unlocks
            // level1City and city, as finishing would.
            StatusLevel.saveData(2);
            Assert.Equal(1, PlayerPrefs.GetInt("level5ForestStar2"));
            Assert.Equal(0, PlayerPrefs.GetInt("level5ForestStar3"));
            Assert.Equal(1, PlayerPrefs.GetInt("level1City"));
            Assert.Equal(1, PlayerPrefs.GetInt("city"));
        }
    }

    // Clip choices by character or at random, and voice lines that wait their turn.
    [Fact]
    public void SoundPlayersPickTheirClips()
    {
        for (int character = 1; character <= 3; character++)
        {
            using (Play play = Race("Sand_location_1", character))
            {
                play.Since();
                // Character 1 plays gaz1 at volume 2, while characters 2 and 3 play their own clip
                // at volume 1.
                SoundPlay.instance.playGaz();
                Assert.Contains("sound: gaz" + character + " (volume " + (character == 1 ? "2" : "1") + ")", play.Since());
            }
        }
        using (Play play = Race())
        {
            play.Do("wait 2");
            string log = "";
            // A hundred rounds of calls, 1.1 s apart, give the random picks enough tries to reach
            // the highest-numbered clips.
            for (int i = 0; i < 100; i++)
            {
                SoundCrowdPlay.instance.playOh();
                SoundCrowdPlay.instance.playYeah();
                SoundBike.instance.playTire();
                log += play.Since();
                play.Do("wait 1.1");
            }
            Assert.Matches("sound: oh4 ", log);
            Assert.Matches("sound: yeah3 ", log);
            Assert.Matches("sound: tire3 ", log);

            SoundVoice.instance.playOu();
            // A voice line called while another one is playing is not played.
            SoundVoice.instance.playEheheh();
            log = play.Since();
            Assert.Contains("sound: biker_ou ", log);
            Assert.DoesNotContain("biker_eheheh", log);
            play.Do("wait 1.1");
            // Once the rider is killed, playAi stays silent while playAaa still plays.
            GameButClick.killed = true;
            SoundVoice.instance.playAi();
            Assert.DoesNotContain("biker_ai", play.Since());
            SoundVoice.instance.playAaa();
            Assert.Contains("sound: biker_aaa", play.Since());
        }
    }
}
