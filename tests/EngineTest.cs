using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, as the engine is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with no saved values and time running.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    /// <summary>What the action prints.</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g.AddComponent<T>();
    }
}
