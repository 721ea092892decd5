/*
 * Drives the scripts through Frame with the same word lines the console takes, and reads results
 * back by object name; Run feeds Main through the console instead. Expected numbers follow from
 * the typed frame lengths, with 0.02 s when a line names none.
 */
using TMPro;
using UnityEngine;
using Xunit;

// The stand-ins are shared statics, as in Unity: all tests stay in this one class, which runs them one at a time.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a newly built scene, which Find
    /// prefers over older ones.
    /// </summary>
    readonly Game game = new();
    Player Player => Game.Get<Player>("Player");
    Rigidbody2D Body => Game.Get<Rigidbody2D>("Player");
    ClockSecond Hand => Game.Get<ClockSecond>("ClockSecond");
    Color Colour => Game.Get<SpriteRenderer>("Player").color;
    string Text(string name) => Game.Get<TextMeshProUGUI>(name).text;
    static string Segments(NumberDisplay digit) => string.Concat(digit.numParts.Select(p => p.activeSelf ? 1 : 0));

    /// <summary>
    /// Main builds its own Game, whose objects Find then returns; empty entries are dropped.
    /// </summary>
    static string[] Run(string input)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Game.Main();
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void StartRunsAwakeAndStartThenOneFrameALineUntilEndOfInput()
    {
        Assert.NotNull(Game.Get<DigitalClock>("DigitalClock").secondNum0);
        Assert.Equal(1, Hand.secondSpeed);
        // lines[4] starts the second frame: 0.02 + 0.02 = 0.04 s, and the x velocity of 5 from d
        // has moved x by 0.10.
        var lines = Run("d\n\n");
        Assert.Equal(8, lines.Length);
        Assert.StartsWith("time 0.04 best 0.00 position (0.10, 0.00) velocity (5.00, 0.00) color (0, 1, 0)", lines[4]);
    }

    [Fact]
    public void KeysAAndDRunThePlayerFromTheNextFixedUpdate()
    {
        game.Frame("d");
        // The d reaches the velocity one frame later; +5 and then -5, each for 0.02 s, leave x at
        // 0.
        Assert.Equal(0, Body.velocity.x);
        game.Frame("a");
        Assert.Equal(5, Body.velocity.x, 4);
        game.Frame("");
        Assert.Equal(-5, Body.velocity.x, 4);
        Assert.Equal(0, Player.transform.position.x, 4);
    }

    [Fact]
    public void WJumpsFromTheGroundThenOnceInTheAir()
    {
        game.Frame("w");
        Assert.Equal(0, Body.velocity.y);
        game.Frame("Ground");
        for (int jump = 0; jump < 3; jump++)
        {
            // Zeroing the velocity isolates each press: on the ground two presses give 8 and the
            // third gives 0.
            Body.velocity = Vector2.zero;
            game.Frame("w");
            Assert.Equal(jump < 2 ? 8 : 0, Body.velocity.y);
        }
        // Leaving the ground after landing costs only the first jump.
        game.Frame("Ground");
        game.Frame("-Ground");
        Assert.False(Player.canJump);
        Assert.True(Player.canDoubleJump);
    }

    [Fact]
    public void SurviveTimeShowsTwoDecimals()
    {
        game.Frame("");
        game.Frame("1");
        Assert.Equal("1.02", Text("SurviveTime"));
    }

    [Fact]
    public void EMakesThePlayerUnbeatableForAWhileUntilTheHandSpeedIsCapped()
    {
        game.Frame("e");
        Assert.Equal(new Color(1, 1, 0), Colour);
        Assert.Equal(2, Hand.secondSpeed);
        // While unbeatable, Spike and Saw don't end the run, so 0.02 + 2.9 = 2.92 s holds.
        game.Frame("2.9 Spike Saw");
        Assert.Equal("2.92", Text("SurviveTime"));
        // 2.9 + 0.1 reaches the unbeatbleTime of 3 that Game sets.
        game.Frame("0.1");
        Assert.Equal(new Color(0, 1, 0), Colour);

        for (int press = 2; press <= 14; press++) game.Frame("e");
        Assert.True(Player.canUnbeatble);
        // The fifteenth press leaves the hand speed at 15 and canUnbeatble false until the Spike
        // reset restores it.
        game.Frame("e");
        Assert.Equal(15, Hand.secondSpeed);
        Assert.False(Player.canUnbeatble);
        game.Frame("4");
        game.Frame("e");
        Assert.Equal(new Color(0, 1, 0), Colour);
        game.Frame("Spike");
        Assert.True(Player.canUnbeatble);
    }

    [Fact]
    public void ADeadlyContactResetsTheRunAndKeepsTheBestTime()
    {
        game.Frame("e");
        // 0.02 + 3.98 + 0.02 + 0 = 4.02 s, past the 3 s of protection, so the spike resets the run
        // and 4.02 becomes the best time.
        game.Frame("3.98 d");
        game.Frame("");
        game.Frame("Spike 0");
        Assert.Equal(("0.00", "4.02"), (Text("SurviveTime"), Text("BestTimeNum")));
        Assert.Equal(new Vector3(0, 0, 0), Player.transform.position);
        Assert.Equal(Vector2.zero, Body.velocity);
        Assert.Equal((0f, 1), (Hand.transform.rotation.eulerAngles.z, Hand.secondSpeed));
        var clock = Game.Get<DigitalClock>("DigitalClock");
        Assert.Equal(0, clock.timer);
        Assert.Equal(("1110111", "0000000"), (Segments(clock.secondNum0), Segments(clock.secondNum1)));

        // 2 s doesn't beat 4.02; after Ground, which doesn't reset the run, 5 s does.
        game.Frame("2");
        game.Frame("Saw 0");
        Assert.Equal(("0.00", "4.02"), (Text("SurviveTime"), Text("BestTimeNum")));
        game.Frame("5");
        game.Frame("Ground 0");
        Assert.Equal("5.00", Text("SurviveTime"));
        game.Frame("Saw 0");
        Assert.Equal("5.00", Text("BestTimeNum"));
        // 10 s lights the tens digit, which the reset then blanks.
        game.Frame("10");
        game.Frame("Spike 0");
        Assert.Equal("0000000", Segments(clock.secondNum1));
    }

    [Fact]
    public void TheSecondHandTurnsSixDegreesASecondTimesItsSpeed()
    {
        game.Frame("1");
        game.Frame("e 0");
        game.Frame("1");
        // 1 s at speed 1 gives -6; the e in a zero-length frame raises the speed to 2, and 1 s
        // more gives -12.
        Assert.Equal(-18, Hand.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void TheDigitalClockShowsSecondsOnTwoDigitsAndWrapsAt100()
    {
        Assert.EndsWith("\n     _ \n    | |\n    |_|", game.Frame("0"));
        Assert.EndsWith("\n     _ \n  |  _|\n  | |_ ", game.Frame("12.5"));
        // 0 + 12.5 + 87 + 0.6 = 100.1 s, which shows as 00.
        game.Frame("87");
        game.Frame("0.6");
        Assert.EndsWith("\n _   _ \n| | | |\n|_| |_|", game.Frame("0"));
    }

    [Fact]
    public void NumberDisplayLightsTheSegmentsOfEachDigit()
    {
        var ones = Game.Get<DigitalClock>("DigitalClock").secondNum0;
        // lit[n] is the pattern for digit n, with segments in numParts order.
        var lit = new[] { "1110111", "0010010", "1011101", "1011011", "0111010", "1101011", "1101111", "1010010", "1111111", "1111011" };
        for (int second = 1; second <= 10; second++)
        {
            game.Frame("1");
            Assert.Equal(lit[second % 10], Segments(ones));
        }
        game.Frame("mouse0 0");
        Assert.Equal(lit[1], Segments(ones));
        game.Frame("0");
        // A segment switched off by hand isn't lit again by the next frame.
        ones.numParts[0].SetActive(false);
        game.Frame("0");
        Assert.Equal("0110111", Segments(ones));
        ones.ClearNumParts();
        Assert.Equal("0000000", Segments(ones));
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        // Only the escape frame's four lines print; Main stops before reading d.
        Assert.Equal(4, Run("escape\nd\n").Length);
    }
}
