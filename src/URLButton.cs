/*
 * Opens the URL set in the inspector, and does nothing when it is null or empty.
 */
using UnityEngine;

public class URLButton : MonoBehaviour
{
	[SerializeField]
	private string		_urlToLoad = string.Empty;
	
	public void OpenURL()
	{
		if( string.IsNullOrEmpty( _urlToLoad ) )
		{
			return;
		}
		
		Application.OpenURL( _urlToLoad );
	}
}
