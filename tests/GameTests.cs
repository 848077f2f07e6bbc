/*
 * Drives a fresh Scene through typed lines and asserts on visibility, texts, velocity, blur and
 * printed output. Run makes a new Scene on each call while the prefs file persists, so a second
 * Run in one test acts as a later launch.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
	StringWriter output = new();
	Scene scene;

	public GameTests(){
		// Each test starts as a first launch with no saved prefs.
		File.Delete(PlayerPrefs.path);
		// The console is captured so that Assert.Matches can read what the stubs print.
		Console.SetOut(output);
	}

	void Run(params string[] lines){
		scene = new Scene();
		foreach(string line in lines) scene.Line(line);
	}

	bool Shown(string name) => scene.objects[name].activeSelf;

	SoapBubble Soap => scene.bubble;

	[Fact]
	public void Launch(){
		Run();
		Assert.True(Shown("Movie") && !Shown("BtnSkip") && !Shown("ClickStart"));
		// The toggle switches music off and saves it, so the Scene of the last Run starts with the
		// button off.
		Run("", "toggle BtnMusic MusicToggle");
		Assert.True(Shown("BtnSkip") && Shown("ClickStart"));
		Run("SoapBall SkipVideo");
		Run();
		Assert.True(Shown("ClickStart") && !Shown("Movie") && !Soap.MusicChange.IsOn);
	}

	[Fact]
	public void FirstTap(){
		Run("", "tap Nothing 0 0", "tap BtnMusic 0 0");
		Assert.True(Shown("ClickStart"));
		scene.Line("tap BG 0 0");
		Assert.False(Shown("ClickStart"));
		Assert.Equal("Score:1", Soap.hitText.text);
		Assert.Equal(new Vector2(0, 80), Soap.rigidbody2D.velocity);
	}

	[Fact]
	public void TapOnSoap(){
		Run("", "tap BG 0 0");
		// The world origin is screen point (320, 480) under the stub camera, so the taps land at
		// known offsets from the soap.
		Soap.transform.position = new Vector3();
		scene.Line("tap SoapBall 320 400");
		scene.Line("tap BG 320 300");
		Assert.Equal(new Vector2(0, 130), Soap.rigidbody2D.velocity);
		Assert.Equal("Score:2", Soap.hitText.text);
	}

	[Fact]
	public void Fall(){
		Run("", "tap BG 0 0", "hit WallBottom");
		Assert.Equal("1", Soap.ScoreLayer.GetComponent<tk2dTextMesh>().text);
		Assert.True(Shown("NewScore"));
		BlurEffect blur = Camera.main.GetComponent<BlurEffect>();
		Assert.True(blur.enabled && blur.iterations == 4 && blur.blurSpread == 1);
		// The same score comes again: the saved best of 1 stays, so the new-score badge stays
		// hidden.
		Run("", "tap BG 0 0", "hit WallBottom");
		Assert.False(Shown("NewScore"));
		Assert.Equal("1", Soap.highText.text);
	}

	[Fact]
	public void Restart(){
		Run("", "tap BG 0 0", "hit WallBottom", "SoapBall Restart");
		Assert.Equal("Score:0", Soap.hitText.text);
		// Precision 3 compares the values after rounding them to three decimals.
		Assert.Equal(-1.7, Soap.BG.transform.position.y, 3);
		Assert.True(Shown("ClickStart") && Shown("Victim") && !Shown("ScoreLayer"));
	}

	[Fact]
	public void SocialShare(){
		Run("", "tap BG 0 0", "SoapBall SocialShare");
		// zh-CN makes the stub report ChineseSimplified, and the finally block restores the
		// culture for the other tests.
		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
		try{ scene.Line("SoapBall SocialShare"); }
		finally{ CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture; }
		Assert.Matches("(?s)share 0: .*I got 1 hits.*share 5: .*1次", output.ToString());
	}

	[Fact]
	public void Toggles(){
		Run("toggle BtnMusic MusicToggle", "toggle BtnSound SoundToggle");
		// (?s) lets .* cross printed lines, so only the order of the three volume messages counts.
		Assert.Matches("(?s)volume Music 100.*volume Music 0.*volume SFX 0", output.ToString());
		Assert.False(DataHelper.GetBgMusic() || DataHelper.GetSoundEffect());
	}

	[Fact]
	public void Victim(){
		Run("", "tap BG 0 0", "tap SoapBall 300 500");
		Transform victim = Soap.Victim.transform;
		Assert.True(victim.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal(Soap.transform.position.x, victim.position.x);
	}

	[Fact]
	public void JavaScriptHelper(){
		Run("", "Victim DisableComponent tk2dSpriteAnimator");
		Assert.False(Shown("Victim"));
		scene.Line("Victim EnableComponent tk2dSpriteAnimator");
		Assert.True(Shown("Victim"));
		// ThrowsAny also accepts the TargetInvocationException that reflection wraps the error in.
		Assert.ThrowsAny<Exception>(() => scene.Line("Victim DisableComponent Nothing"));
	}
}
