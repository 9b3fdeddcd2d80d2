/*
 * Drives the game through Host.Do commands on the stub engine and checks scenes, saved progress,
 * PlayerPrefs, object state and printed output. The constructor resets the static engine, gives
 * ES2 a fresh temporary save folder and captures the console, so each test begins as a first start
 * unless it writes a save before calling Start. Engine, Time, PlayerPrefs, the console and
 * persistentDataPath are static and shared, which is why parallel runs are turned off for the
 * assembly. Helpers look objects up by name in Engine.objects and read the save back with ES2.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example host does, on a clean engine with a save folder of its own.
public class JobTests : IDisposable
{
    /// <summary>
    /// The three clicks from Home to Level1; each click also runs a frame, so each scene change
    /// lands before the next click.
    /// </summary>
    static readonly string[] ToLevel1 = { "click LoadSelectChapter", "click LoadCh1", "click LoadLevel Level1" };
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Reset comes first, so objects, scenes, coroutines, prefs and time scale left by the
        // previous test are gone before Start registers the scenes again.
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // Removes the folder only if something created it; a test that never saved leaves none.
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>
    /// A save passed in is written before the game starts, so Home's first frame already finds it.
    /// </summary>
    static void Start(params int[] save)
    {
        if (save.Length > 0) ES2.Save(save, "LevelData");
        Host.Start();
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Host.Do);
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Scene => SceneManager.GetActiveScene().name;
    static int[] Save => ES2.LoadArray<int>("LevelData");
    /// <summary>
    /// Pads the given values with 9 up to 32 entries: Progress(2, 0) is 2, 0 and thirty 9s.
    /// </summary>
    static int[] Progress(params int[] first) => first.Concat(Enumerable.Repeat(9, 32 - first.Length)).ToArray();
    /// <summary>
    /// Reads each ButtonN's shown sprite name, so it works only in a chapter scene that has those
    /// buttons.
    /// </summary>
    static string[] Sprites(params int[] levels) => levels.Select(n => Get<Image>("Button" + n).overrideSprite.name).ToArray();
    /// <summary>
    /// Counts lines in all output since the test began, not just since the last command.
    /// </summary>
    int Count(string text) => output.ToString().Split('\n').Count(line => line.Contains(text));

    static void At(string name, float x, float y, float z)
    {
        var position = Find(name).transform.position;
        // Compares each axis with a tolerance of 0.01, since the positions come from float
        // arithmetic over many frames.
        Assert.Equal(new[] { x, y, z }, new[] { position.x, position.y, position.z }, (a, b) => Math.Abs(a - b) < 0.01f);
    }

    [Fact]
    public void FirstStartSetsDefaultsPlaysMusicAndCreatesTheSaveThatASecondStartKeeps()
    {
        Start();
        Assert.Equal("Home", Scene);
        Assert.Equal(new[] { "on", "on", "English" }, new[] { "Sound", "Music", "Language" }.Select(PlayerPrefs.GetString));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        // The first start writes the default save, a 0 followed by thirty-one 9s; a second start
        // over an existing save leaves it as it was.
        Assert.Equal(Progress(0), Save);
        ES2.Save(Progress(2, 0), "LevelData");
        Engine.Reset();
        Start();
        Assert.Equal(Progress(2, 0), Save);
    }

    [Fact]
    public void HomeButtonsOpenTheirScenesAndTheStoreAndEscapeQuits()
    {
        Start();
        var link = LevelLink.instance;
        foreach (var (button, scene) in new[] { ("LoadSettings", "Settings"), ("LoadCredits", "Credits"), ("LoadSelectChapter", "SelectChapter") })
        {
            Do("click " + button);
            Assert.Equal(scene, Scene);
            // Escape leads back Home from each of these scenes, while on Home itself it quits, as
            // checked at the end.
            Do("key Escape");
            Assert.Equal("Home", Scene);
        }
        // The LevelLink of the Home loaded again is dropped; the first one stays.
        Assert.Same(link, LevelLink.instance);
        Assert.Single(Engine.objects, o => o.GetComponent<LevelLink>() != null);
        Do("click LoadRate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", output.ToString());
        Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsTogglesShowAndStoreSoundAndMusicAndSwitchTheMusicAtOnce()
    {
        Start();
        // The toggles start on, so one toggle each turns music and sound off.
        Do("click LoadSettings", "toggle MusicToggle", "toggle SoundToggle");
        Assert.Equal(("off", "off"), (PlayerPrefs.GetString("Music"), PlayerPrefs.GetString("Sound")));
        Assert.False(Get<AudioSource>("Music").isPlaying);
        // Reopening Settings builds new toggles, which have to show the stored off values.
        Do("click GoToMenu", "click LoadSettings");
        Assert.False(Get<Toggle>("MusicToggle").isOn || Get<Toggle>("SoundToggle").isOn);
        Do("toggle MusicToggle");
        Assert.Equal("on", PlayerPrefs.GetString("Music"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void ResetProgressLastsAfterTheNextLevelIsPlayed()
    {
        Start(Progress(3, 3, 3, 2, 0));
        // DeleteLevelData puts the save back to its first-start value.
        Do("click LoadSettings", "click DeleteLevelData", "click GoToMenu");
        Assert.Equal(Progress(0), Save);
        Do(ToLevel1);
        // One star, then the level is completed; Escape from LevelComplete goes Home.
        Do("click CollectStar", "touch PinkJelly BlueJelly", "key Escape", "click LoadSelectChapter", "click LoadCh1");
        // Level 1 keeps its one star and level 2 is opened with 0, while the rest stays at 9.
        Assert.Equal(Progress(1, 0), Save);
        Assert.Equal(new[] { "oneStar", "noStar", "locked" }, Sprites(1, 2, 3));
    }

    [Fact]
    public void CreditsOpensTheLinkItIsGivenAndGoesHome()
    {
        Start();
        // LoadWebpage takes the URL as its one word argument.
        Do("click LoadCredits", "click LoadWebpage https://example.org/artist");
        Assert.Contains("OpenURL https://example.org/artist", output.ToString());
        Do("click LoadHome");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void ChapterSelectSwapsItsBackgroundOnLeavingAndOpensChapter1()
    {
        Start();
        Do("click LoadSelectChapter");
        // Taken before leaving; the renderer is destroyed with the scene, but its sprite field can
        // still be read afterwards.
        var background = Get<SpriteRenderer>("Background");
        Do("click LoadScene Chapter2");
        Assert.Equal(("Chapter2", "otherBackground"), (Scene, background.sprite.name));
        Do("key Escape", "click LoadSelectChapter", "click LoadCh1");
        Assert.Equal("Chapter1", Scene);
    }

    [Theory]
    [InlineData(38, 9, false)]
    [InlineData(40, 9, true)]
    [InlineData(0, 0, true)]
    public void Chapter2OpensAt40StarsOrOnceLevel16IsOpen(int stars, int level16, bool open)
    {
        var save = Progress();
        // Level i + 1 gets stars - 3i, clamped to 0 through 3, so the first 15 levels add up to
        // the total: 38 gives twelve 3s, a 2 and zeros, and 40 gives thirteen 3s and a 1.
        for (int i = 0; i < 15; i++) save[i] = Math.Clamp(stars - 3 * i, 0, 3);
        save[15] = level16;
        Start(save);
        Do("click LoadSelectChapter");
        Assert.Equal(open, Get<Button>("Chapter2").interactable);
        // The notice shows exactly when the button is locked.
        Assert.Equal(!open, Find("Notice").activeSelf);
    }

    [Fact]
    public void LevelSelectShowsStarsAndLocksAndTheTotalInBothChaptersAndOpensALevel()
    {
        // Levels 1 to 3 hold 3, 2 and 1 stars, level 4 is open with 0, level 5 onward is 9, and
        // level 17 has 2.
        var save = Progress(3, 2, 1, 0);
        save[16] = 2;
        Start(save);
        Do("click LoadSelectChapter", "click LoadCh1");
        Assert.Equal(new[] { "threeStar", "twoStar", "oneStar", "noStar", "locked" }, Sprites(1, 2, 3, 4, 5));
        Assert.Equal((true, false), (Get<Button>("Button4").interactable, Get<Button>("Button5").interactable));
        Assert.Equal((true, false), (Find("Number4").activeSelf, Find("Number5").activeSelf));
        // Chapter 1's total is 3 + 2 + 1 + 0 = 6, out of 16 levels times 3.
        Assert.Equal("6/48", Get<Text>("Stars").text);
        Do("click LoadLevel Level2");
        Assert.Equal("Level2", Scene);
        // Chapter 2's first button shows level 17.
        Do("click LoadHome", "click LoadSelectChapter", "click LoadScene Chapter2");
        Assert.Equal(("twoStar", "2/48"), (Sprites(17)[0], Get<Text>("Stars").text));
    }

    [Fact]
    public void ALevelShowsItsNameFadesInAndCountsStarsWithTheirSound()
    {
        Start();
        Do(ToLevel1);
        // The level's HUD shows "L 1", while LevelComplete shows "Level 1".
        Assert.Equal("L 1", Get<Text>("LevelName").text);
        Assert.Contains("camera fades in", output.ToString());
        Do("click CollectStar", "click CollectStar");
        Assert.Equal("2/3", Get<Text>("StarCount").text);
        Assert.Equal(2, Count("plays one shot collectStar"));
        Assert.Equal(0.2f, Get<Rigidbody2D>("RotatingPlank").angularVelocity);
    }

    [Fact]
    public void TheCameraFollowsTheBlueJellyAboveZeroUpTo8AndStaysWhenItFalls()
    {
        Start();
        Do(ToLevel1);
        // wait 2 runs 100 frames of 0.02 s for the camera to catch up; the background moves with
        // it in y but keeps z 0.
        Do("move BlueJelly 3 7", "wait 2");
        At("Camera", 0, 8, -10);
        At("Background", 0, 8, 0);
        Do("move BlueJelly 0 -3", "wait 1");
        At("Camera", 0, 8, -10);
    }

    [Fact]
    public void PlanksAndTheFloatingObjectMoveToTheirTargetsAndBack()
    {
        Start();
        Do(ToLevel1);
        // Two seconds is one tween duration: both planks reach their targets, and the floating
        // object has risen from 0.5 to 1.1.
        Do("wait 2");
        At("HorizontalPlank", 2, 1, 0);
        At("VerticalPlank", 3, 1, 0);
        At("Float", 0, 1.1f, 0);
        // The third second brings the horizontal plank halfway back, and the fourth returns every
        // object to its start.
        Do("wait 1");
        At("HorizontalPlank", 0, 1, 0);
        Do("wait 1");
        At("HorizontalPlank", -2, 1, 0);
        At("VerticalPlank", 3, -1, 0);
        At("Float", 0, 0.5f, 0);
    }

    [Fact]
    public void PauseFreezesTimeAndResumingOrLeavingTheLevelUnfreezesIt()
    {
        Start();
        Do(ToLevel1);
        Do("click PauseGame");
        // Pausing sets timeScale to 0, so the frames that follow give Time.deltaTime 0 and
        // movement on scaled time stops.
        Assert.Equal((0f, true, false), (Time.timeScale, Find("PausePanel").activeSelf, Find("PauseGroup").activeSelf));
        Do("click ResumeGame");
        Assert.Equal((1f, false, true), (Time.timeScale, Find("PausePanel").activeSelf, Find("PauseGroup").activeSelf));
        // ReloadGame and LoadHome have to restore timeScale 1 themselves, because a scene load in
        // the engine leaves it unchanged.
        Do("click PauseGame", "click ReloadGame");
        Assert.Equal(("Level1", 1f), (Scene, Time.timeScale));
        Do("click PauseGame", "click LoadHome");
        Assert.Equal(("Home", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void OnlyTheBlueJellyCompletesTheLevelSavingItsStarsAndOpeningTheNext()
    {
        Start();
        Do(ToLevel1);
        // Touching with the pink jelly's own collider must not end the level; only the collider
        // tagged BlueJelly does.
        Do("click CollectStar", "click CollectStar", "touch PinkJelly PinkJelly");
        Assert.Equal("Level1", Scene);
        Do("touch PinkJelly BlueJelly");
        Assert.Equal("LevelComplete", Scene);
        // Two stars are stored for level 1, and level 2 is opened with 0.
        Assert.Equal(Progress(2, 0), Save);
    }

    [Fact]
    public void CompletingALevelKeepsItsBestStarsAndTheNextLevelsScoreAndTheFinalLevelCompletes()
    {
        Start(Progress(3, 2));
        Do(ToLevel1);
        Do("click CollectStar", "touch PinkJelly BlueJelly");
        // Collecting only one star does not lower level 1's 3, and level 2's 2 is not reset to 0.
        Assert.Equal(Progress(3, 2), Save);
        // An all-zero save opens every level, so Level32, the last one registered, can be reached.
        ES2.Save(Enumerable.Repeat(0, 32).ToArray(), "LevelData");
        Do("key Escape", "click LoadSelectChapter", "click LoadScene Chapter2", "click LoadLevel Level32", "click CollectStar", "touch PinkJelly BlueJelly");
        Assert.Equal(("LevelComplete", 1), (Scene, Save[31]));
    }

    [Fact]
    public void LevelCompleteShowsTheStarsWonOneByOneAndItsButtonsWork()
    {
        Start();
        Do(ToLevel1);
        Do("click CollectStar", "click CollectStar", "touch PinkJelly BlueJelly");
        Assert.Equal("Level 1", Get<Text>("LevelName").text);
        var stars = Enumerable.Range(1, 3).Select(i => Find("Star" + i)).ToArray();
        // 0.4 s is 20 frames, and the first star is still hidden; 0.2 s more shows it.
        Do("wait 0.4");
        Assert.False(stars[0].activeSelf);
        Do("wait 0.2");
        Assert.Equal((true, false), (stars[0].activeSelf, stars[1].activeSelf));
        // After 1.9 s in all, the second star shows; only two were won, so the third stays hidden.
        Do("wait 0.3", "wait 1");
        Assert.Equal((true, false), (stars[1].activeSelf, stars[2].activeSelf));
        // Count spans the whole test, so the two collect sounds played in the level are part of
        // these four.
        Assert.Equal(4, Count("plays one shot collectStar"));
        Do("click ShareScreenshot");
        Assert.Contains("I'm loving this game!!", output.ToString());
        Do("click LoadLastPlayed");
        Assert.Equal("Level1", Scene);
        // LoadNext goes to Level2, the scene after the one just completed.
        Do("touch PinkJelly BlueJelly", "click LoadNext");
        Assert.Equal("Level2", Scene);
        Do("touch PinkJelly BlueJelly", "key Escape");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void SoundOffMutesTheEffectsOfTheNextScene()
    {
        Start();
        // The sound setting changed here takes effect when the next scene builds its own
        // SfxPlayer.
        Do("click LoadSettings", "toggle SoundToggle", "click GoToMenu");
        Do(ToLevel1);
        Do("click CollectStar");
        Assert.Equal(0, Count("plays one shot"));
    }
}
