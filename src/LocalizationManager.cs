using UnityEngine;
using LitJson;

/// <summary>
/// Singleton to manage the current language, loading, and providing assets.
/// </summary>
public class LocalizationManager : MonoBehaviour {
	static LocalizationManager ins;
	public static SystemLanguage _currentLanguage;
	/// <summary>
	/// Defaults to 1 and is overwritten by FindLangIndex when the singleton is created. It is also
	/// the folder name under Localization used by LoadAsset.
	/// </summary>
	public static int _currentLanguageId = 1;

	public static LocalizationManager Ins {
		get {
			// Unity's == null is also true for a destroyed component, for example after a scene
			// change. In that case a new GameObject and component are created and the language is
			// detected again.
			if(ins == null) {
				ins = (new GameObject("Singleton")).AddComponent<LocalizationManager>();
				_currentLanguage = Application.systemLanguage;
				_currentLanguageId = FindLangIndex (_currentLanguage);
			}
			return ins;
		}
	}

	// Remove reference to singleton when the application quits.
	public void OnApplicationQuit()
	{
		// Clearing the reference at quit stops Ins from returning a component that is being
		// destroyed.
		ins = null;
	}

	/// <summary>
	/// Loads a sprite from the Resources folder of the current language id,
	/// i.e. Localization/{languageId}/{assetName}.
	/// </summary>
	/// <returns>The loaded sprite. null if not found.</returns>
	/// <param name="assetName">Name of the asset.</param>
	public Sprite LoadAsset(string assetName) {
		// With id 1, assetName "btn" loads "Localization/1/btn". Returns null if the file is
		// missing or is not a Sprite.
		return Resources.Load("Localization/"+_currentLanguageId.ToString()+"/"+assetName, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Same path as LoadAsset but without the "Localization/" prefix. For example, "btn" becomes
	/// "1/btn".
	/// </summary>
	public string LoadAssetPath(string assetName) {
		return _currentLanguageId.ToString () + "/" + assetName;
	}
	/// <summary>
	/// Get the current language.
	/// </summary>
	/// <returns>current SystemLanguage.</returns>
	public SystemLanguage GetCurrentLanguage() {
		return _currentLanguage;
	}

	public int GetCurrentLanguageId() {
		return _currentLanguageId;
	}

	/// <summary>
	/// Returns an empty string, so asset names are used without a language suffix.
	/// </summary>
	public string CurrentLanguageToExtension() {
		return string.Empty;
	}
	
	/// <summary>
	/// Always returns 1 whatever the language, so every device uses language id 1.
	/// </summary>
	public static int FindLangIndex(SystemLanguage lang) {
		return 1;
	}

}
