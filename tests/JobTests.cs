using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// One class: the scene and the console are shared, so the tests run one at a time
public class JobTests
{
    static string Run(string input)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new StringReader(input));
        return output.ToString();
    }

    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    [Fact]
    public void HoldPlacesCubesFromNodeParentToTower()
    {
        // On the ground: a cube 0.5 above it, under NodeParent
        Assert.Contains("NodeParent\n  Cube(Clone) (1, 0.5, 1)\n2D", Run("down 100 100\nwait 0.2\nup"));
        // Then on that loose cube a tower takes both, then on the tower's cube the new one joins it
        Assert.Contains("NodeParent\n  Tower\n    Cube(Clone) (1, 1.5, 1)\n    Cube(Clone) (1, 0.5, 1)\n    Cube(Clone) (1, 2.5, 1)\n2D",
            Run("down 100 100\nwait 0.65\nup"));
    }

    [Fact]
    public void HoldTiming()
    {
        // A tap places none; one more every 0.2 s while held
        Assert.Equal(0, Count(Run("down 100 100\nwait 0.15\nup\ndown 100 100\nup"), "Cube(Clone)"));
        Assert.Equal(5, Count(Run("down 100 100\nwait 1.05\nup\nwait 1"), "Cube(Clone)"));
    }

    [Fact]
    public void NothingPlacedIn3DView()
    {
        Assert.Contains("NodeParent\n3D", Run("view\ndown 100 100\nwait 1\nup"));
    }

    [Fact]
    public void ViewSwitchRotatesNodesAndCamera()
    {
        // A loose cube, then a two-cube tower
        string output = Run("down 100 100\nwait 0.2\nup\ndown 300 300\nwait 0.4\nup\nview\nview");
        Assert.Equal(3, Count(output, "Cube(Clone) plays RotateX-90"));
        Assert.Equal(3, Count(output, "Cube(Clone) plays RotateX90"));
        Assert.Equal(2, Count(output, "Aantal Nodes: 3"));
        Assert.Contains("3D view is now active\nCube", output);
        Assert.Contains("Main Camera plays CameraSwitch3D", output);
        Assert.Contains("Main Camera plays CameraSwitch2D", output);
    }

    [Fact]
    public void LoopFlipsEveryTwoSecondsUntilOff()
    {
        Assert.Equal(1, Count(Run("loop"), "Switch activated"));
        string output = Run("loop\nwait 4\nloop\nwait 6");
        Assert.Equal(3, Count(output, "Switch activated"));
        // Off and on within 2 s: one loop only
        Assert.Equal(3, Count(Run("loop\nwait 1\nloop\nloop\nwait 2.5"), "Switch activated"));
    }

    [Fact]
    public void ViewButtonLabel()
    {
        Assert.EndsWith("3D-view ACTIVE\nLooping: OFF\n", Run("view"));
        Assert.EndsWith("_3DViewActive == false\nNodeParent\n2D-view ACTIVE\nLooping: OFF\n", Run("view\nview"));
    }

    [Fact]
    public void LoopButtonLabel()
    {
        Assert.EndsWith("Looping: ON\n", Run("loop"));
        Assert.EndsWith("viewLoopingActive == false\nNodeParent\n2D-view ACTIVE\nLooping: OFF\n", Run("loop\nloop"));
    }
}
