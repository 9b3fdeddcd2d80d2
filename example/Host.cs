// Example host: does Unity's part for the game's scripts. It builds each scene in code, with only the objects
// and inspector values the scripts use (blank sprites and clips), loads Home and runs frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds of unscaled time that each frame advances; wait divides by it, so "wait 2" runs 100
    /// frames and "wait 0.4" runs 20.
    /// </summary>
    const float FrameTime = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        // Reads commands until input ends or a script calls Application.Quit, which sets
        // Engine.quit; the quit check comes first, so no further line is read after quitting.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // When commands come from a file or pipe they are echoed with a prompt, so the printed
            // log shows each command above the output it caused.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Do(line);
        }
    }

    /// <summary>
    /// Registering must come first: LoadScene only schedules a scene already in Engine.scenes, and
    /// the frame after it is what builds Home and sends Awake and Start.
    /// </summary>
    public static void Start()
    {
        Register();
        SceneManager.LoadScene("Home");
        Engine.Frame(FrameTime);
    }

    // One command, then its frames: one, or as many as "wait" asks for.
    public static void Do(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives an empty array, so
        // FirstOrDefault is null and the line only runs a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "click": Click(words); break;
                // Setting isOn through the stub's setter fires onValueChanged, as a tap on the
                // toggle would.
                case "toggle": var toggle = Find(words[1]).GetComponent<Toggle>(); toggle.isOn = !toggle.isOn; break;
                case "key": Engine.keys.Add(Enum.Parse<KeyCode>(words[1])); break;
                // Hands the second object's Collider2D to every script on the first; "touch
                // PinkJelly PinkJelly" passes the pink jelly its own collider.
                case "touch": Find(words[1]).SendMessage("OnTriggerEnter2D", Find(words[2]).GetComponent<Collider2D>()); break;
                case "move": var moved = Find(words[1]).transform; moved.position = new Vector3(Number(words[2]), Number(words[3]), moved.position.z); break;
                // Rounded to whole frames, so "wait 0.03" gives 2; a result of 0 or less still
                // runs one frame below.
                case "wait": frames = (int)Math.Round(Number(words[1]) / FrameTime); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // A failed command prints its reason and the game goes on; reflection wraps a script's
            // exception in TargetInvocationException, so the inner message is the one shown. A
            // missing word ends up here as an IndexOutOfRangeException.
            Console.WriteLine($"cannot do '{line}': {(e.InnerException ?? e).Message}");
        }
        // Frames run even when the command failed, so every line moves time on by at least one
        // frame.
        for (int i = 0; i < Math.Max(frames, 1); i++) Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Takes the first object of that name in Engine.objects, which is creation order, so an object
    /// kept across scenes is found ahead of a newer one with the same name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    // A button press: the public method of that name on a script of the loaded scenes, with the words after it.
    static void Click(string[] words)
    {
        // Scans every MonoBehaviour on every object, inactive ones included, in creation order and
        // takes the first whose type has a public method of that name; GetMethod without flags
        // also matches static methods, and an overloaded name throws AmbiguousMatchException.
        var (script, method) = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(b => (b, b.GetType().GetMethod(words[1]))).FirstOrDefault(pair => pair.Item2 != null);
        if (method == null) throw new ArgumentException("no script has " + words[1]);
        // Each parameter takes the word at its position after the method name, converted to the
        // parameter's type: "click LoadLevel Level1" passes "Level1". Extra words are ignored; too
        // few throw and are reported by Do.
        method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}");
        foreach (var o in Engine.objects)
            Console.WriteLine($"  {o.name}{(o.activeSelf ? "" : " (inactive)")} {o.transform.position}" + string.Concat(o.GetComponents<Component>().Select(Describe)));
    }

    /// <summary>
    /// The first matching case wins; components that no case names add nothing to the object's
    /// line.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text text => $" \"{text.text}\"",
        Button button => $" interactable {button.interactable}",
        Image image => $" sprite {image.overrideSprite?.name}",
        SpriteRenderer renderer => $" sprite {renderer.sprite.name}",
        Toggle toggle => $" on {toggle.isOn}",
        AudioSource audio => $" playing {audio.isPlaying}",
        Rigidbody2D body => $" spin {body.angularVelocity}",
        _ => ""
    };

    /// <summary>
    /// A blank asset that holds only a name, enough for scripts to assign it and for Show and the
    /// tests to tell sprites and clips apart.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Adds the scripts in the order given, which is the order GetComponent finds them and the
    /// order in which the engine sends them Awake and Start.
    /// </summary>
    static GameObject Make(string name, params Type[] scripts)
    {
        var go = new GameObject(name);
        foreach (var script in scripts) go.AddComponent(script);
        return go;
    }

    public static void Register()
    {
        // Each builder runs again on every visit to its scene, so nothing built here carries over
        // except objects marked with DontDestroyOnLoad.
        Engine.scenes["Home"] = () =>
        {
            // 32 entries, one for each registered level.
            Add<LevelLink>("LevelLink").levelData = new int[32];
            var music = Add<AudioSource>("Music");
            music.clip = Asset<AudioClip>("music");
            // The AudioSource goes on before BackgroundMusic, whose Awake reads it with
            // GetComponent; on a later visit Awake destroys this new Music object and the first
            // one stays.
            music.gameObject.AddComponent<BackgroundMusic>();
            Make("Home", typeof(HomeUI), typeof(UI));
        };
        Engine.scenes["Settings"] = () =>
        {
            var settings = Make("Settings", typeof(Settings), typeof(ResetData)).GetComponent<Settings>();
            settings.musicToggle = Add<Toggle>("MusicToggle");
            settings.soundToggle = Add<Toggle>("SoundToggle");
            // Wired in code as the inspector would wire them; the stub toggles start on, so the
            // first toggle command turns each one off.
            settings.musicToggle.onValueChanged += on => settings.ToggleMusic();
            settings.soundToggle.onValueChanged += on => settings.ToggleSound();
        };
        Engine.scenes["Credits"] = () => Add<Credits>("Credits");
        Engine.scenes["SelectChapter"] = () =>
        {
            var go = Make("SelectChapter", typeof(ChapterUnlock), typeof(Fix), typeof(Navigation), typeof(LoadChapter), typeof(ChapterUI));
            var unlock = go.GetComponent<ChapterUnlock>();
            unlock.chapterButton = Add<Button>("Chapter2");
            unlock.notice = new GameObject("Notice");
            unlock.notice.SetActive(false);
            var fix = go.GetComponent<Fix>();
            fix.bg = Add<SpriteRenderer>("Background");
            fix.bg.sprite = Asset<Sprite>("background");
            // The second sprite, which the tests expect the background to show after leaving for
            // Chapter2.
            fix.sp = Asset<Sprite>("otherBackground");
        };
        // Chapter 1 holds levels 1 to 16 and Chapter 2 levels 17 to 32.
        Chapter("Chapter1", 1);
        Chapter("Chapter2", 17);
        for (int n = 1; n <= 32; n++) Level(n);
        Engine.scenes["LevelComplete"] = () =>
        {
            var complete = Make("LevelComplete", typeof(LevelComplete), typeof(UI)).GetComponent<LevelComplete>();
            complete.levelName = Add<Text>("LevelName");
            // Three star objects named Star1 to Star3, all hidden at the start.
            complete.stars = Enumerable.Range(1, 3).Select(i => new GameObject("Star" + i).transform).ToArray();
            foreach (var star in complete.stars) star.gameObject.SetActive(false);
            Sfx();
        };
    }

    static void Chapter(string name, int first) => Engine.scenes[name] = () =>
    {
        // startLevel, endLevel and completedLevels come from the first level: Chapter2 gives 17,
        // 32 and 16.
        var unlock = Make(name, typeof(LevelUnlock), typeof(ChapterUI)).GetComponent<LevelUnlock>();
        (unlock.startLevel, unlock.endLevel, unlock.completedLevels) = (first, first + 15, first - 1);
        unlock.starsCollectedText = Add<Text>("Stars");
        unlock.threeStar = Asset<Sprite>("threeStar");
        unlock.twoStar = Asset<Sprite>("twoStar");
        unlock.oneStar = Asset<Sprite>("oneStar");
        unlock.noStar = Asset<Sprite>("noStar");
        unlock.locked = Asset<Sprite>("locked");
        // One button per level from first to first + 15, named Button17 to Button32 for Chapter2.
        unlock.levelButtons = Enumerable.Range(first, 16).Select(LevelButton).ToArray();
    };

    /// <summary>
    /// A button with an Image and one child, NumberN, which is child 0 of its transform so
    /// GetChild(0) reaches it.
    /// </summary>
    static Button LevelButton(int n)
    {
        var button = Make("Button" + n, typeof(Button), typeof(Image)).GetComponent<Button>();
        new GameObject("Number" + n).transform.SetParent(button.transform);
        return button;
    }

    static void Level(int n) => Engine.scenes["Level" + n] = () =>
    {
        // LevelName gets the number, level and nextLevel the scene names: level 5 gives 5,
        // "Level5" and "Level6".
        var manager = Add<LevelManager>("LevelManager");
        (manager.LevelName, manager.level, manager.nextLevel) = (n, "Level" + n, "Level" + (n + 1));
        var hud = Add<InGameHud>("Hud");
        hud.pauseGroup = new GameObject("PauseGroup");
        hud.pausePanel = new GameObject("PausePanel");
        hud.pausePanel.SetActive(false);
        hud.starCount = Add<Text>("StarCount");
        hud.levelName = Add<Text>("LevelName");
        Sfx();
        // The pink jelly gets a Collider2D too, so "touch PinkJelly PinkJelly" can hand it its own
        // collider; the blue jelly is the one object tagged BlueJelly.
        Make("PinkJelly", typeof(PinkJelly), typeof(Collider2D));
        var blue = Add<Collider2D>("BlueJelly");
        blue.gameObject.tag = "BlueJelly";
        blue.transform.position = new Vector3(0, -2, 0);
        // The camera starts at z -10, following the blue jelly's transform and carrying the
        // Background object.
        var follow = Add<FollowBlueJelly>("Camera");
        (follow.target, follow.background) = (blue.transform, new GameObject("Background").transform);
        follow.transform.position = new Vector3(0, 0, -10);
        // The horizontal plank starts at x -2 with target 2, the vertical one at y -1 with target
        // 1, each over 2 seconds.
        var horizontal = Add<HorizontalMovingPlank>("HorizontalPlank");
        (horizontal.xDestination, horizontal.duration, horizontal.transform.position) = (2, 2, new Vector3(-2, 1, 0));
        var vertical = Add<VerticalMovingPlank>("VerticalPlank");
        (vertical.yDestination, vertical.duration, vertical.transform.position) = (1, 2, new Vector3(3, -1, 0));
        // The Rigidbody2D is on the object before RotatingPlank receives any message, since all
        // components are added before Awake.
        Make("RotatingPlank", typeof(Rigidbody2D), typeof(RotatingPlank));
        Add<FloatTween>("Float").transform.position = new Vector3(0, 0.5f, 0);
        Make("InGameUI", typeof(InGameUI), typeof(StarPopUp));
    };

    /// <summary>
    /// Each scene that has effects gets its own SfxPlayer, with three named clips on an
    /// AudioSource.
    /// </summary>
    static void Sfx()
    {
        var sfx = Make("SfxPlayer", typeof(AudioSource), typeof(SfxPlayer)).GetComponent<SfxPlayer>();
        (sfx.shoot, sfx.win, sfx.collectStar) = (Asset<AudioClip>("shoot"), Asset<AudioClip>("win"), Asset<AudioClip>("collectStar"));
    }
}
