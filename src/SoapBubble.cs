/*
 * Runs one round of a tap-to-juggle game: the tagged object is a 2D physics ball whose hits are
 * counted, with an animated character kept under it, and touching the bottom wall ends the round.
 * Awake applies the stored audio settings and either plays the intro video or calls Restart, which
 * freezes the ball as kinematic and waits for a tap. The first tap after that goes through
 * StartPhysics to release the ball. The ball's collision with "WallBottom" starts ShowScore, which
 * blurs the screen, animates the score and keeps the best score in DataHelper.
 */
using UnityEngine;
using System.Collections;

public class SoapBubble : MonoBehaviour {
	private int hit = 0;
	public tk2dTextMesh hitText;
	public tk2dTextMesh highText;
	public tk2dSprite newScore;
	public Collider2D Ceiling;
	public Collider2D[] Wall;
	public tk2dSprite BG;
	public tk2dSprite HightLight;
	public tk2dSpriteAnimator Victim;

	public GameObject ScoreLayer;
	public GameObject ClickStart;
	public tk2dUIToggleButton  MusicChange;
	public tk2dUIToggleButton SoundChange;
	public GameObject btnSkip;

	private int   vblurIter = 5;
	private float vblurSpread = 1.2f;
	private float vBounciness = 0.6f;
	private float vMass = 2.4f;
	private float vGravity = 2.5f;

	private float vForce = 10.0f;
	private float vBaseForce = 45.0f;

	private float vBallScale = 0.95f;
	private float vCeilingBounciness = 0.6f;
	private float vWallBounciness = 0.7f;
	private float vTimeScale = 1.0f;


	private bool  waitForUserStart = false;
	private bool  toggleDebug      = false;
	
	private bool  CenterForced = false;
	/// <summary>
	/// Screens under 1500 pixels tall get a lighter final blur, with 4 iterations instead of 5.
	/// </summary>
	private void Awake(){
		Application.targetFrameRate = 300;
		if(Screen.height < 1500){
			vblurIter = 4; vblurSpread = 1.0f;
		}	

		SoundChange.IsOn = DataHelper.GetSoundEffect();
		MusicChange.IsOn = DataHelper.GetBgMusic();
		OnOffSound("Music",DataHelper.GetBgMusic());
		OnOffSound("SFX",DataHelper.GetSoundEffect());
		if(DataHelper.GetFirstPlayed()){
			btnSkip.SetActive(false);
			MoviePlayer.Inst.Play("anime.ogg");
		}
		// Once the skip flag is stored, the video is not played and play goes straight to the
		// waiting state.
		if(!DataHelper.GetSkipVideo()){		
		MoviePlayer.Inst.Play("anime.ogg");			
		}
		else{
			btnSkip.SetActive(false);
			Restart();
			
		}
	}

	private void Update(){
		// Resets the highlight's rotation every frame so it stays upright while the ball spins.
		HightLight.transform.eulerAngles = Vector3.zero;		
		// The character still sits at last frame's x, so this test compares it with the ball's new
		// x. If the ball moved right, the character is to its left and is flipped. The next line
		// then snaps it under the ball.
		if(Victim.transform.position.x < transform.position.x){
			Victim.GetComponent<tk2dSprite>().FlipX = true;
		}
		else{
			Victim.GetComponent<tk2dSprite>().FlipX = false;
		}
		Victim.transform.position = new Vector3(transform.position.x, Victim.transform.position.y, Victim.transform.position.z);
	}

	private void OnFingerDown(FingerDownEvent e){
		// Taps on nothing, or on objects whose names start with "Btn", are ignored in every state.
		if(e.Selection == null || e.Selection.name.StartsWith("Btn")) return;
		// While waiting, a tap anywhere else launches the ball straight up and counts as the first
		// hit.
		if(waitForUserStart){
			StartPhysics();
			rigidbody2D.AddForce(Vector2.up * 4000);
			SoapHit();
			return;
		}

		if(e.Selection == null || e.Selection.name != "SoapBall") return;

		
		// Velocity is cleared so each hit replaces the ball's motion instead of adding to it.
		rigidbody2D.velocity = Vector2.zero;
		
		
		Vector2 forceDirection = transform.position - Camera.main.ScreenToWorldPoint(e.Position);
				
		// Unless CenterForced is set, the force aims from the tap toward a point 1.2 units above
		// the ball's centre, which adds lift.
		if(!CenterForced) forceDirection = new Vector3(transform.position.x,transform.position.y + 1.2f,0) - Camera.main.ScreenToWorldPoint(e.Position);


		// A fixed push along the direction plus a part that grows with tap distance. A tap 2 units
		// straight below the aim point gives ((0,1)*45 + (0,2)*10)*100 = 6500 upward.
		rigidbody2D.AddForce((forceDirection.normalized * vBaseForce + forceDirection * vForce) * 100);
		
		Victim.Play();
		SoapHit();
	}
	
