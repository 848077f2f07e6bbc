/*
 * Moves its object's y to the top or bottom screen edge in world space plus an offset, keeping x
 * and z.
 */
using UnityEngine;

public enum Fitter { Top, Bottom }

public class ScreenFitter : MonoBehaviour {
	public void UpdateDock(Fitter dock, float offset){
		Vector3 edge = Camera.main.ScreenToWorldPoint(new Vector3(0, dock == Fitter.Top ? Screen.height : 0, 0));
		transform.position = new Vector3(transform.position.x, edge.y + offset, transform.position.z);
	}
}
