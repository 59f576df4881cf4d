/*
 * At start, copies every asset in the Resources folder Gallery/App Photos to PathHelper.Path plus
 * /Gallery/App Photos. Each asset's raw bytes are written unchanged to a file named after the
 * asset with a .jpg extension.
 */
using UnityEngine;
using System.IO;

public class GalleryPresetManager : MonoBehaviour {

	//use this to simulate acquiring the new files


	void Start () {
		Object[] textAssets = Resources.LoadAll("Gallery/App Photos");

		for(int i=0; i<textAssets.Length; i++) {
			// The as-cast yields null for any asset that is not a TextAsset.
			MoveFileFromResourcesToPersistentPath(textAssets[i] as TextAsset);
		}
	}
	
	private void MoveFileFromResourcesToPersistentPath(TextAsset newTextAsset) {
		Texture2D newTexture = new Texture2D(4, 4);
		
		newTexture.LoadRawTextureData(newTextAsset.bytes);
		
		File.WriteAllBytes(SavePath(newTextAsset), newTextAsset.bytes);
	}
	

	
	private string SavePath(TextAsset file) {
		// Builds PathHelper.Path + "/Gallery/". Both folders are created if missing before the
		// path is returned.
		string savePath = string.Format("{0}{1}/", PathHelper.Path, "/Gallery");
		if(!Directory.Exists(savePath)) {
			Directory.CreateDirectory(savePath);
		}
		string appPhotos = savePath + "App Photos";
		if(!Directory.Exists(appPhotos)) {
			Directory.CreateDirectory(appPhotos);
		}
		// Example: an asset named beach becomes .../Gallery/App Photos/beach.jpg, overwriting any
		// file already there.
		string path = appPhotos + "/" + file.name + ".jpg";
		return path;
	}
}