	private void SoapHit(){
		AudioController.Play ("SoapClick");
		hit ++;
		hitText.text = "Score:" + hit.ToString();
		hitText.Commit();
	}

	private void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.name == "WallBottom"){
			AudioController.Play("SoapCrash");
			transform.position = new Vector3(0,0,transform.position.z);
			// Making the ball kinematic freezes it at the origin until StartPhysics releases it
			// again.
			rigidbody2D.isKinematic = true;
			MoviePlayer.Inst.Play("ed.ogg");
			StartCoroutine(ShowScore());
		}
	}

	private IEnumerator ShowScore(){
		AdsController.ShowBanner(DockSide.Bottom);
		HightLight.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		BG.GetComponent<ScreenFitter>().UpdateDock(Fitter.Bottom, 6.5f);
		Victim.gameObject.SetActive(false);
		Camera.main.GetComponent<BlurEffect>().enabled = true;
		// Drives UpdateBlur from 0 to 1 over one second.
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",1,"time", 1f,"onupdate", "UpdateBlur","easetype", "linear"));
		AudioController.StopMusic();

		yield return new WaitForSeconds(1.0f);		
		ScoreLayer.SetActive(true);
		ScoreLayer.GetComponentInChildren<AnimatedScore>().StartAnimate(hit, 0.85f);
		AudioController.Play("score");
		// The stored best is raised only by a strictly higher score. The high-score label then
		// reads the updated value.
		if(hit>DataHelper.GetScore()){
			DataHelper.SetScore(hit);
			newScore.gameObject.SetActive(true);
		}
		else{
			newScore.gameObject.SetActive(false);
		}
		highText.text = DataHelper.GetScore().ToString();
	}

	private void UpdateBlur(float newValue){
		Camera.main.GetComponent<BlurEffect>().blurSpread = newValue * vblurSpread; 
		// The cast truncates. At 0.5 with 5 iterations, this gives 2.
		Camera.main.GetComponent<BlurEffect>().iterations = (int)(newValue * vblurIter);
	}

	public void Restart(){
		HightLight.gameObject.SetActive(true);
		hit = 0;
		hitText.text = "Score:" + hit.ToString();		 
		BG.GetComponent<ScreenFitter>().UpdateDock(Fitter.Top, -6.5f);
		Victim.gameObject.SetActive(true);
		Camera.main.GetComponent<BlurEffect>().enabled = false;
		AudioController.PlayMusic ("WashingMusic");
		// With this flag set, the next tap goes to the launch branch of OnFingerDown.
		waitForUserStart = true;
		ClickStart.SetActive(true);
		ScoreLayer.SetActive(false);
	}
	
	private void StartPhysics(){
		AdsController.HideBanner();
		ClickStart.SetActive(false);
		rigidbody2D.isKinematic = false;
		waitForUserStart = false;
	}
		
	private void SocialShare(){
		Debug.Log(hit);
		string socialUrl, content;
		int platform;
		// Simplified Chinese gets its own message and link. Every other language gets the English
		// text. The platform codes are passed through unchanged.
		if(TranslateHelper.language == SystemLanguage.ChineseSimplified){
			socialUrl = "https://itunes.apple.com/cn/app/drop-soap/id840612441";
			content = string.Format("为了节操，我在《捡肥皂》里坚持了{0}次，你也来试试!",hit);
			platform = 5;
		}
		else{
			socialUrl = "https://itunes.apple.com/us/app/drop-soap/id840612441";
			content = string.Format("Don't drop the soap,I got {0} hits in 'drop soap',how about you!",hit);
			platform = 0;
		}
		PluginsHelper.GetPlugin().SocialShare(platform, content, socialUrl,"Please add your account to the device's settings first!","Setting","OK");		
		PluginsHelper.GetPlugin().LogEvent("SocialShare","Score");
	}

	private void MusicToggle(tk2dUIToggleButton sender){
		OnOffSound("Music",sender.IsOn);
		DataHelper.SetBgMusic(sender.IsOn);
		// Music is restarted after every toggle, so turning it back on makes it audible again.
		AudioController.PlayMusic ("WashingMusic");
	}
	private void SoundToggle(tk2dUIToggleButton sender){
		OnOffSound("SFX",sender.IsOn);
		DataHelper.SetSoundEffect(sender.IsOn);
	}
	private void OnOffSound(string category,bool IsOn){
		// Each category is either fully on at volume 100 or muted at 0.
		if(IsOn){
			AudioController.SetCategoryVolume(category,100);
		}
		else{
			AudioController.SetCategoryVolume(category,0);
		}
	}
	private void SkipVideo(){
		// Persists the skip, so from then on Awake calls Restart instead of playing the video.
		DataHelper.SetSkipVideo();
		MoviePlayer.Inst.m_movieTexture.Stop();
		MoviePlayer.Inst.gameObject.SetActive(false);
		MoviePlayer.Inst.StopPlay();
	}
}
