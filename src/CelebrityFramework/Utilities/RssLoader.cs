using System.Collections;
using System.Xml;
using UnityEngine;
using CelebrityFramework.BaseClasses;
using static CelebrityFramework.BaseClasses.Rss;

namespace CelebrityFramework.Utilities
{
	/// <summary>
	/// Fetches the RSS feed at start and hands its entries to onFinishedLoadingRSS.
	/// </summary>
	public class RssLoader : MonoBehaviour
	{
		//################################################## ACCESSIBLE FIELDS WITH EDITOR
		[SerializeField]
		private string _feedUrl;

		[SerializeField]
		private int _maxEntries = 20;

		//################################################## EVENTS
		public static event FinishedLoadingRSSListener onFinishedLoadingRSS;

		//################################################## PRIVATE MONOBEHAVIOUR METHODS
		private void Start()
		{
			StartCoroutine(LoadFeed());
		}

		//################################################## PRIVATE METHODS
		private IEnumerator LoadFeed()
		{
			if (string.IsNullOrEmpty(_feedUrl))
			{
				Debug.LogError("RssLoader: no feed URL set");
				yield break;
			}

			WWW www = new WWW(_feedUrl);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("RssLoader: " + _feedUrl + ": " + www.error);
				yield break;
			}

			RssEntry[] entries = Parse(www.text);
			if (entries != null && onFinishedLoadingRSS != null)
			{
				onFinishedLoadingRSS(entries);
			}
		}

		/// <summary>
		/// The entries of the feed; null (logged) for malformed XML.
		/// </summary>
		private RssEntry[] Parse(string text)
		{
			Rss rss = new Rss(_maxEntries);
			try
			{
				rss.Parse(text);
			}
			catch (XmlException e)
			{
				Debug.LogError("RssLoader: " + _feedUrl + ": " + e.Message);
				return null;
			}

			if (rss.Entries == null)
			{
				Debug.LogWarning("RssLoader: " + _feedUrl + " has no RSS items");
				return new RssEntry[0];
			}
			return rss.Entries;
		}
	}
}
