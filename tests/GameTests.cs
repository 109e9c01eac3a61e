using UnityEngine;
using Xunit;

// The stand-in keeps its state in statics: one class, so the tests run one at a time.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; the scene is not
    /// reset here, since the test's own Lay does that.
    /// </summary>
    public GameTests() => (Input.values, Application.quit) = (new(), false);

    /// <summary>
    /// Returns the state from the last line, or Lay's state if there are no lines; with a null
    /// level and no lines it returns null.
    /// </summary>
    static string Walk(string level, params string[] lines)
    {
        var state = level == null ? null : Host.Lay(level);
        foreach (var line in lines)
            state = Host.Run(line);
        return state;
    }

    static void Shows(string state, params string[] lines)
    {
        foreach (var line in lines)
            Assert.Contains(line, state);
    }

    /// <summary>
    /// Splitting on the word gives one more piece than it has matches, e.g. "a solid b solid"
    /// splits into 3 pieces, so the count is 2.
    /// </summary>
    static int Count(string state, string word) => state.Split(word).Length - 1;

    [Fact]
    public void MenuMusicPlaysAtStart() => Shows(Host.Lay("Scene_0"), "menu_sound: playing");

    [Fact]
    public void ButtonGrowsUnderTheMouse()
    {
        Shows(Walk("Scene_0", "hover NewGame"), "NewGame: scale (1.2, 1.0, 1.2)");
        // After leave, NewGame has nothing left to print, so its scale is back to one.
        Assert.DoesNotContain("NewGame:", Host.Run("leave NewGame"));
    }

    [Fact]
    public void NewGameClicksStopsTheMusicAndLoadsTheTunnel() =>
        Assert.StartsWith("level Scene_0\nsfx: playing\nlevel Scene_1\n", Walk("Scene_0", "click NewGame"));

    [Fact]
    public void QuitButtonQuits() =>
        Assert.Equal("level Scene_0\nmenu_sound: playing\napplication quit", Walk("Scene_0", "click Quit"));

    [Fact]
    public void LevelStartPlacesTheSphereAndHidesTheFruit()
    {
        Shows(Host.Lay("Scene_1"), "Sphere: at (2.0, 1.0, 5.0)", "mela: hidden", "limone: hidden", "mirtillo: hidden", "avocado: hidden");
        Assert.True(GameObject.Find("MainCamera").GetComponent<Movimento>().isCamera);
        Assert.False(GameObject.Find("Player").GetComponent<Movimento>().isCamera);
    }

    [Fact]
    public void WalkingMovesPlayerAndCameraAndJumps()
    {
        // The camera starts at z = -8 and gains the same 5.9 as the player, so it stays 8 behind;
        // one more frame with Jump lifts the player to y = 0.2.
        Shows(Walk("Scene_1", "key Vertical 1", "frames 50"), "Player: at (0.0, 0.0, 5.9)", "MainCamera: at (0.0, 0.0, -2.1)");
        Shows(Walk(null, "key Jump 1", "frames 1"), "Player: at (0.0, 0.2, 6.0)");
    }

    [Fact]
    public void CornersTurnTheTunnelAndKeepTheCameraBehind()
    {
        // The corner moves the player 1 along z and sets the camera 8 to the -x side facing +x;
        // the corner is then solid, so triggering it again is refused. After corner 2 the camera
        // sits 8 behind along -z.
        Shows(Walk("Scene_1", "key Vertical 1", "frames 50", "trigger ChangeDirection_1"), "ChangeDirection_1: solid",
            "Player: at (0.0, 0.0, 6.9)", "MainCamera: at (-8.0, 0.0, 5.9), facing (1.0, 0.0, 0.0)");
        Assert.Equal("ChangeDirection_1 is solid", Host.Run("trigger ChangeDirection_1"));
        Shows(Host.Run("frames 50"), "Player: at (6.0, 0.0, 6.9)", "MainCamera: at (-2.0, 0.0, 5.9)");
        Shows(Host.Run("trigger ChangeDirection_2"), "ChangeDirection_2: solid",
            "Player: at (6.0, 0.0, 5.9)", "MainCamera: at (6.0, 0.0, 13.9), facing (0.0, 0.0, -1.0)");
        Shows(Host.Run("frames 50"), "Player: at (6.0, 0.0, -0.1)", "MainCamera: at (6.0, 0.0, 7.9)");
    }

    [Theory]
    [InlineData("Red", "mela", "appleSound", "1.000, 0.000, 0.000")]
    [InlineData("Green", "avocado", "avocadoSound", "0.000, 1.000, 0.000")]
    [InlineData("Yellow", "limone", "lemonSound", "1.000, 0.920, 0.016")]
    [InlineData("Blue", "mirtillo", "blueberrySound", "0.000, 0.000, 1.000")]
    public void ZoneColoursTheLightsShowsItsFruitAndOpensItsDoor(string colour, string fruit, string sound, string rgb)
    {
        var state = Walk("Scene_1", "trigger Zone-" + colour);
        // All 13 lights take the zone's colour, and only the other three doors are solid.
        Assert.Equal((13, 3), (Count(state, $": light RGBA({rgb}, 1.000)"), Count(state, "Door: solid")));
        Shows(state, "Sphere: hidden", sound + ": playing");
        Assert.DoesNotContain(fruit + ":", state);
        Assert.DoesNotContain(colour + "Door", state);
    }

    [Fact]
    public void ExitReturnsToTheMenu() =>
        Assert.EndsWith("level Scene_0\nmenu_sound: playing", Walk("Scene_1", "trigger Exit"));

    [Fact]
    public void IsGoBackWinsOverFlipDirection()
    {
        Host.Lay("Scene_1");
        var script = GameObject.Find("Player").GetComponent<Movimento>();
        // With both flags on, walking forward ends at z = -5.9, the plain walk's distance but
        // backwards.
        script.flipDirection = script.isGoBack = true;
        Shows(Walk(null, "key Vertical 1", "frames 50"), "Player: at (0.0, 0.0, -5.9)");
    }

    [Fact]
    public void JumpIsReadOnlyWhileGrounded() =>
        Assert.DoesNotContain("Player: at", Walk("Scene_1", "key Jump 1", "frames 1"));

    [Fact]
    public void EachZoneHidesTheLastOnesFruitAndDoorAndOtherTriggersStopOnlyTheSounds()
    {
        Host.Lay("Scene_1");
        foreach (var colour in new[] { "Red", "Green", "Yellow", "Blue", "Red" })
        {
            var state = Host.Run("trigger Zone-" + colour);
            // Each time: Sphere and the three other fruits hidden, three doors solid, only the
            // zone's sound playing; Red comes twice to show a zone can be entered again.
            Assert.Equal((4, 3, 1), (Count(state, "hidden"), Count(state, "solid"), Count(state, "playing")));
        }
        var after = Host.Run("trigger RedDoor");
        // The open RedDoor only stops the sound; fruit, doors and the 13 red lights stay as they
        // were.
        Assert.Equal((4, 3, 0, 13), (Count(after, "hidden"), Count(after, "solid"), Count(after, "playing"), Count(after, "RGBA(1.000, 0.000")));
    }

    [Fact]
    public void LemonTurnsOnlyWhileFlipDirectionIsOff()
    {
        Walk("Scene_1", "trigger Zone-Yellow", "trigger ChangeDirection_1", "trigger Zone-Yellow");
        var lemon = GameObject.Find("limone").transform;
        // Forward (0, 0, 1) turned by the lemon's rotation points along +x after the first corner
        // and along -z after the second.
        Assert.Equal("(1.0, 0.0, 0.0)", lemon.TransformDirection(new Vector3(0, 0, 1)).ToString());
        Walk(null, "trigger ChangeDirection_2", "trigger Zone-Yellow");
        Assert.Equal("(0.0, 0.0, -1.0)", lemon.TransformDirection(new Vector3(0, 0, 1)).ToString());
    }
}
