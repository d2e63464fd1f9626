/*
 * Checks the menu, pause, sound, camera and prop scripts through the example's scene. Results are
 * read from the stub's kept state: active flags, shown texture names, playing sources, PlayerPrefs
 * and the Application fields. Static state outlives each test, so the constructor resets the time
 * scale, platform, url, quit, the pause press flag and the prefs before it loads a fresh scene.
 * Tests either send a message straight to a button or run Level commands. Only the commands run
 * frames, and with them Start, Update and coroutines.
 */
using System;
using UnityEngine;
using Xunit;

// The scripts, through the example's scene and commands; each test starts on a newly loaded level.
public class ScriptTests
{
    public ScriptTests()
    {
        (Time.timeScale, Application.platform, Application.url, Application.quit) = (1, RuntimePlatform.LinuxPlayer, null, false);
        (PauseMenu.is_btn_press, Host.onLevelLoaded) = (false, Level.Build);
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(0);
        // This frame ends by clearing whatever scene an earlier test left and rebuilding it. The
        // next frame runs every new script's Start and moves time on by 0.1 s.
        Host.Frame(0);
        Host.Frame(0.1f);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Active(string name) => Find(name).activeSelf;
    static string Shown(string name) => Get<GUITexture>(name).texture?.name;
    static bool Playing(string name) => Get<AudioSource>(name).isPlaying;
    /// <summary>
    /// Calls the method on the object's components at once, with no frame, so no Start, Update or
    /// coroutine runs around it.
    /// </summary>
    static void Send(string name, string message) => Find(name).SendMessage(message);

    /// <summary>
    /// dy 1 lands inside the button; dy -1 lands on no button.
    /// </summary>
    static void Touch(TouchPhase phase, string button, float dy = 1) => Level.Touch(phase, Get<GUITexture>(button), dy);

    [Theory]
    [InlineData("select_car", "b select car")]
    [InlineData("Start", "beach 4")]
    [InlineData("city_envirnment", "cityscene")]
    [InlineData("highway_envirnment", "highWayGameplay")]
    [InlineData("Back_Mainmenu", "B mainmeny")]
    public void MenuLoadsItsLevelAndBlocksClicksUntilTheNextStart(string button, string level)
    {
        Send(button, "OnMouseUp");
        Assert.True(Menu.is_btn_press && Active("Loading"));
        Assert.Equal((level, button == "Start"), (Application.loadedLevelName, Get<AdmobVNTISObject>("AdmobVNTISObject").bannerHidden));
        // This frame ends with the load the press asked for, so the click meets the pending press
        // and only the scene is rebuilt. The next click's frame runs the new scene's Start before
        // the mouse, and the link then opens.
        Level.Do("click Rate");
        Assert.Null(Application.url);
        Level.Do("click Rate");
        Assert.NotNull(Application.url);
    }

    [Fact]
    public void PanelsSwitchWithoutAPress()
    {
        Level.Do("click Select_scene");
        Assert.Equal((false, true, false), (Active("SelectCars"), Active("SelectScene"), Menu.is_btn_press));
        Level.Do("click Back_selectlevel");
        Assert.Equal((true, false, false), (Active("SelectCars"), Active("SelectScene"), Menu.is_btn_press));
    }

    [Theory]
    [InlineData("Rate", "details?id=com.example.app")]
    [InlineData("More", "developer?id=Example%20Studio&hl=en")]
    [InlineData("Facebook", "developer?id=Example%20Studio&hl=en")]
    [InlineData("Share", null)]
    public void LinksOpenTheirUrl(string button, string page)
    {
        Level.Do("click " + button);
        Assert.Equal(page == null ? null : "https://play.google.com/store/apps/" + page, Application.url);
    }

    [Fact]
    public void MouseAndTouchSelectAndOnlyAnEndInsideActs()
    {
        // With sound off, entering a button selects it without playing the click.
        PlayerPrefs.SetInt("sound", 0);
        Send("Rate", "OnMouseEnter");
        Send("Pause", "OnMouseEnter");
        Assert.Equal(("selected", "selected", false), (Shown("Rate"), Shown("Pause"), Playing("Click")));
        Send("Rate", "OnMouseExit");
        Send("Pause", "OnMouseExit");
        Assert.Equal(("normal", "normal"), (Shown("Rate"), Shown("Pause")));
        PlayerPrefs.SetInt("sound", 1);
        Touch(TouchPhase.Began, "Rate");
        Touch(TouchPhase.Began, "Pause");
        Assert.Equal(("selected", "selected", true), (Shown("Rate"), Shown("Pause"), Playing("Click")));
        // A release one pixel outside Rate deselects it and opens nothing.
        Touch(TouchPhase.Ended, "Rate", -1);
        Assert.Equal(("normal", null), (Shown("Rate"), Application.url));
        Level.Do("tap Rate");
        Level.Do("tap Pause");
        Assert.True(Application.url != null && Active("PauseWindow"));
    }

    [Fact]
    public void AndroidIgnoresTheMouse()
    {
        Application.platform = RuntimePlatform.Android;
        // A click sends only mouse messages, so on Android none of the three acts.
        foreach (string button in new[] { "Rate", "Pause", "sound" }) Level.Do("click " + button);
        Assert.Equal((null, null, false, 1), (Application.url, Shown("Rate"), Active("PauseWindow"), PlayerPrefs.GetInt("sound")));
    }

    [Fact]
    public void BackQuitsFromSelectCarAndMainmenuOnlyWhileNoPressIsPending()
    {
        // Each case is the Menu flag, the PauseMenu flag and whether back quits; a pending press
        // on either side keeps it from quitting.
        foreach (var (menu, pause, quits) in new[] { (true, true, false), (false, true, true), (true, false, true) })
        {
            (Menu.is_btn_press, PauseMenu.is_btn_press, Application.quit) = (menu, pause, false);
            Level.Do("back");
            Assert.Equal(quits, Application.quit);
        }
        (Menu.is_btn_press, Application.quit) = (false, false);
        (Get<Menu>("select_car").btn, Get<PauseMenu>("Mainmenu").btn) = (Status.Rate, sPause.Replay);
        Level.Do("back");
        Assert.False(Application.quit);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Transform camera = Find("Camera").transform, prop = Find("Prop").transform;
        Level.Do("click Pause");
        Assert.Equal((false, true, 0f), (Active("PlayWindow"), Active("PauseWindow"), Time.timeScale));
        var still = (camera.position, prop.eulerAngles);
        // A time scale of 0 makes every frame's deltaTime 0, so 30 frames move neither the camera
        // nor the prop.
        Level.Wait(1);
        Assert.Equal(still, (camera.position, prop.eulerAngles));
        Level.Do("click Resume");
        Assert.Equal((true, false, 1f), (Active("PlayWindow"), Active("PauseWindow"), Time.timeScale));
    }

    [Theory]
    [InlineData("Mainmenu", null, 0)]
    [InlineData("Replay", "Level 1", -1)]
    public void LeavingALevelRestoresTime(string button, string name, int index)
    {
        Time.timeScale = 0;
        Send(button, "OnMouseUp");
        // A load by name stores index -1 and a load by index stores a null name, so each case
        // shows which form was used.
        Assert.Equal((name, index, 1f), (Application.loadedLevelName, Application.loadedLevel, Time.timeScale));
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(5, 5)]
    public void NextStoresTheUnlockedLevelsAndLoadsTheMenu(int stored, int unlocked)
    {
        // The second case checks that a higher stored count is not lowered.
        PlayerPrefs.SetInt("Total_unlock_levels", stored);
        Get<PauseMenu>("Next").Level_no = 2;
        Send("Next", "OnMouseUp");
        Assert.Equal((unlocked, 0), (PlayerPrefs.GetInt("Total_unlock_levels"), Application.loadedLevel));
    }

    [Fact]
    public void SoundClickTogglesTheSettingTextureAndMusic()
    {
        Assert.Equal((1, "sound on", true), (PlayerPrefs.GetInt("sound"), Shown("sound"), Playing("Music")));
        Level.Do("click sound");
        Assert.Equal((0, "sound off", false, false), (PlayerPrefs.GetInt("sound"), Shown("sound"), Playing("Music"), Playing("Click")));
        Level.Do("click sound");
        Assert.Equal((1, "sound on", true, true), (PlayerPrefs.GetInt("sound"), Shown("sound"), Playing("Music"), Playing("Click")));
    }

    [Fact]
    public void SoundTouchTogglesAndStartFollowsTheSetting()
    {
        Touch(TouchPhase.Began, "sound");
        Assert.False(Playing("Click"));
        Touch(TouchPhase.Ended, "sound");
        Assert.Equal((0, "sound off", false), (PlayerPrefs.GetInt("sound"), Shown("sound"), Playing("Music")));
        Touch(TouchPhase.Began, "sound");
        Touch(TouchPhase.Ended, "sound", -1);
        Assert.Equal((0, true), (PlayerPrefs.GetInt("sound"), Playing("Click")));
        // PlayerPrefs survives the load. The first frame rebuilds the scene and the second runs
        // Start, which reads the stored off setting.
        Application.LoadLevel(0);
        Host.Frame(0);
        Host.Frame(0);
        Assert.Equal(("sound off", false), (Shown("sound"), Playing("Music")));
    }

    [Fact]
    public void GuiDepthIsSetOneAndAHalfSecondsAfterStart()
    {
        // Start ran in the constructor's 0.1 s frame and the waits add up, so 1.3 s stays short of
        // 1.5 s after Start and the further 0.3 s passes it.
        foreach (var (seconds, z) in new[] { (1.3f, 0f), (0.3f, 6f) })
        {
            Level.Wait(seconds);
            Assert.Equal((z, z), (Find("select_car").transform.position.z, Find("sound").transform.position.z));
        }
    }

    [Fact]
    public void ResetClearsTheFlagsAfterTheirDelays()
    {
        Menu menu = Get<Menu>("Rate");
        PauseMenu pause = Get<PauseMenu>("Pause");
        Menu.is_btn_press = PauseMenu.is_btn_press = true;
        // StartCoroutine runs each routine's first step at once. The waits then add up, so the
        // checks fall 0.1, 0.3 and 0.6 s after the start.
        menu.StartCoroutine(menu.reset());
        pause.StartCoroutine(pause.reset());
        foreach (var (seconds, menuFlag, pauseFlag) in new[] { (0.1f, true, true), (0.2f, true, false), (0.3f, false, false) })
        {
            Level.Wait(seconds);
            Assert.Equal((menuFlag, pauseFlag), (Menu.is_btn_press, PauseMenu.is_btn_press));
        }
        PauseMenu.is_btn_press = true;
        pause.Pause();
        Assert.False(PauseMenu.is_btn_press);
    }

    [Fact]
    public void CameraOrbitsTheCarAndWithoutATargetStays()
    {
        Transform camera = Find("Camera").transform;
        // Together with the constructor's 0.1 s frame these make ten Updates, hence the tenth
        // power in the height. Positions are compared as ToString text, so only two decimals
        // count.
        for (int i = 0; i < 9; i++) Host.Frame(0.1f);
        float angle = -75 * Mathf.Deg2Rad, height = 1.25f * (1 - MathF.Pow(0.8f, 10));
        Assert.Equal(new Vector3(-5 * MathF.Sin(angle), height, -5 * MathF.Cos(angle)).ToString(), camera.position.ToString());
        Assert.Equal(new Vector3(MathF.Atan2(height, 5) / Mathf.Deg2Rad, -75, 0).ToString(), camera.eulerAngles.ToString());
        CarCamAround orbit = Get<CarCamAround>("Camera");
        orbit.target = null;
        var still = (camera.position, orbit.rot);
        Host.Frame(0.1f);
        Assert.Equal(still, (camera.position, orbit.rot));
    }

    [Fact]
    public void PropTurnsBySpeedFromARandomPhase()
    {
        float start = Find("Prop").transform.eulerAngles.y;
        Assert.InRange(start, 9, 99);
        Level.Wait(1);
        // Thirty frames at 90 degrees a second add 90, which is checked to two decimals.
        Assert.Equal(start + 90, Find("Prop").transform.eulerAngles.y, 2);
    }
}
