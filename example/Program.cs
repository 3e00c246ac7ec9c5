// The start: builds the scene as Unity's scene and prefabs hold it, then plays it as the phone from typed commands.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Holds every Text made through Label, in the order Load made them. Print walks this list, so
    /// texts made any other way are never printed.
    /// </summary>
    static List<Text> texts = new List<Text>();

    static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "save");
        // A first frame of zero length runs Awake and then Start on everything Load built, so the
        // scripts wire themselves before the first print, and no time passes.
        Player.Frame(0f);
        Print();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces don't matter and a blank line just prints
            // again.
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // Only "wait" followed by exactly one number advances time. Any other line clicks the
            // button named by its first word, so a bare "wait" looks for a button called wait.
            if (words.Length == 2 && words[0] == "wait")
            {
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words.Length > 0)
            {
                Click(words[0]);
            }
            Print();
        }
    }

    public static void Wait(float seconds)
    {
        // Runs whole frames of 1/targetFrameRate seconds each: 1.5 s at 60 gives 90 frames. At a
        // rate of -1, Application's starting value, it gives RoundToInt(-1.5) = -2, so no frame
        // runs.
        for (int i = Mathf.RoundToInt(seconds * Application.targetFrameRate); i > 0; --i)
        {
            Player.Frame(1f / Application.targetFrameRate);
        }
    }

    public static void Click(string name)
    {
        // Find returns the first active object of that name in scene order, so a button on a
        // hidden panel, or under the inactive Prefabs root, counts as not shown.
        GameObject go = GameObject.Find(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (button == null)
        {
            System.Console.WriteLine("No button \"" + name + "\" is shown.");
            return;
        }
        button.onClick.Invoke();
    }

    static void Print()
    {
        foreach (Text text in texts)
        {
            // A text prints only when its object is active in the hierarchy, its alpha is above
            // zero and it is not empty, so a faded-out label stays silent.
            if (text.gameObject.activeInHierarchy && text.color.a > 0f && text.text != "")
            {
                System.Console.WriteLine(text.name + ": " + text.text);
            }
        }
    }

    // The scene, played as the phone with its save in saveFolder; Awake and Start run in its first frame.
    public static void Load(string saveFolder)
    {
        // Reset clears the scene so Load can start afresh, and texts is cleared with it so old
        // labels aren't printed.
        Player.Reset();
        texts.Clear();
        Application.isEditor = false;
        Application.persistentDataPath = saveFolder;
        Directory.CreateDirectory(saveFolder);
        // Prefabs stays inactive, so its children get no Awake or Update, are skipped by Find and
        // collide with nothing. Instantiate unparents the root of each clone, so clones are live.
        Transform prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        // Components are only added and wired here. Their Awake runs in the first Player.Frame,
        // after every field below is set, so Awake may use these fields.
        Make("Main", null).AddComponent<Main>();
        Make("Game", null).AddComponent<Game>().pivot = Make("Pivot", null).transform;
        GameObject heroObject = Make("Hero", null);
        Hero hero = heroObject.AddComponent<Hero>();
        hero.collide = heroObject.AddComponent<SphereCollider>();
        hero.collide.radius = 0.3f;
        // The index order is Boy, Girl, Ninja; User.CheckCompatibility sizes the heroes array to
        // this count, 3.
        hero.runnerPrefabs = new Runner[] { Runner("Boy", prefabs), Runner("Girl", prefabs), Runner("Ninja", prefabs) };

        UI ui = Make("UI", null).AddComponent<UI>();
        ui.scoreText = Label("score", ui.transform);
        ui.bestText = Label("best", ui.transform);
        ui.bestText.text = "Best!";
        ui.bestText.gameObject.SetActive(false);
        Transform title = (ui.titlePanel = Make("Title", ui.transform)).transform;
        ui.coinText = Label("coins", title);
        ui.helpText1 = Label("help1", title);
        ui.helpText2 = Label("help2", title);
        ui.helpText3 = Label("help3", title);
        ui.helpText5 = Label("help5", title);
        ui.helpText6 = Label("help6", title);
        ui.playButton = Make("play", title).AddComponent<Button>();
        Transform hud = (ui.gamePanel = Make("HUD", ui.transform)).transform;
        ui.waterText = Label("water", hud);
        ui.hudText = Label("hud", hud);
        ui.tapButton = Make("tap", hud).AddComponent<Button>();
        ui.pauseButton = Make("pause", hud).AddComponent<Button>();
        ui.continuePanel = Make("Continue", ui.transform);
        Label("ask", ui.continuePanel.transform).text = "Continue?";
        ui.continueButton = Make("continue", ui.continuePanel.transform).AddComponent<Button>();
        ui.giveUpButton = Make("giveup", ui.continuePanel.transform).AddComponent<Button>();
        ui.pausePanel = Make("Pause", ui.transform);
        Label("paused", ui.pausePanel.transform).text = "Paused";
        ui.resumeButton = Make("resume", ui.pausePanel.transform).AddComponent<Button>();

        Assets assets = Make("Assets", null).AddComponent<Assets>();
        assets.turnSE = new AudioClip { name = "turn" };
        assets.deadSE = new AudioClip { name = "dead" };
        assets.waterSE = new AudioClip { name = "water" };
        assets.coinSE = new AudioClip { name = "coin" };
        assets.blockSE = new AudioClip { name = "block" };
        assets.bigSE = new AudioClip { name = "big" };
        assets.blockPrefab = PropPrefab("block", prefabs);
        assets.waterPrefab = PropPrefab("water", prefabs);
        assets.coinPrefab = PropPrefab("coin", prefabs);

        Make("Pool", null).AddComponent<Pool>();
        GameObject se = Make("SE", null);
        se.AddComponent<AudioSource>();
        se.AddComponent<SE>();
        // Kill: a large sphere whose surface runs about 4 units behind the hero.
        GameObject kill = Make("Kill", null);
        kill.transform.position = new Vector3(-1000f, 0f, -1000f);
        // The centre lies 1000·√2 ≈ 1414.2 units from the origin, so a radius of 1410 puts the
        // surface about 4.2 units from it.
        kill.AddComponent<SphereCollider>().radius = 1410f;
        kill.AddComponent<Kill>();
        Make("Language", null).AddComponent<Language>();
        Make("AndroidPath", null).AddComponent<AndroidPath>();
        Make("TestDevice", null).AddComponent<TestDevice>().testMacAdresses = new string[] { "0a:1b:2c:3d:4e:5f" };
        Make("Ad", null).AddComponent<Ad>().Android_Interstitial = "ca-app-pub-3940256099942544/1033173712";
        GameObject analytics = Make("Analytics", null);
        analytics.AddComponent<GoogleAnalyticsV4>();
        analytics.AddComponent<Analytics>();
        RateMyApp rate = Make("RateMyApp", null).AddComponent<RateMyApp>();
        rate.url = "market://details?id=com.example.runner";
        // The dialog hangs under UI and starts hidden, so rate and later can't be clicked until
        // RateDialog shows it.
        rate.dialog = Make("RateDialog", ui.transform);
        rate.dialog.SetActive(false);
        Label("rateText", rate.dialog.transform).text = "Enjoying the run? Rate it!";
        rate.rateButton = Make("rate", rate.dialog.transform).AddComponent<Button>();
        rate.laterButton = Make("later", rate.dialog.transform).AddComponent<Button>();
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        Text text = Make(name, parent).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    static Runner Runner(string name, Transform prefabs)
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Animator>();
        return go.AddComponent<Runner>();
    }

    /// <summary>
    /// The tag equals the name (block, water, coin). Instantiate repoints collide, body, shadow and
    /// animatorUtil.animator at the clone's own components.
    /// </summary>
    static GameObject PropPrefab(string tag, Transform prefabs)
    {
        GameObject go = Make(tag, prefabs);
        go.tag = tag;
        Prop prop = go.AddComponent<Prop>();
        prop.collide = go.AddComponent<SphereCollider>();
        prop.body = Make("Body", go.transform).AddComponent<SpriteRenderer>();
        prop.shadow = Make("Shadow", go.transform).AddComponent<SpriteRenderer>();
        prop.animatorUtil = go.AddComponent<AnimatorUtil>();
        prop.animatorUtil.animator = go.AddComponent<Animator>();
        return go;
    }
}
