// The example does the Unity host's part: it builds each scene's objects as its scene file would,
// runs the frames, feeds the mouse clicks typed to it and prints what the scene shows.
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Console = System.Console;
using Math = System.Math;
using Object = UnityEngine.Object;

// float.TryParse and the printed numbers follow the current culture; the invariant culture makes
// "click 2.5 3" parse and alphas print with a dot on every machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// This must come first: LoadScene only marks a scene pending when it has a builder, and otherwise
// writes an error and loads nothing.
Scenes.Register();
var start = args.Length > 0 ? args[0] : "Title";
if (!Scenes.Names.Contains(start))
{
    Console.WriteLine("Scenes: " + string.Join(", ", Scenes.Names));
    return 1;
}
// This only marks the scene pending; the RunFrame after it builds the scene, awakes it and runs
// Start and the first Update, so the first Show has something to print.
SceneManager.LoadScene(start);
Host.RunFrame();
Console.WriteLine("# wall  X block  W window  / \\ mirror  T target  G ghost shown  - | + light  * lit unit");
Console.Write(Scenes.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y))
    {
        // RunFrame clears the press at its end, so only the Update calls of the next frame see
        // this click.
        Input.PressMouse(x, y);
        Host.RunFrame();
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out var seconds))
    {
        Scenes.Wait(seconds);
    }
    else
    {
        Console.WriteLine("usage: click X Y | wait SECONDS");
        continue;
    }
    Console.Write(Scenes.Show());
}
return 0;

