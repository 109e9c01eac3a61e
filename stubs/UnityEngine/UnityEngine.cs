// A plain stand-in for the Unity engine, not the engine: only the members that the scripts in src/
// and the host in example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.FormattableString;
using Q = System.Numerics.Quaternion;

namespace UnityEngine;

public enum Space { World, Self }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    static float R(float v) => MathF.Round(v, 1) + 0f;
    public override string ToString() => Invariant($"({R(x):F1}, {R(y):F1}, {R(z):F1})");
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
    public static Color green => new(0, 1, 0, 1);
    public static Color blue => new(0, 0, 1, 1);
    public static Color yellow => new(1, 0.92f, 0.016f, 1);
    public override string ToString() => Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name, tag;
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> parts = new();

    public GameObject(string name, string tag = "Untagged")
    {
        (this.name, this.tag) = (name, tag);
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    /// <summary>
    /// Both finds here also return inactive objects, unlike Unity, where they return only active
    /// ones.
    /// </summary>
    public static GameObject Find(string name) => scene.Find(o => o.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.tag == tag);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        parts.Add(c);
        return c;
    }

    /// <summary>
    /// A component without the method is skipped silently, unlike Unity, which by default logs an
    /// error when nothing receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in parts.ToArray())
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, value == null ? null : new[] { value });
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    public Vector3 position { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Q rotation = Q.Identity;

    public void Translate(float x, float y, float z, Space relativeTo)
    {
        var v = new Vector3(x, y, z);
        position += relativeTo == Space.World ? v : TransformDirection(v);
    }

    public void Rotate(float x, float y, float z, Space relativeTo)
    {
        var d = MathF.PI / 180;
        var q = Q.CreateFromYawPitchRoll(y * d, x * d, z * d);
        rotation = relativeTo == Space.World ? q * rotation : rotation * q;
    }

    public Vector3 TransformDirection(Vector3 v)
    {
        var r = System.Numerics.Vector3.Transform(new(v.x, v.y, v.z), rotation);
        return new(r.X, r.Y, r.Z);
    }
}

public class Collider : Component { public bool isTrigger; }
public class BoxCollider : Collider { }
public class Light : Component { public Color color; }

public class CharacterController : Collider
{
    public bool isGrounded;

    // The only floor is the plane y = 0.
    public void Move(Vector3 motion)
    {
        var p = transform.position + motion;
        isGrounded = p.y < 0;
        if (isGrounded) p.y = 0;
        transform.position = p;
    }
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class Application
{
    public static string loadedLevelName = "";
    public static bool quit;

    public static void LoadLevel(string name)
    {
        // The scene is swapped at once, unlike Unity, which finishes loading a level only in the
        // next frame.
        GameObject.scene = new();
        loadedLevelName = name;
    }

    public static void Quit() => quit = true;
}

public static class Input
{
    public static Dictionary<string, float> values = new();
    public static float GetAxis(string axisName) => values.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
}

public static class Time { public static float deltaTime; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
