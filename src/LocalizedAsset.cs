using UnityEngine;

/// <summary>
/// Controller that works in conjunction with LocalizationManager.
/// Works on MonoBehaviours that support loading content (like Sprites).
/// </summary>
public class LocalizedAsset : MonoBehaviour {
	private static LocalizedAsset ins = null;

	public static LocalizedAsset Ins {
		get {
			// A destroyed instance also compares equal to null, so a fresh GameObject is created
			// in that case.
			if(ins == null) {
				GameObject go = new GameObject ();
				ins = go.AddComponent<LocalizedAsset> ();
			}
			return ins;
		}
	}

	// Remove reference to singleton when the application quits.
	public void OnApplicationQuit()
	{
		ins = null;
	}

	/// <summary>
	/// Loads the sprite with the given name for the current language.
	/// </summary>
	/// <returns>The translated asset.</returns>
	/// <param name="assetName">Asset name.</param>
	public Sprite TranslateAsset(string assetName) {
		Sprite asset = null;
		// Strip and extension are both no-ops here, so the name passes through unchanged. For
		// example, "btn" becomes the path "Localization/1/btn".
		string a = StripLanguageExtension(assetName)+LocalizationManager.Ins.CurrentLanguageToExtension();
		asset = LocalizationManager.Ins.LoadAsset(a);

		return asset;
	}

	/// <summary>
	/// Returns "{languageId}/{assetName}", for example "1/btn". Nothing is loaded here.
	/// </summary>
	public string TranslateAssetPath(string assetName){
		return LocalizationManager.Ins.LoadAssetPath (assetName);
	}

	public void Start() {
		
	}

	/// <summary>
	/// Returns the asset name unchanged.
	/// </summary>
	/// <returns>The asset name.</returns>
	/// <param name="assetName">Localized asset name.</param>
	private string StripLanguageExtension(string assetName) {
		return assetName;
	}
}

/// <summary>
/// LocalizedAsset for images.
/// </summary>
public class LocalizedTextureAsset : LocalizedAsset {
	
}
