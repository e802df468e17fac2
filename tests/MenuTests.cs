/*
 * Drives the menu scene through Play, which starts a scene from a dictionary of PlayerPrefs, takes
 * text commands such as click, wait, keydown, slide and press, and returns the log they produced.
 * Each test then checks the camera position, saved prefs, the loaded level name, component state
 * or log lines. Prefs fills the starting values, Near compares positions with a tolerance, and
 * CameraAfter clicks a button and reads the camera once the move has had time. Tests that pass
 * null as the scene first set static fields or the Screen size, then call Engine.LoadScene and
 * Engine.Frame, so the menu starts from those values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Takes alternating keys and int values on top of two presets, char_onetime and FirstLoad at
    /// 1, with a later pair replacing an earlier one: Prefs("city", 1) gives three entries. A value
    /// that is not an int throws on the cast.
    /// </summary>
    static Dictionary<string, int> Prefs(params object[] kv)
    {
        var d = new Dictionary<string, int> { { "char_onetime", 1 }, { "FirstLoad", 1 } };
        for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = (int)kv[i + 1];
        return d;
    }

    /// <summary>
    /// Positions are compared by distance within 0.05, so small float differences left by the
    /// camera's movement still pass.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.05f, "expected " + expected + " but was " + actual);
    }

    /// <summary>
    /// Six seconds of play after the click give the camera time to reach the screen's position
    /// before it is read.
    /// </summary>
    static Vector3 CameraAfter(Play play, string button)
    {
        play.Do("click " + button, "wait 6");
        return play.Get("Main Camera").transform.position;
    }

    // Each button moves the camera to its screen; Escape returns to main, and quits there.
    [Fact]
    public void ScreenButtonsMoveTheCamera()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            Near(MenuCameraLook.mainCamPos, play.Get("Main Camera").transform.position);
            Near(MenuCameraLook.optCamPos, CameraAfter(play, "OptionsBut"));
            // The options button itself is hidden while its screen is shown.
            Assert.False(play.Get("OptionsBut").activeSelf);
            Near(MenuCameraLook.mainCamPos, CameraAfter(play, "OptBackToMainMenuBut"));
            Near(MenuCameraLook.locationCamPos, CameraAfter(play, "GameSettingsBut"));
            Near(MenuCameraLook.trackCamPos, CameraAfter(play, "LocationSelectSubSub"));
            Near(MenuCameraLook.characterCamPos, CameraAfter(play, "Level1But"));
            Near(MenuCameraLook.trackCamPos, CameraAfter(play, "BackToTrackSelectBut"));
            Near(MenuCameraLook.locationCamPos, CameraAfter(play, "BackToLocationMenuBut"));
            Near(MenuCameraLook.mainCamPos, CameraAfter(play, "BackToMainMenuBut"));
            Near(MenuCameraLook.optCamPos, CameraAfter(play, "OptionsBut"));
            // The shop's back button also returns from the options screen to main.
            Near(MenuCameraLook.mainCamPos, CameraAfter(play, "ShopBackToMainMenuBut"));
        }
    }

    [Fact]
    public void EscapeReturnsToMainAndQuitsOnMain()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            // The keyup matters: Input.SetKey marks a key as down only when it was not already
            // held, so without it the later keydown would not count as a new press.
            play.Do("click GameSettingsBut", "wait 6", "keydown Escape", "keyup Escape", "wait 6");
            Near(MenuCameraLook.mainCamPos, play.Get("Main Camera").transform.position);
            Assert.False(Engine.quit);
            // Application.Quit logs "quit" and sets Engine.quit, which is why the log of this one
            // command holds the word.
            Assert.Contains("quit", play.Do("keydown Escape"));
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void MenuEnteredAfterATrackStartsAtTheTrackScreen()
    {
        using (Play play = new Play(null, Prefs("city", 1, "level1City", 1)))
        {
            // Camera mode 3 opens on the track screen and location 3 is the city, as a finished
            // track would leave them.
            MenuCameraLook.cameraMode = 3;
            MenuButClick.location = 3;
            Engine.LoadScene("menu");
            Engine.Frame();
            Near(MenuCameraLook.trackCamPos, play.Get("Main Camera").transform.position);
            Assert.Equal("City", play.Get<UICenterOnChild>("CenterOnChild").centeredObject.name);
            // The "(Clone)" suffix comes from Object.Instantiate, so the texture is a copy of the
            // asset loaded as "play"; an unlocked location shows it in place of the lock and turns
            // the lock's collider off, while the level button stays tappable.
            Assert.Equal("play(Clone)", play.Get<UITexture>("CityLock").mainTexture.name);
            Assert.False(play.Get<Collider>("CityLock").enabled);
            Assert.True(play.Get<Collider>("Level1But").enabled);
        }
    }

    // No rider chosen yet gives the Madman and the tutorial.
    [Fact]
    public void PlayPicksCharacterThreeAndLoadsTheTutorial()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            // Prefs() holds no character key, so the play button stores 3, shows only that bike
            // and loads the tutorial.
            string log = play.Do("click PlayBut");
            Assert.Contains("analytics: tap_play", log);
            Assert.Equal(3, PlayerPrefs.GetInt("character"));
            Assert.Equal("tutor", Application.loadedLevelName);
            Assert.True(play.Get("MOTORBIKE3").activeSelf);
            Assert.False(play.Get("MOTORBIKE1").activeSelf);
        }
    }

    // Locations 2, 3, 2; locked areas show the lock with a tappable collider.
    [Fact]
    public void LocationArrowsMoveAndShowTheLock()
    {
        using (Play play = new Play("menu", Prefs("city", 1)))
        {
            // Only the city is unlocked here, so Forest, reached by the first right arrow, shows
            // the lock texture and keeps its collider for the tap that logs menu_hero_open.
            play.Do("click RightBut");
            Assert.Equal(2, MenuButClick.location);
            Assert.Equal("Forest", play.Get<UICenterOnChild>("CenterOnChild").centeredObject.name);
            Assert.Equal("lock(Clone)", play.Get<UITexture>("ForestLock").mainTexture.name);
            Assert.True(play.Get<Collider>("ForestLock").enabled);
            Assert.Contains("analytics: menu_hero_open", play.Do("click ForestLock"));
            // Two more right clicks end on 3, not past it.
            play.Do("click RightBut", "click RightBut");
            Assert.Equal(3, MenuButClick.location);
            Assert.Equal("play(Clone)", play.Get<UITexture>("CityLock").mainTexture.name);
            Assert.False(play.Get<Collider>("CityLock").enabled);
            play.Do("click LeftBut");
            Assert.Equal(2, MenuButClick.location);
            PlayerPrefs.SetInt("forest", 1);
            // Left then right comes back to Forest, which now shows the play texture, so the pref
            // set above takes effect on the next visit.
            play.Do("click LeftBut", "click RightBut");
            Assert.Equal("play(Clone)", play.Get<UITexture>("ForestLock").mainTexture.name);
            // With the collider off, a click on the lock reaches nothing and the log says so.
            Assert.Contains("can't be tapped", play.Do("click ForestLock"));
        }
    }

    // Unlocked levels are live with their stars, locked ones are not.
    [Fact]
    public void TrackGridShowsUnlockedLevelsAndStars()
    {
        // Desert level 2 is unlocked and level 1 has stars 1 and 2. A shown star has localScale 1
        // and a hidden one 0.
        using (Play play = new Play("menu", Prefs("level2Desert", 1, "level1DesertStar1", 1, "level1DesertStar2", 1, "level1Forest", 1, "level1ForestStar3", 1)))
        {
            Assert.Equal("level_b_level_active", play.Get<UISprite>("Level1But").spriteName);
            Assert.True(play.Get<Animation>("Level1But").isPlaying);
            Assert.True(play.Get<Collider>("Level2But").enabled);
            Assert.Equal(1f, play.Get("Level1Star2").transform.localScale.x);
            Assert.Equal(0f, play.Get("Level1Star3").transform.localScale.x);
            // Level 2 has no stars saved, so its star is hidden while its StarSub1 is shown; the
            // locked level 3 hides both.
            Assert.Equal(0f, play.Get("Level2Star1").transform.localScale.x);
            Assert.Equal(1f, play.Get("Level2StarSub1").transform.localScale.x);
            Assert.Equal("level_b_level_unactive", play.Get<UISprite>("Level3But").spriteName);
            Assert.False(play.Get<Collider>("Level3But").enabled);
            Assert.Equal(0f, play.Get("Level3StarSub1").transform.localScale.x);

            // In Forest only level 1 is unlocked, and it carries star 3 alone.
            play.Do("click RightBut", "click LocationSelectSubSub");
            Assert.True(play.Get<Collider>("Level1But").enabled);
            Assert.Equal(1f, play.Get("Level1Star3").transform.localScale.x);
            Assert.Equal(0f, play.Get("Level1Star1").transform.localScale.x);
            Assert.False(play.Get<Collider>("Level2But").enabled);
        }
    }

    // The Granny on Sand 3: bike, garage, sounds, pulses, and the track 6.5 s later.
    [Fact]
    public void RiderPickOpensTheGarageAndLoadsTheTrack()
    {
        using (Play play = new Play("menu", Prefs("level3Desert", 1)))
        {
            // Level3But opens the rider screen; picking the Granny saves character 2 and turns off
            // the rider and level colliders.
            play.Do("click Level3But");
            string log = play.Do("click GrannyBut");
            Assert.Contains("analytics: choose_grandma", log);
            Assert.Equal(2, PlayerPrefs.GetInt("character"));
            Assert.True(play.Get("MOTORBIKE2").activeSelf);
            Assert.False(play.Get<Collider>("BikerBut").enabled);
            Assert.False(play.Get<Collider>("Level1But").enabled);
            // 1.4 s after the pick the garage door has started to rise and to shrink.
            log += play.Do("wait 1.4");
            Assert.True(play.Get("GarageDoor").transform.localPosition.y > 1f);
            Assert.True(play.Get("GarageDoor").transform.localScale.y < 1f);
            var pulses = new List<float>();
            // 96 steps of 0.05 s cover 4.8 s, up to 6.2 s after the pick. A value is added only
            // when bikeGo changes, so six entries mean three pulses. At i = 20, which is 2.45 s in
            // (1.4 + 21 × 0.05), the pitch is 2 during a pulse and 1 between pulses.
            for (int i = 0; i < 96; i++)
            {
                play.Do("wait 0.05");
                if (pulses.Count == 0 || pulses[pulses.Count - 1] != MenuButClick.bikeGo) pulses.Add(MenuButClick.bikeGo);
                if (i == 20) Assert.Equal(MenuButClick.bikeGo == 1 ? 2f : 1f, play.Get<AudioSource>("MOTORBIKE2").pitch);
            }
            log += play.Log;
            Assert.Equal(new List<float> { 0, 1, 0, 1, 0, 1 }, pulses);
            Assert.Contains("sound: garage", log);
            Assert.Contains("sound: gaz2", log);
            Assert.Contains("sound: babka_whoisyourgranny", log);
            Assert.Equal("menu", Application.loadedLevelName);
            // 6.2 + 0.4 = 6.6 s passes the 6.5 s load, so the track is now the loaded level.
            play.Do("wait 0.4");
            Assert.Equal("Sand_location_3", Application.loadedLevelName);
            play.Do("wait 0.1");
            Assert.Equal(1f, play.Get<AudioSource>("MOTORBIKE2").pitch);
            // On the track the pitch is back at 1, and pressing GoBut raises it to 2.
            play.Do("press GoBut");
            Assert.Equal(2f, play.Get<AudioSource>("MOTORBIKE2").pitch);
        }
    }

    // The three-way toggles, and the bars saved on leaving options.
    [Fact]
    public void MusicAndSoundTogglesAndBars()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            AudioSource music = play.Get<AudioSource>("Music");
            // Successive clicks give 0.5, 0 and 0.5 again. At 0 the music source and the bar
            // follow the saved value down, and they return to 0.5 with it.
            play.Do("click MusicBut");
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
            play.Do("click MusicBut");
            Assert.Equal(0f, PlayerPrefs.GetFloat("musicVolume"));
            Assert.Equal(0f, music.volume);
            Assert.Equal(0f, play.Get<UISlider>("MusicBar").value);
            play.Do("click MusicBut");
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
            Assert.Equal(0.5f, music.volume);

            // Two clicks on sound likewise reach 0.
            play.Do("click SoundBut", "click SoundBut");
            Assert.Equal(0f, PlayerPrefs.GetFloat("soundVolume"));

            play.Do("click OptionsBut", "slide MusicBar 0.8", "slide SoundBar 0.3", "click OptBackToMainMenuBut");
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicVolume"));
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("soundVolume"));
            Assert.Equal(0.8f, music.volume);
            // The sound bar sets the bike's volume as well as soundVolume.
            Assert.Equal(0.3f, play.Get<AudioSource>("MOTORBIKE1").volume);
        }
    }

    // The connection message closes.
    [Fact]
    public void InternetMessageCloses()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            // Closing the message logs its analytics event, hides the Internet object and leaves
            // PurchaseError inactive.
            Assert.Contains("analytics: Internet_podl_close", play.Do("click InternetClose"));
            Assert.False(play.Get("Internet").activeSelf);
            Assert.False(PurchaseError.active);
        }
        // The same message in a track scene, with character 1 saved, must close with exactly one
        // event logged and no error.
        using (Play play = new Play("Sand_location_1", Prefs("character", 1)))
        {
            string log = play.Do("click InternetClose");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "Internet_podl_close"));
            Assert.DoesNotContain("error", log);
            Assert.False(play.Get("Internet").activeSelf);
        }
    }

    // The panels move in and out; the level button opens the tutorial first.
    [Fact]
    public void PanelsMoveInAndOut()
    {
        using (Play play = new Play("menu", Prefs()))
        {
            play.Do("click options_open");
            // A panel is shown at local y 0 and parked at 3000 when closed.
            Assert.Equal(0f, play.Get("optpodl").transform.localPosition.y);
            play.Do("click options_close");
            Assert.Equal(3000f, play.Get("optpodl").transform.localPosition.y);
            play.Do("click select_char");
            Assert.Equal(0f, play.Get("charpodl").transform.localPosition.y);
            // With FirstStart at 1, openlvls opens the level panel; at 0 it loads the tutorial
            // instead.
            PlayerPrefs.SetInt("FirstStart", 1);
            play.Do("click openlvls");
            Assert.Equal(0f, play.Get("levels_podl").transform.localPosition.y);
            play.Do("click lvlsback");
            Assert.Equal(3000f, play.Get("levels_podl").transform.localPosition.y);
            PlayerPrefs.SetInt("FirstStart", 0);
            play.Do("click openlvls");
            Assert.Equal("tutor", Application.loadedLevelName);
        }
    }

    // The first run picks the Biker; a pick is saved, highlighted and shown next time.
    [Fact]
    public void CharacterPickIsSavedAndHighlighted()
    {
        using (Play play = new Play("menu"))
        {
            // With no prefs at all this is a first run, which saves character 1.
            Assert.Equal(1, PlayerPrefs.GetInt("character"));
            Assert.Equal("char1_2", play.Get<UI2DSprite>("char1").sprite2D.name);
            // Sprites ending in _2 mark the picked rider and _1 the others; the pick is also
            // scaled to 1.2 and its label drawn fully opaque.
            play.Do("click char2");
            Assert.Equal(2, PlayerPrefs.GetInt("character"));
            Assert.Equal(2, chars.selected_char);
            Assert.Equal("char2_2", play.Get<UI2DSprite>("char2").sprite2D.name);
            Assert.Equal("char1_1", play.Get<UI2DSprite>("char1").sprite2D.name);
            Assert.Equal(1.2f, play.Get("char2").transform.localScale.x);
            Assert.Equal(1f, play.Get("char1").transform.localScale.x);
            Assert.Equal(1f, play.Get<UILabel>("charLabel2").color.a);
            Assert.Equal("topChar1_2", play.Get<UI2DSprite>("topChar").sprite2D.name);
            // Reloading the menu shows the saved pick again, since PlayerPrefs keeps it across
            // scenes.
            Engine.LoadScene("menu");
            Engine.Frame();
            Assert.Equal("char2_2", play.Get<UI2DSprite>("char2").sprite2D.name);
            Assert.Equal(1.2f, play.Get("char2").transform.localScale.x);
        }
    }

    // Cells by aspect; the world's finished levels unlocked with their stars.
    [Theory]
    [InlineData(1920, 1080, 230f)]
    [InlineData(1280, 800, 210f)]
    [InlineData(1024, 768, 168f)]
    public void LevelPanelSizesCellsAndUnlocksLevels(int width, int height, float cell)
    {
        using (Play play = new Play(null, Prefs("level1DesertStar2", 1)))
        {
            // Screen is set before the menu loads, so the grid is sized from it.
            Screen.width = width;
            Screen.height = height;
            Engine.LoadScene("menu");
            Engine.Frame();
            Assert.Equal(cell, play.Get<UIGrid>("Grid1").cellWidth);
            Transform level = play.Get("Level11But").transform;
            // Desert level 1 is live with its one saved star: collider on, full alpha, only star 2
            // shown.
            Assert.True(play.Get<Collider>("Level11But").enabled);
            Assert.Equal(1f, play.Get<UI2DSprite>("Level11But").color.a);
            Assert.Equal(1f, level.Find("Level1Star2").localScale.x);
            Assert.Equal(0f, level.Find("Level1Star1").localScale.x);
            Assert.False(play.Get<Collider>("Level12But").enabled);
            // A locked level is drawn at alpha 120 of 255 and cannot be tapped; Level21But, the
            // first Forest level, is locked too.
            Assert.Equal(120, ((Color32)play.Get<UI2DSprite>("Level12But").color).a);
            Assert.False(play.Get<Collider>("Level21But").enabled);
            // Unlocking Forest level 3 and reloading makes Level23But tappable, and its click
            // loads that track.
            PlayerPrefs.SetInt("level3Forest", 1);
            Engine.LoadScene("menu");
            Engine.Frame();
            play.Do("click Level23But");
            Assert.Equal("Forest_location_3", Application.loadedLevelName);
        }
    }
}
