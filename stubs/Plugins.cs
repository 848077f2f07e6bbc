// Stand-ins for Unity's packages, ad banner and share plugin: they keep state or print what they are asked.
using System;
using System.Collections;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	/// <summary>
	/// Commit only prints the text here; tk2d's Commit rebuilds the mesh.
	/// </summary>
	public void Commit(){ Console.WriteLine(text); }
}

public class tk2dSprite : MonoBehaviour { public bool FlipX; }

public class tk2dSpriteAnimator : MonoBehaviour { public void Play(){ Console.WriteLine("animate"); } }

public class tk2dUIToggleButton : MonoBehaviour { public bool IsOn; }

public class FingerDownEvent {
	public GameObject Selection;
	public Vector2 Position;
}

public class BlurEffect : MonoBehaviour {
	public int iterations;
	public float blurSpread;
}

public static class AudioController {
	public static void Play(string name){ Console.WriteLine("sound " + name); }
	public static void PlayMusic(string name){ Console.WriteLine("music " + name); }
	public static void StopMusic(){ Console.WriteLine("music stopped"); }
	public static void SetCategoryVolume(string category, float volume){ Console.WriteLine($"volume {category} {volume}"); }
}

public static class iTween {
	public static Hashtable Hash(params object[] args){
		Hashtable hash = new();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	/// <summary>
	/// ValueTo sends every intermediate value and then the final one within this call, where iTween
	/// spreads them over frames.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args){
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]), time = Convert.ToSingle(args["time"]);
		for(float t = Time.deltaTime; t < time; t += Time.deltaTime) target.SendMessage((string)args["onupdate"], from + (to - from) * t / time);
		target.SendMessage((string)args["onupdate"], to);
	}
}

public enum DockSide { Top, Bottom }

public static class AdsController {
	public static void ShowBanner(DockSide side){ Console.WriteLine("banner " + side); }
	public static void HideBanner(){ Console.WriteLine("banner hidden"); }
}

public class PluginsHelper {
	public static PluginsHelper GetPlugin() => new();
	public void SocialShare(int platform, string content, string url, string noAccount, string setting, string ok){ Console.WriteLine($"share {platform}: {content} {url}"); }
	public void LogEvent(string name, string value){ Console.WriteLine($"event {name} {value}"); }
}
