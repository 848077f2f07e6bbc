/*
 * Exposes Application.systemLanguage as a static property.
 */
using UnityEngine;

public static class TranslateHelper {
	public static SystemLanguage language { get { return Application.systemLanguage; } }
}
