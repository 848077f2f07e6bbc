// Stand-in for the Unity engine: a flat scene with no clock, renderer or physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y){ this.x = x; this.y = y; }
	public static Vector2 zero => new(0, 0);
	public static Vector2 up => new(0, 1);
	/// <summary>
	/// A zero vector gives NaN here, whereas Unity returns zero.
	/// </summary>
	public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public class Object { public string name; }

public class GameObject : Object {
	public List<Component> components = new();
	public bool activeSelf = true;
	public GameObject(string name){ this.name = name; AddComponent<Transform>(); }
	public Transform transform => GetComponent<Transform>();
	public T AddComponent<T>() where T : Component, new(){ T c = new T{ gameObject = this }; components.Add(c); return c; }
	public void SetActive(bool value){ activeSelf = value; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
	/// <summary>
	/// Looks only at this object, unlike Unity, which also searches child objects.
	/// </summary>
	public T GetComponentInChildren<T>() => GetComponent<T>();
	/// <summary>
	/// A missing receiver is skipped silently here, where Unity by default reports an error.
	/// </summary>
	public void SendMessage(string method, object arg = null){
		foreach(Component c in components){
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[]{ arg });
		}
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public bool active { get => gameObject.activeSelf; set => gameObject.SetActive(value); }
}

public class Transform : Component { public Vector3 position, eulerAngles; }

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour {
	public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
	/// <summary>
	/// Runs the routine to its end inside this call, unlike Unity, which resumes it once per frame
	/// or after each yielded wait.
	/// </summary>
	public void StartCoroutine(IEnumerator routine){ while(routine.MoveNext()); }
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public bool isKinematic;
	public void AddForce(Vector2 force){ velocity += force * 0.02f; }
}

public class Collider2D : Component {}

public class Collision2D { public GameObject gameObject; }

public class Camera : Behaviour {
	public static Camera main;
	public Vector3 ScreenToWorldPoint(Vector3 p) => new((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, p.z);
}

public static class Screen { public static int width = 640, height = 960; }

public enum SystemLanguage { English, ChineseSimplified }

public static class Application {
	public static int targetFrameRate;
	public static SystemLanguage systemLanguage => System.Globalization.CultureInfo.CurrentUICulture.Name == "zh-CN" ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
}

public static class Debug { public static void Log(object message){ Console.WriteLine(message); } }

public static class Time { public static float deltaTime = 1 / 60f; }

public class WaitForSeconds { public WaitForSeconds(float seconds){} }

public class MovieTexture : Object {
	public bool isPlaying;
	/// <summary>
	/// Play leaves isPlaying false, unlike Unity, where it becomes true while the movie plays.
	/// </summary>
	public void Play(){ Console.WriteLine("movie " + name); }
	public void Stop(){ isPlaying = false; }
}

public static class PlayerPrefs {
	public static string path = "PlayerPrefs.txt";
	static Dictionary<string, int> Load() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
	public static int GetInt(string key, int value = 0) => Load().TryGetValue(key, out int v) ? v : value;
	public static void SetInt(string key, int value){
		Dictionary<string, int> prefs = Load();
		prefs[key] = value;
		File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
	}
}