/// <summary>
/// Builds each scene's objects as its scene file would, and tells what the active scene shows.
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "Title", "GameScene", "GameSceneK", "Clear" };

    public static void Register()
    {
        SceneManager.Register("Title", Title);
        SceneManager.Register("GameScene", () => Game(false));
        SceneManager.Register("GameSceneK", () => Game(true));
        SceneManager.Register("Clear", () => new GameObject("ClearToTitle").AddComponent<ClearToTitle>());
    }

    /// <summary>
    /// Runs the frames of that many seconds.
    /// </summary>
    public static void Wait(float seconds)
    {
        // The frame count is the seconds divided by the fixed 1/60 s step, rounded: wait 0.6 runs
        // 36 frames, wait 0.15 runs 9, and wait 0.005 runs none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Host.RunFrame();
        }
    }

    /// <summary>
    /// Host skips Awake while a builder runs and awakes the root objects afterwards, so fields set
    /// after AddComponent are in place before any Awake runs.
    /// </summary>
    static void Title()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("TitleToMain").AddComponent<TitleToMain>();
        var fade = new GameObject("Fade");
        fade.AddComponent<Image>();
        fade.AddComponent<FadeOut>().fadeOut = 2;
        var lamp = new GameObject("Lamp").AddComponent<SwingLight>();
        lamp.centerPos = new Vector3(5, 2, 3);
        lamp.swingRange = new Vector3(1, 0, 0);
        lamp.swingTime = 2;
    }

    static void Game(bool kari)
    {
        var manager = new GameObject("MapManager");
        var mapData = manager.AddComponent<MapDataManager>();
        var units = manager.AddComponent<UnitUpdater>();
        var light = manager.AddComponent<LightUpdater>();
        Component create = kari ? manager.AddComponent<CreateMapManagerK>() : manager.AddComponent<CreateMapManager>();
        // Type.GetField with NonPublic finds no private field declared on a base type, so
        // mapDataManager must be declared on the added class itself; otherwise GetField returns
        // null and SetValue throws.
        create.GetType().GetField("mapDataManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(create, mapData);
        units.unitMap = new GameObject("unitMap");
        light.lightMap = new GameObject("lightMap");
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera casts straight down from its own height, taking screen x as world x and
        // screen y as world z, so "click 8 4" meets the unit box at x 8, z 4.
        camera.transform.position = new Vector3(0, 10, 0);
        camera.gameObject.AddComponent<UnitClickManager>().clickCamera = camera;

        var prefabs = new GameObject("Prefabs");
        // Under an inactive holder the templates are inactive in the hierarchy, so Host never
        // awakes or updates them, and Raycast and FindObjectOfType pass over them.
        prefabs.SetActive(false);
        units.wall = Prefab(prefabs, "wall");
        units.wall.AddComponent<Collider>();
        units.destructable = Unit<DestructableUnit>(prefabs, "block").gameObject;
        units.window = Unit<WindowUnit>(prefabs, "window").gameObject;
        var mirror = Unit<MirrorUnit>(prefabs, "mirror");
        mirror.rotateTime = 0.5f;
        mirror.rotateAngle = new Vector3(0, 90, 0);
        units.mirror = mirror.gameObject;
        var target = Unit<TargetUnit>(prefabs, "target");
        // Instantiate remaps public and serialized fields that point into the copied hierarchy, so
        // each placed target's frame and ghost are its own children.
        target.frame = Prefab(target.gameObject, "frame").AddComponent<Renderer>();
        target.ghost = Prefab(target.gameObject, "ghost");
        target.frameWithGhost = new Texture2D(1, 1);
        target.frameNoGhost = new Texture2D(1, 1);
        units.target = target.gameObject;
        light.horizontalLight = Prefab(prefabs, "horizontalLight");
        light.verticalLight = Prefab(prefabs, "verticalLight");
        light.leftDownLight = Prefab(prefabs, "leftDownLight");
        light.leftUpLight = Prefab(prefabs, "leftUpLight");
        light.rightDownLight = Prefab(prefabs, "rightDownLight");
        light.rightUpLight = Prefab(prefabs, "rightUpLight");
    }

    static GameObject Prefab(GameObject holder, string name)
    {
        var prefab = new GameObject(name);
        prefab.transform.parent = holder.transform;
        return prefab;
    }

    static T Unit<T>(GameObject holder, string name) where T : Component, new()
    {
        var unit = Prefab(holder, name);
        unit.AddComponent<Collider>();
        unit.AddComponent<Rigidbody>();
        return unit.AddComponent<T>();
    }

    /// <summary>
    /// The scene's name, then the board of a game scene, with the x of each column and the z of
    /// each row, or the overlay and lamp of the Title.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder(SceneManager.GetActiveScene().name).AppendLine();
        // Only the game scenes have a UnitUpdater, so Title and Clear print no board.
        var units = Object.FindObjectOfType<UnitUpdater>();
        if (units != null)
        {
            // Layer 0 holds the unit symbol and layer 1 the light mark, with char 0 meaning empty;
            // the row is 6 - z, so a unit at x 8, z 4 lands in board[2, 8].
            var board = new char[7, 11, 2];
            foreach (Transform unit in units.unitMap.transform)
            {
                board[6 - (int)unit.position.z, (int)unit.position.x, 0] = Symbol(unit.gameObject);
            }
            foreach (Transform piece in units.GetComponent<LightUpdater>().lightMap.transform)
            {
                ref char mark = ref board[6 - (int)piece.position.z, (int)piece.position.x, 1];
                // A horizontal piece on '|' or a vertical one on '-' makes '+'; a piece with any
                // other name, such as a diagonal, marks '*'.
                mark = piece.gameObject.name.StartsWith("horizontal") ? (mark == '|' ? '+' : '-') : piece.gameObject.name.StartsWith("vertical") ? (mark == '-' ? '+' : '|') : '*';
            }
            text.AppendLine("z\\x" + string.Concat(Enumerable.Range(0, 11).Select(x => $"{x,3}")));
            for (int row = 0; row < 7; row++)
            {
                text.Append($"{6 - row,3}");
                for (int column = 0; column < 11; column++)
                {
                    char unit = board[row, column, 0];
                    char mark = board[row, column, 1];
                    // A filled cell shows its symbol followed by '*' if any light piece shares the
                    // cell, so a lit block prints " X*".
                    text.Append(unit == 0 ? $" {(mark == 0 ? '.' : mark)} " : $" {unit}{(mark == 0 ? ' ' : '*')}");
                }
                text.AppendLine();
            }
        }
        var fade = Object.FindObjectOfType<FadeOut>();
        if (fade != null)
        {
            text.AppendLine($"overlay alpha {fade.GetComponent<Image>().color.a:0.###}, lamp at {Object.FindObjectOfType<SwingLight>().transform.position}");
        }
        return text.ToString();
    }

    static char Symbol(GameObject unit)
    {
        var mirror = unit.GetComponent<MirrorUnit>();
        var target = unit.GetComponent<TargetUnit>();
        if (mirror != null)
        {
            // Quarter turns decide the slant: y 0 or 180 prints '\', 90 or 270 prints '/', and a
            // mirror caught mid-turn takes the nearer quarter, 40 giving '\' and 50 giving '/'.
            return Math.Round(unit.transform.localEulerAngles.y / 90) % 2 == 0 ? '\\' : '/';
        }
        if (target != null)
        {
            return target.ghost.activeSelf ? 'G' : 'T';
        }
        return unit.GetComponent<DestructableUnit>() != null ? 'X' : unit.GetComponent<WindowUnit>() != null ? 'W' : '#';
    }
}
