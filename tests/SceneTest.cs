using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the example's scene on a common phone screen and keeps what is printed: the host
/// stand-in prints what a device or service would do.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected Scene scene;

    protected SceneTest()
    {
        Console.SetOut(output);
        Screen.SetResolution(1080, 1920, true);
        scene = new Scene();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Host.Unload();
    }
}
