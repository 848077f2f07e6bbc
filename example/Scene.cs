// The host's part: builds the scene and runs a frame a typed line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene {
	public Dictionary<string, GameObject> objects = new();
	public GameObject soap;
	public SoapBubble bubble;

	/// <summary>
	/// Reuses an existing name, so the active flag counts only when the object is first made.
	/// </summary>
	private GameObject Make(string name, bool active = true){
		if(!objects.ContainsKey(name)) objects[name] = new GameObject(name){ activeSelf = active };
		return objects[name];
	}

	/// <summary>
	/// Repeated Add calls with one name stack components on one object.
	/// </summary>
	private T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

	public Scene(){
		Camera.main = Add<Camera>("Camera");
		Add<BlurEffect>("Camera").enabled = false;
		MoviePlayer movie = Add<MoviePlayer>("Movie");
		movie.m_movies = new[]{ new MovieTexture{ name = "anime.ogg" }, new MovieTexture{ name = "ed.ogg" } };
		// Kinematic at first, so Frame does not move the soap.
		Add<Rigidbody2D>("SoapBall").isKinematic = true;
		bubble = movie.Soap = Add<SoapBubble>("SoapBall");
		soap = bubble.gameObject;
		bubble.hitText = Add<tk2dTextMesh>("HitText");
		bubble.highText = Add<tk2dTextMesh>("HighText");
		// Made inactive first, since the next Add reuses it and would otherwise leave it active.
		Make("NewScore", false);
		bubble.newScore = Add<tk2dSprite>("NewScore");
		bubble.BG = Add<tk2dSprite>("BG");
		Add<ScreenFitter>("BG");
		bubble.HightLight = Add<tk2dSprite>("HightLight");
		bubble.MusicChange = Add<tk2dUIToggleButton>("BtnMusic");
		bubble.SoundChange = Add<tk2dUIToggleButton>("BtnSound");
		Add<tk2dSprite>("Victim");
		bubble.Victim = Add<tk2dSpriteAnimator>("Victim");
		Add<Victim>("Victim").Bubble = soap;
		Add<JavaScriptHelper>("Victim");
		bubble.ScoreLayer = Make("ScoreLayer", false);
		Add<tk2dTextMesh>("ScoreLayer");
		Add<AnimatedScore>("ScoreLayer");
		bubble.ClickStart = Make("ClickStart", false);
		bubble.btnSkip = Make("BtnSkip");
		Make("WallBottom");
		// Awake is sent by hand once all references are set; MoviePlayer's goes first, so Inst is
		// set and the movie object inactive before the soap's Awake runs.
		movie.gameObject.SendMessage("Awake");
		soap.SendMessage("Awake");
	}

	/// <summary>
	/// Commands are "tap NAME X Y", "hit NAME", "toggle NAME METHOD" (which flips the button, then
	/// sends METHOD with it) or "OBJECT METHOD [ARG]"; an empty line only runs the frame that every
	/// line ends with.
	/// </summary>
	public void Line(string line){
		string[] w = line.Split(' ');
		// Unknown names give a null Selection here, while hit and toggle throw on them.
		if(w[0] == "tap") soap.SendMessage("OnFingerDown", new FingerDownEvent{ Selection = objects.GetValueOrDefault(w[1]), Position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) });
		else if(w[0] == "hit") soap.SendMessage("OnCollisionEnter2D", new Collision2D{ gameObject = objects[w[1]] });
		else if(w[0] == "toggle"){
			tk2dUIToggleButton button = objects[w[1]].GetComponent<tk2dUIToggleButton>();
			button.IsOn = !button.IsOn;
			soap.SendMessage(w[2], button);
		}
		else if(line != "") objects[w[0]].SendMessage(w[1], w.Length > 2 ? w[2] : null);
		Frame();
	}

	/// <summary>
	/// For example, a velocity of (0, 80) lifts a non-kinematic soap 80/60 ≈ 1.33 units per frame.
	/// </summary>
	private void Frame(){
		Rigidbody2D body = bubble.rigidbody2D;
		if(!body.isKinematic) soap.transform.position = (Vector2)soap.transform.position + body.velocity * Time.deltaTime;
		// The query is deferred: each object is tested when the loop reaches it, and the list is
		// tested again for the printed names after all Updates.
		IEnumerable<GameObject> active = objects.Values.Where(o => o.activeSelf);
		foreach(GameObject o in active) o.SendMessage("Update");
		BlurEffect blur = Camera.main.GetComponent<BlurEffect>();
		Transform victim = bubble.Victim.transform;
		Console.WriteLine($"{bubble.hitText.text} best {bubble.highText.text} soap {(Vector2)soap.transform.position} {body.velocity} victim {victim.position.x:0.##} {victim.GetComponent<tk2dSprite>().FlipX} bg {bubble.BG.transform.position.y:0.##} blur {blur.enabled} {blur.iterations} {blur.blurSpread} {string.Join(",", active.Select(o => o.name))}");
	}

	public static void Main(){
		Scene scene = new Scene();
		for(string line; (line = Console.ReadLine()) != null;){
			// GetBaseException unwraps the TargetInvocationException added by reflective
			// SendMessage, and the loop goes on.
			try{ scene.Line(line); }
			catch(Exception e){ Console.WriteLine(e.GetBaseException()); }
		}
	}
}
