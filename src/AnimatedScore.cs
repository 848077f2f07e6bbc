/*
 * Counts the sibling text mesh up from 0 to a score over the given time, one step per frame,
 * ending on the exact score.
 */
using UnityEngine;
using System.Collections;

public class AnimatedScore : MonoBehaviour {
	public void StartAnimate(int score, float time){
		StartCoroutine(CountUp(score, time));
	}

	private IEnumerator CountUp(int score, float time){
		tk2dTextMesh scoreText = GetComponent<tk2dTextMesh>();
		for(float t = 0; t < time; t += Time.deltaTime){
			// The count truncates: a score of 10 at t = 0.25 with a time of 1 shows 2.
			scoreText.text = ((int)(score * t / time)).ToString();
			yield return null;
		}
		scoreText.text = score.ToString();
		scoreText.Commit();
	}
}
