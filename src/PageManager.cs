/*
 * Singleton that, in Awake, instantiates every page prefab found under a Resources folder as a
 * child of the UI root. It strips the clone suffix from each name, anchors each page to the root
 * with a one-unit outward margin, and leaves the page inactive, then builds the App42 service
 * client. Other managers look pages up by name here and reach App42 through App42ServiceAPI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CelebrityFramework.Utilities;
using static CelebrityFramework.BaseClasses.Rss;
using CelebrityFramework.BaseClasses;
using CelebrityFramework.NGUIExtensions;
using com.shephertz.app42.paas.sdk.csharp;

public class PageManager
	: Singleton<PageManager>
{
	public bool loadOnStart = true;
	ServiceAPI sp ;

	/// <summary>
	/// Offset applied outward on every side: right and top get +1, left and bottom get -1, so each
	/// page overhangs the root by one unit.
	/// </summary>
	private const int BORDER_ADJUSTMENT = 1;
	public ServiceAPI App42ServiceAPI {
		get {
				return sp ;	
		}
	}

	[SerializeField]
	private UIRoot _root;

	[SerializeField]
	private string _UITag = "UIRoot";

	[SerializeField]
	private string _pagesLocation = "Prefabs/Pages";

	[SerializeField]
	private string[] _pagesWithUniWebView;

	private List<GameObject> _pages;

	protected PageManager() { }

	private void Awake()
	{
		// With loadOnStart false even base.Awake is skipped, so the object is not kept across
		// scene loads and _pages and sp stay null.
		if (!loadOnStart)
		{
			return;
		}

		base.Awake();

		// Falls back to the first object that carries the _UITag tag.
		if(_root == null)
			_root = GameObject.FindGameObjectWithTag(_UITag).GetComponent<UIRoot>();

		LoadPagesFromAssets();

		sp = new ServiceAPI (App42Constants.APIKey, App42Constants.SecretKey);
		App42Log.SetDebug (true);

	}

	private void LoadPagesFromAssets()
	{
		Object[] pages = Resources.LoadAll(_pagesLocation);

		_pages = new List<GameObject>();
		foreach (Object page in pages)
		{
			// NGUITools.AddChild instantiates the prefab under the root, so the instance name
			// carries a (Clone) suffix that the next call removes.
			GameObject p = NGUITools.AddChild(_root.gameObject, (GameObject)page);
			
			RemoveCloneInName(p);
			SetPageToUIRoot(p);

			_pages.Add(p);

			p.SetActive(false);
		}
		
	}

	private void SetPageToUIRoot(GameObject page)
	{
		UIPanel pageRect = page.GetComponent<UIPanel>();
		pageRect.SetAnchor(_root.gameObject);

		pageRect.rightAnchor.absolute = BORDER_ADJUSTMENT;
		pageRect.leftAnchor.absolute = -BORDER_ADJUSTMENT;
		pageRect.topAnchor.absolute = BORDER_ADJUSTMENT;
		pageRect.bottomAnchor.absolute = -BORDER_ADJUSTMENT;
	}

	private void RemoveCloneInName(GameObject obj)
	{
		// The escaped parentheses make the pattern match the literal text, so "Home(Clone)"
		// becomes "Home".
		obj.name = Regex.Replace(obj.name, Regex.Escape("(") + "Clone" + Regex.Escape(")"), string.Empty);
	}

	public GameObject GetPageByName(string name)
	{	
		// Linear search with an exact, case-sensitive name match. The first match wins, and a miss
		// logs an error and returns null.
		foreach (GameObject page in _pages)
		{
			if (page.name.Equals(name))
			{
				return page;
			}
		}

		Debug.LogError("Page not found");

		return null;
	}

	public bool CheckIfAnyPageWithWebViewIsActive()
	{
		foreach (string pageName in _pagesWithUniWebView)
		{
			// Each listed name must match a loaded page, because GetPageByName returns null on a
			// miss.
			if (GetPageByName(pageName).activeSelf)
			{
				return true;
			}
		}

		return false;
	}
}
