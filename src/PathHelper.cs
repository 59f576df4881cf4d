using UnityEngine;

/// <summary>
/// The app's storage root: photos and videos are kept under it.
/// </summary>
public static class PathHelper
{
	public static string Path
	{
		get { return Application.persistentDataPath; }
	}
}
