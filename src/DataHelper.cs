/*
 * Stores score, music, sound, video-skip and first-launch flags in PlayerPrefs, keeping each
 * boolean as 1 or 0.
 */
using UnityEngine;

public static class DataHelper {
	public static int GetScore(){ return PlayerPrefs.GetInt("Score"); }
	public static void SetScore(int score){ PlayerPrefs.SetInt("Score", score); }
	/// <summary>
	/// Music and sound count as on when never set, while score defaults to 0 and skip-video to off.
	/// </summary>
	public static bool GetBgMusic(){ return PlayerPrefs.GetInt("BgMusic", 1) == 1; }
	public static void SetBgMusic(bool on){ PlayerPrefs.SetInt("BgMusic", on ? 1 : 0); }
	public static bool GetSoundEffect(){ return PlayerPrefs.GetInt("SoundEffect", 1) == 1; }
	public static void SetSoundEffect(bool on){ PlayerPrefs.SetInt("SoundEffect", on ? 1 : 0); }
	/// <summary>
	/// Once set this can only be switched on; nothing here sets it back to 0.
	/// </summary>
	public static bool GetSkipVideo(){ return PlayerPrefs.GetInt("SkipVideo") == 1; }
	public static void SetSkipVideo(){ PlayerPrefs.SetInt("SkipVideo", 1); }
	// True on the first launch only: asking records it.
	public static bool GetFirstPlayed(){
		bool first = PlayerPrefs.GetInt("Played") == 0;
		PlayerPrefs.SetInt("Played", 1);
		return first;
	}
}
