/*
 * Shows a movie by activating its object and hides the object again once the movie stops playing;
 * only the end of anime.ogg restarts the soap through Soap.Restart.
 */
using UnityEngine;

public class MoviePlayer : MonoBehaviour {
	public static MoviePlayer Inst;
	public MovieTexture[] m_movies;
	public MovieTexture m_movieTexture;
	public SoapBubble Soap;

	private void Awake(){
		Inst = this;
		gameObject.SetActive(false);
	}

	private void Update(){
		if(!m_movieTexture.isPlaying) StopPlay();
	}

	public void Play(string file){
		// An unknown name gives null from Array.Find, so Play then throws.
		m_movieTexture = System.Array.Find(m_movies, m => m.name == file);
		gameObject.SetActive(true);
		m_movieTexture.Play();
	}

	public void StopPlay(){
		gameObject.SetActive(false);
		if(m_movieTexture.name == "anime.ogg") Soap.Restart();
	}
}
