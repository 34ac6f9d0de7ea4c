/*
 * Drives the scenes that the example builds through Host, using only clicks, waits and single
 * frames, and reads the results back from the map data, the children of unitMap and lightMap,
 * ghost flags and the active scene name. Each helper that acts runs a frame, so the checks see
 * state after Update, coroutine steps and that frame's removals and loads. Loading clears every
 * live object, coroutine and pending removal, so each test gets a freshly built scene, though
 * Time.time keeps counting across tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MapDataManager;

/// <summary>
/// Plays the scenes that the example builds, clicking as a player does; the engine's state is
/// static, so these run one at a time in this one class.
/// </summary>
public class GameTests
{
    static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.RunFrame();
    }

    static void Click(float x, float z)
    {
        Input.PressMouse(x, z);
        Host.RunFrame();
    }

    /// <summary>
    /// Clone gives an independent array, so a saved snapshot stays as it was taken, whatever the
    /// game later writes into the array that GetMapData returns.
    /// </summary>
    static UNIT_CODE[,] Map() => (UNIT_CODE[,])Object.FindObjectOfType<MapDataManager>().GetMapData().Clone();

    /// <summary>
    /// The unit standing at screen point (x, z), or null.
    /// </summary>
    static GameObject Unit(int x, int z)
    {
        return Object.FindObjectOfType<UnitUpdater>().unitMap.transform.Cast<Transform>()
            .FirstOrDefault(t => t.position.x == x && t.position.z == z)?.gameObject;
    }

    /// <summary>
    /// The straight light pieces, as "horizontal x,z" or "vertical x,z".
    /// </summary>
    static List<string> Lights()
    {
        // Instantiate names its copies with a "(Clone)" suffix, so "horizontalLight(Clone)" at x
        // 8, z 4 reads "horizontal 8,4"; diagonal pieces are dropped and the list is sorted, so
        // two snapshots compare in order.
        return Object.FindObjectOfType<LightUpdater>().lightMap.transform.Cast<Transform>()
            .Select(t => $"{t.gameObject.name.Replace("Light(Clone)", "")} {t.position.x},{t.position.z}")
            .Where(s => s.StartsWith("horizontal") || s.StartsWith("vertical")).OrderBy(s => s).ToList();
    }

    /// <summary>
    /// Builds a map on the running GameScene and runs a frame so the old pieces are gone.
    /// </summary>
    static void CreateMap(params string[] map)
    {
        Object.FindObjectOfType<CreateMapManager>().CreateMap(map);
        Host.RunFrame();
    }

    static bool Ghost(int x, int z) => Unit(x, z).GetComponent<TargetUnit>().ghost.activeSelf;

    [Fact]
    public void GameSceneStartsWithMap1AndItsLight()
    {
        Load("GameScene");
        var names = new Dictionary<UNIT_TYPE, string>
        {
            { UNIT_TYPE.WALL, "wall" }, { UNIT_TYPE.DESTRUCTABLE, "block" }, { UNIT_TYPE.WINDOW, "window" },
            { UNIT_TYPE.MIRROR, "mirror" }, { UNIT_TYPE.TARGET, "target" }
        };
        for (int row = 0; row < 7; row++)
        {
            for (int column = 0; column < 11; column++)
            {
                // String row r of map1 stands for z 6 - r, so the expected unit for each character
                // is looked up through charToCode and then codeToPattern, and a blank cell expects
                // no unit at all.
                var type = codeToPattern[StringMap.charToCode[StringMap.map1[row][column]]].type;
                var unit = Unit(column, 6 - row);
                Assert.Equal(type == UNIT_TYPE.IS_BLANK ? null : names[type] + "(Clone)", unit?.name);
            }
        }
        var crossed = new[] { "1,5", "1,4", "5,5", "5,4", "4,3", "3,3", "2,3", "1,2", "1,1", "7,5", "6,4", "4,4", "3,4", "2,4" };
        Assert.Equal(crossed.OrderBy(s => s), Lights().Select(s => s.Split(' ')[1]).Distinct().OrderBy(s => s));
    }

    [Fact]
    public void ClickOnBlockBlanksItsCellAtOnceAndRemovesItLater()
    {
        Load("GameScene");
        Click(7, 4);
        Scenes.Wait(0.6f);
        Assert.DoesNotContain("horizontal 8,4", Lights());
        // Row 2, column 8 of the map is x 8, z 4: the cell blanks and light passes through it in
        // the click's own frame, while the block object is still there 9 frames later and gone 6
        // frames after that.
        Click(8, 4);
        Assert.Equal(UNIT_CODE.IS_BLANK, Map()[2, 8]);
        Assert.Contains("horizontal 8,4", Lights());
        Scenes.Wait(0.15f);
        Assert.NotNull(Unit(8, 4));
        Scenes.Wait(0.1f);
        Assert.Null(Unit(8, 4));
    }

    [Fact]
    public void ClickOnMirrorMakesItAWallWhileItTurnsThenTheOtherMirror()
    {
        Load("GameScene");
        Assert.Contains("horizontal 4,3", Lights());
        Click(5, 3);
        Click(5, 3); // dropped: the mirror is still turning
        // 0.4 s is 24 frames into a 0.5 s turn: the cell reads WALL and no light lies on either
        // side of it; 12 frames later it is a turned mirror and the pieces beyond it return.
        Scenes.Wait(0.4f);
        Assert.Equal(UNIT_CODE.WALL, Map()[3, 5]);
        Assert.DoesNotContain("horizontal 4,3", Lights());
        Assert.DoesNotContain("horizontal 6,3", Lights());
        Scenes.Wait(0.2f);
        Assert.Equal(UNIT_CODE.MIRROR_BACKSRASH, Map()[3, 5]);
        Assert.Contains("horizontal 6,3", Lights());
        Assert.Contains("vertical 9,1", Lights());
    }

    [Fact]
    public void LitTargetShowsItsGhostOnRelight()
    {
        Load("GameScene");
        Assert.False(Ghost(0, 4));
        Click(3, 1);
        Assert.True(Ghost(0, 4));
        Assert.False(Ghost(0, 1));
        Assert.False(Ghost(10, 2));
    }

    [Fact]
    public void ClearComesAboutOneAndAHalfSecondsAfterEveryTargetIsLit()
    {
        Load("GameScene");
        foreach (var (x, z) in new[] { (8, 4), (1, 3), (5, 3), (9, 3), (5, 2), (7, 1) })
        {
            Click(x, z);
        }
        Scenes.Wait(0.6f);
        Click(3, 1);
        var map = Map();
        var lights = Lights();
        // Clicks after every target is lit change neither the map nor the light. Counting from the
        // click at x 3, z 1, the scene is still GameScene after 79 frames (about 1.32 s) and is
        // Clear after 94 (about 1.57 s).
        Click(1, 3);
        Scenes.Wait(1.3f);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(map, Map());
        Assert.Equal(lights, Lights());
        Scenes.Wait(0.25f);
        Assert.Equal("Clear", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ClicksMoveFromTitleToGameAndFromClearToTitle()
    {
        Load("Title");
        // RunFrame processes a load asked for during Update before it returns, so the scene name
        // has already changed when Click returns.
        Click(0, 0);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Load("Clear");
        Click(0, 0);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // The scene's own changer is removed so that only the added one can react; the frame run
        // next carries out the removal and starts the new object.
        Object.Destroy(Object.FindObjectOfType<TitleToMain>().gameObject);
        new GameObject("TitleSceneChanger").AddComponent<TitleSceneChanger>();
        Host.RunFrame();
        Click(0, 0);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Load("Clear");
        Object.Destroy(Object.FindObjectOfType<ClearToTitle>().gameObject);
        new GameObject("ClearSceneChanger").AddComponent<ClearSceneChanger>();
        Host.RunFrame();
        Click(0, 0);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FadeOutStartsAtItsStepAndDoublesEachFrame()
    {
        Load("Title");
        Object.Destroy(Object.FindObjectOfType<TitleToMain>().gameObject);
        Host.RunFrame();
        var fade = Object.FindObjectOfType<FadeOut>();
        Click(0, 0);
        // Alpha is 0.005 times fadeOut after the click frame and 0.02 times fadeOut two frames on,
        // so it doubles each frame: with fadeOut 2 it goes 0.01, 0.02, 0.04.
        Assert.Equal(0.005 * fade.fadeOut, fade.GetComponent<Image>().color.a, 5);
        Host.RunFrame();
        Host.RunFrame();
        Assert.Equal(0.02 * fade.fadeOut, fade.GetComponent<Image>().color.a, 5);
    }

    [Fact]
    public void SwingLightFollowsTheSine()
    {
        Load("Title");
        Scenes.Wait(0.3f);
        var lamp = Object.FindObjectOfType<SwingLight>();
        // The expected value uses the same Time.time that the last Update used, so it holds
        // whatever time earlier tests left on the global frame count; NotEqual checks that the
        // lamp has left its centre.
        var expected = lamp.centerPos + lamp.swingRange * Mathf.Sin(Time.time * Mathf.PI * 2 / lamp.swingTime);
        Assert.Equal(expected.x, lamp.transform.position.x, 4);
        Assert.NotEqual(lamp.centerPos.x, lamp.transform.position.x);
    }

    [Fact]
    public void GameSceneKBuildsKariMap()
    {
        Load("GameSceneK");
        var map = Map();
        for (int row = 0; row < 7; row++)
        {
            for (int column = 0; column < 11; column++)
            {
                Assert.Equal(StringMapK.charToCode[StringMapK.kariMap[row][column]], map[row, column]);
            }
        }
    }

    [Fact]
    public void SetKariPlacesTheCodesPrefabAndNothingForBlank()
    {
        Load("GameScene");
        var units = Object.FindObjectOfType<UnitUpdater>();
        var kari = new GameObject("kari").AddComponent<MapUnit_Kari>();
        kari.target = units.target;
        var parent = new GameObject("parent").transform;
        // As asserted below, the vector (2, 0) puts the unit at x 0, z 4, and TARGET_RIGHT gives
        // it a y turn of -90; the blank code places nothing, which Assert.Single confirms.
        kari.SetKari(new Vector2Int(2, 0), UNIT_CODE.TARGET_RIGHT, parent);
        kari.SetKari(new Vector2Int(1, 1), UNIT_CODE.IS_BLANK, parent);
        var placed = Assert.Single(parent.Cast<Transform>());
        Assert.Equal("target(Clone)", placed.gameObject.name);
        Assert.Equal((0f, 4f, -90f), (placed.position.x, placed.position.z, placed.localEulerAngles.y));
    }

    [Fact]
    public void TargetHitFromTheWrongSideStopsTheRayAndIsNotCounted()
    {
        Load("GameScene");
        CreateMap("11111111111", "40A00000001", "10000000001", "10000000001", "10000000001", "10000000201", "11111111111");
        Click(8, 1);
        Assert.Equal(new[] { "horizontal 1,5" }, Lights());
        Assert.False(Ghost(2, 5));
        // 1.6 s is longer than the 1.5 s wait before a clear, so the target hit from the wrong
        // side was not counted.
        Scenes.Wait(1.6f);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MirrorsTurnRaysAndWindowsDoNotStopTheirOwn()
    {
        Load("GameScene");
        CreateMap("11111111111", "40700000803", "10007070001", "10800000701", "10008080001", "10000000001", "11115111111");
        var expected = new[]
        {
            "horizontal 1,5", "horizontal 1,3", "horizontal 9,5", "horizontal 9,3", "horizontal 5,2", "horizontal 5,4",
            "vertical 2,4", "vertical 8,4", "vertical 4,1", "vertical 6,3", "vertical 4,5"
        };
        Assert.Equal(expected.OrderBy(s => s), Lights());
    }

    [Fact]
    public void ClicksOnWallsAndWindowsChangeNothing()
    {
        Load("GameScene");
        var map = Map();
        var lights = Lights();
        Click(0, 6);
        Click(1, 6);
        Scenes.Wait(0.6f);
        Assert.Equal(map, Map());
        Assert.Equal(lights, Lights());
    }

    [Fact]
    public void MapCharacterOutsideTheTableThrows()
    {
        Load("GameScene");
        // The lookup throws KeyNotFoundException from within CreateMap, so the helper never
        // reaches its RunFrame.
        Assert.Throws<KeyNotFoundException>(() => CreateMap("1Z"));
    }
}
