// The start: does the engine's part and the player's finger. It loads the first scene, runs frames on
// simulated time and reads one command a line from standard input, printing what happens.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Sets UTF-8 output and the invariant culture before Host.Start, so every number the host and
    /// the scripts print or parse uses a dot as the decimal mark on any machine. It then hands each
    /// input line to Host.Execute until Engine.quit is true or input ends. PlayerPrefs are saved
    /// once after the loop, whichever way it ended.
    /// </summary>
    public static int Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // With the invariant culture, float.Parse and ToString in every script read and write 0.5
        // as "0.5" and never as "0,5", whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Start(Console.Out);
        string line;
        // Engine.quit is tested before each read, so once it is true no further line is taken. A
        // null from ReadLine means input has ended.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Host.Execute(line);
        }
        // Runs after both ways out of the loop: a quit and plain end of input.
        PlayerPrefs.Save();
        return 0;
    }
}

public static class Host
{
    /// <summary>
    /// Starts as Console.Out so there is a writer before Start runs. Start replaces it with the
    /// writer it is given.
    /// </summary>
    static TextWriter output = Console.Out;
    /// <summary>
    /// The last loader speed and time printed, so Speed and Remaining print only a changed value.
    /// Start clears both.
    /// </summary>
    static string lastSpeed, lastTime;

    /// <summary>
    /// Printed when the first word matches no command. A blank line prints nothing.
    /// </summary>
    public const string Help = "commands: click NAME | press NAME | release NAME | send NAME METHOD | keydown KEY | keyup KEY | hit A B"
        + " | slide NAME VALUE | wait SECONDS | background | foreground | adclick | buy | noinet | offline | online"
        + " | screen WIDTH HEIGHT | show NAME | prefs | scene | quit";

    // Registers the scenes and prefabs and loads the first scene.
    public static void Start(TextWriter writer)
    {
        output = writer;
        // Engine log lines go to the same writer as the command echoes, so a command's effects
        // print under it.
        Engine.OnLog = line => output.WriteLine(line);
        Scenes.Register();
        // Removing the handler before adding it leaves exactly one subscription even if Start runs
        // again. Without this, each value would print once per Start.
        AssetBundlesLoadManager.loadingSpeed -= Speed;
        AssetBundlesLoadManager.loadingSpeed += Speed;
        AssetBundlesLoadManager.loadingTime -= Remaining;
        AssetBundlesLoadManager.loadingTime += Remaining;
        // Clearing both makes the first report after a restart print even if it equals the last
        // one printed before.
        lastSpeed = lastTime = null;
        // Runs after Scenes.Register, so Scenes.First is among the registered scenes when it is
        // loaded.
        Engine.LoadScene(Scenes.First);
    }

    static void Speed(string speed)
    {
        // A loader that reports the same speed every frame prints one line until the value
        // changes.
        if (speed != lastSpeed) output.WriteLine("loader speed: " + speed);
        lastSpeed = speed;
    }

    static void Remaining(string time)
    {
        if (time != lastTime) output.WriteLine("loader time: " + time);
        lastTime = time;
    }

    public static void Execute(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs of
        // blanks, so "click   Main Camera" gives the three words click, Main and Camera.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank or all-space lines get no echo and no help text.
        if (w.Length == 0) return;
        // Echoes the trimmed command before running it, so its output and any error appear under
        // it.
        output.WriteLine("> " + line.Trim());
        try
        {
            // Run returns false only for an unknown first word.
            if (!Run(w)) output.WriteLine(Help);
        }
        catch (Exception e)
        {
            // Any exception, such as a missing object from Need, a bad number from Parse or a
            // missing third word, becomes one error line, and the input loop goes on.
            output.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>
    /// Dispatches on the first word. Commands that change something break out of the switch and get
    /// one Engine.Frame, so the scripts can react before the next command. wait hands its seconds
    /// to Engine.Run instead of taking that frame. show, prefs, scene and quit return at once, with
    /// no frame.
    /// </summary>
    static bool Run(string[] w)
    {
        // arg is null when only the command word is given. Commands that read w[2] throw
        // IndexOutOfRangeException if it is missing.
        string arg = w.Length > 1 ? w[1] : null;
        // A name may hold spaces ("Main Camera"): it runs to the end of the line, or to the method.
        string name = string.Join(" ", w, 1, Math.Max(0, w.Length - (w[0] == "send" ? 2 : 1)));
        switch (w[0])
        {
            case "wait":
                // With no number, arg is null and float.Parse throws, which Execute reports.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "click":
            case "press":
            case "release":
                // Tappable has already printed why when it returns null. No message is sent then,
                // but the frame after the switch still runs.
                GameObject button = Tappable(name);
                if (button == null) break;
                // press sends only OnPress(true) and release only OnPress(false). click sends both
                // and then OnClick, so a held button can be tried with press, wait and release.
                if (w[0] != "release") button.SendMessage("OnPress", true);
                if (w[0] != "press") button.SendMessage("OnPress", false);
                if (w[0] == "click") button.SendMessage("OnClick");
                break;
            case "send":
                // The message is the last word and is sent with no argument.
                Need(name).SendMessage(w[w.Length - 1]);
                break;
            case "keydown":
            case "keyup":
                // The key must match a KeyCode member name exactly, case included, or Enum.Parse
                // throws.
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), arg), w[0] == "keydown");
                break;
            case "hit":
                // Both names here are single words: the second and third words of the line.
                Hit(Need(arg), Need(w[2]));
                break;
            case "slide":
                // The name is one word. If the object has no UISlider, GetComponent gives null and
                // the assignment throws, which is reported as an error.
                Need(arg).GetComponent<UISlider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
                break;
            case "background":
            case "foreground":
                // background broadcasts OnApplicationPause(true) and foreground broadcasts false.
                Engine.Broadcast("OnApplicationPause", w[0] == "background");
                break;
            case "adclick":
                AMEvents.Ad.Banner.ReportClick();
                break;
            case "buy":
                IAPMyDemo.BuyRemoveAds();
                break;
            case "noinet":
                CreateInetCanvas.CreateObject();
                break;
            case "offline":
            case "online":
                // networkSwitch is true for online and false for offline.
                Application.networkSwitch = w[0] == "online";
                break;
            case "screen":
                // Width is set before the height is parsed, so "screen 800" changes the width and
                // then fails on the missing height.
                Screen.width = int.Parse(arg);
                Screen.height = int.Parse(w[2]);
                break;
            case "show":
                // show, prefs and scene only report, so they return without a frame.
                output.WriteLine(Show(Need(name)));
                return true;
            case "prefs":
                output.WriteLine(PlayerPrefs.Dump());
                return true;
            case "scene":
                // Time prints with two decimals: 3.5 seconds prints as "3.50".
                output.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                return true;
            case "quit":
                // No frame follows quit. Main reads Engine.quit before it takes another line.
                Application.Quit();
                return true;
            default:
                return false;
        }
        // One frame follows every action, including a refused tap or hit.
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// Looks the name up with Engine.FindAny and throws ArgumentException, naming the object and
    /// the loaded scene, when nothing is found. Callers therefore never get null back.
    /// </summary>
    static GameObject Need(string name)
    {
        GameObject go = Engine.FindAny(name);
        if (go == null) throw new ArgumentException("no object " + name + " in scene " + Application.loadedLevelName);
        return go;
    }

