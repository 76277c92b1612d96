// The host's part: builds the scene the scripts expect, as the scene file would, and plays the inputs it reads.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // A new start: fresh scene, static flags at their defaults
        Engine.Reset();
        // Without clearing both static flags, a second Run in the same process would start in
        // whatever view and looping state the previous run left behind.
        Switch3DController._3DViewActive = false;
        Switch3DController.viewLoopingActive = false;

        GameObject camera = new GameObject { name = "Main Camera", tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        GameObject ground = new GameObject { name = "Ground" };
        // A unit box scaled to 10 x 1 x 10 and centred at y = -0.5 has its top face at y = 0,
        // spanning 0 to 10 in both x and z.
        ground.transform.position = new Vector3(5, -0.5f, 5);
        ground.transform.localScale = new Vector3(10, 1, 10);
        ground.AddComponent<BoxCollider>();
        new GameObject { name = "NodeParent" };
        GameObject cube = new GameObject { name = "Cube", tag = "Node" };
        cube.AddComponent<BoxCollider>();
        cube.AddComponent<Animator>();
        Engine.scene.Remove(cube); // a prefab is an asset
        GameObject game = new GameObject { name = "Game" };
        Switch3DController switcher = game.AddComponent<Switch3DController>();
        game.AddComponent<InstanciateObjectOnClick>().prefab = cube;
        Button view = MakeButton("ViewButton", switcher.FlipTheSwitch, "2D-view ACTIVE");
        view.gameObject.AddComponent<ViewButtonController>();
        Button loop = MakeButton("LoopButton", switcher.setLooping, "Looping: OFF");
        loop.gameObject.AddComponent<LoopButtonController>();

        // One frame runs before any input is read, so the scene has already updated once when the
        // first command arrives.
        Engine.Frame();
        for (string line; (line = input.ReadLine()) != null;)
        {
            // Empty entries are dropped, so extra spaces are harmless; a blank line leaves w empty
            // and falls to the help text.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x = 0, y = 0;
            switch (w.Length > 0 ? w[0] : "")
            {
                // A down command needs exactly two numbers; anything else falls through to the
                // help text instead of pressing.
                case "down" when w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y):
                    Input.mousePosition = new Vector3(x, y, 0);
                    Input.SetMouseButton(true);
                    Engine.Frame();
                    break;
                case "up":
                    Input.SetMouseButton(false);
                    Engine.Frame();
                    break;
                // Runs round(seconds / step) frames: with a step of s, wait 1 runs round(1/s)
                // frames, and a wait under half a step or a negative one runs none.
                case "wait" when w.Length == 2 && float.TryParse(w[1], out x):
                    for (int i = (int)Math.Round(x / Engine.step); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                // View and loop clicks invoke the listeners directly and advance no frame.
                case "view":
                    view.onClick.Invoke();
                    break;
                case "loop":
                    loop.onClick.Invoke();
                    break;
                default:
                    Console.WriteLine("Inputs: down X Y, up, wait SECONDS, view, loop");
                    break;
            }
        }
        Print(GameObject.Find("NodeParent").transform, "");
        Console.WriteLine(view.GetComponentInChildren<Text>().text);
        Console.WriteLine(loop.GetComponentInChildren<Text>().text);
    }

    /// <summary>
    /// The label lives on a child named Text, which is how the final
    /// GetComponentInChildren&lt;Text&gt; calls read it.
    /// </summary>
    static Button MakeButton(string name, UnityAction click, string label)
    {
        Button button = new GameObject { name = name }.AddComponent<Button>();
        button.onClick.AddListener(click);
        GameObject text = new GameObject { name = "Text" };
        text.transform.parent = button.transform;
        text.AddComponent<Text>().text = label;
        return button;
    }

    /// <summary>
    /// Prints depth-first, indenting two spaces per level, and adds the world position only for
    /// objects tagged Node.
    /// </summary>
    static void Print(Transform t, string indent)
    {
        Console.WriteLine(indent + t.name + (t.tag == "Node" ? " " + t.position : ""));
        foreach (Transform child in t)
        {
            Print(child, indent + "  ");
        }
    }
}
