// Stand-in for the rest of the Unity engine that the scripts call (not the engine): time, saved
// values, scene requests, sound volume, logging, animation flags, terrain splat maps, the UI
// buttons and images, attributes, and the editor's property drawers. No renderer: gizmos are
// printed, rays are not drawn, and a scene request is kept, not loaded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Debug.Log("Gizmos.DrawCube " + center + " " + size + " " + color);
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Debug.Log("Gizmos.DrawWireCube " + center + " " + size + " " + color);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            // A name never set reads false without a word; Unity also logs a warning that the
            // parameter does not exist.
            bools.TryGetValue(name, out value);
            return value;
        }
    }

    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            // Any name plays and gives true, whereas Unity gives false when the component has no
            // clip of that name.
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            // Stays true until another Play, since nothing here ever ends a clip; in Unity it
            // turns false once the clip finishes.
            return playing == name;
        }
    }

    public class TrailRenderer : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    /// <summary>The splat map is stored [y, x, layer].</summary>
    public class TerrainData : Object
    {
        public int alphamapWidth;
        public int alphamapHeight;
        public int alphamapLayers;
        public Vector3 size;
        float[,,] alphamaps;

        float[,,] Alphamaps
        {
            get { return alphamaps ?? (alphamaps = new float[alphamapHeight, alphamapWidth, alphamapLayers]); }
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            float[,,] map = new float[height, width, alphamapLayers];
            Copy(Alphamaps, y, x, map, 0, 0, height, width);
            return map;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            Copy(map, 0, 0, Alphamaps, y, x, map.GetLength(0), map.GetLength(1));
        }

        static void Copy(float[,,] from, int fromY, int fromX, float[,,] to, int toY, int toX, int height, int width)
        {
            for (int i = 0; i < height; i++)
                for (int j = 0; j < width; j++)
                    for (int l = 0; l < from.GetLength(2); l++)
                        to[toY + i, toX + j, l] = from[fromY + i, fromX + j, l];
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class GUIContent
    {
        public string text;
    }

    public static class GUI
    {
        /// <summary>Where the host's part clicked; the button drawn over it takes the click.</summary>
        public static Vector2? click;

        public static bool Button(Rect position, string text)
        {
            bool clicked = click.HasValue && position.Contains(click.Value);
            if (clicked)
                click = null;
            return clicked;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Keeps the scene asked for; the host's part reads it.</summary>
    public static class SceneManager
    {
        public static string requestedScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            requestedScene = sceneBuildIndex.ToString();
        }

        public static void LoadScene(string sceneName)
        {
            requestedScene = sceneName;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>A tap reaches onClick only while the button is on screen and interactable.</summary>
        public void OnPointerClick()
        {
            if (gameObject.activeInHierarchy && interactable)
                onClick.Invoke();
        }
    }
}

namespace UnityEditor
{
    using UnityEngine;

    public class PropertyDrawer
    {
        public PropertyAttribute attribute;

        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CustomPropertyDrawer : Attribute
    {
        public CustomPropertyDrawer(Type type)
        {
        }
    }

    public class SerializedObject
    {
        public Object targetObject;

        public SerializedObject(Object obj)
        {
            targetObject = obj;
        }
    }

    public class SerializedProperty
    {
        public SerializedObject serializedObject;
    }
}