    // NGUI sends taps only to an active object with an enabled collider.
    static GameObject Tappable(string name)
    {
        GameObject go = Need(name);
        Collider collider = go.GetComponent<Collider>();
        // activeInHierarchy is false when any parent is hidden. A collider that exists but is
        // disabled also refuses the tap.
        if (!go.activeInHierarchy || collider == null || !collider.enabled)
        {
            output.WriteLine(name + " can't be tapped now");
            return null;
        }
        return go;
    }

    // A enters B's trigger: both get OnTriggerEnter with the other's collider.
    static void Hit(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // Both objects must be active and both must have an enabled collider. If either fails,
        // neither gets a message.
        if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled)
        {
            output.WriteLine("no contact");
            return;
        }
        // A receives B's collider first, then B receives A's.
        a.SendMessage("OnTriggerEnter", cb);
        b.SendMessage("OnTriggerEnter", ca);
    }

    /// <summary>
    /// Builds one line: name, active state, position and scale, then one group per component the
    /// object has, in a fixed order. A label with a sprite, for example, adds its colour, depth,
    /// text and sprite name.
    /// </summary>
    public static string Show(GameObject go)
    {
        var s = new System.Text.StringBuilder(go.name);
        s.Append(go.activeInHierarchy ? " active" : " inactive");
        s.Append(" position " + go.transform.position + " scale " + go.transform.localScale);
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null) s.Append(" colour " + widget.color + " depth " + widget.depth);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) s.Append(" text \"" + label.text + "\"");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null) s.Append(" sprite " + sprite.spriteName);
        UI2DSprite sprite2D = go.GetComponent<UI2DSprite>();
        if (sprite2D != null) s.Append(" sprite2D " + sprite2D.sprite2D + " fill " + sprite2D.fillAmount);
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null) s.Append(" texture " + texture.mainTexture + " fill " + texture.fillAmount);
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null) s.Append(" alpha " + panel.alpha);
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null) s.Append(" value " + slider.value);
        UIGrid grid = go.GetComponent<UIGrid>();
        if (grid != null) s.Append(" cellWidth " + grid.cellWidth);
        UICenterOnChild center = go.GetComponent<UICenterOnChild>();
        // The centred child is shown only when one is set.
        if (center != null && center.centeredObject != null) s.Append(" centred " + center.centeredObject.name);
        Collider collider = go.GetComponent<Collider>();
        if (collider != null) s.Append(" collider " + (collider.enabled ? "on" : "off"));
        Rigidbody body = go.GetComponent<Rigidbody>();
        // " kinematic" is appended only when isKinematic is true.
        if (body != null) s.Append(" velocity " + body.velocity + " angular " + body.angularVelocity + (body.isKinematic ? " kinematic" : ""));
        Animator animator = go.GetComponent<Animator>();
        // Only the Animator's Go, TiltLeft and TiltRight bools are read.
        if (animator != null) s.Append(" Go " + animator.GetBool("Go") + " TiltLeft " + animator.GetBool("TiltLeft") + " TiltRight " + animator.GetBool("TiltRight"));
        Animation animation = go.GetComponent<Animation>();
        if (animation != null) s.Append(" animation " + (animation.isPlaying ? "playing" : "stopped"));
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null) s.Append(" volume " + audio.volume + " pitch " + audio.pitch + (audio.mute ? " muted" : ""));
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) s.Append(" orthographicSize " + camera.orthographicSize);
        return s.ToString();
    }
}
