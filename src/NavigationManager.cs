/*
 * Singleton that opens the home page at start and routes page changes through an ITransition. The
 * start events of a transition disable Controls and activate the page. The forward finish event
 * leaves the target active, the backward one deactivates it, and both re-enable Controls.
 * Listeners are added in OnEnable and removed in OnDisable, so _transition must be assigned before
 * the component is enabled.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;
using CelebrityFramework.Interfaces;
using CelebrityFramework.NGUIExtensions;

public class NavigationManager
	: Singleton<NavigationManager>
{
	public bool loadOnStart = true;

	private GameObject _homePage;

	[SerializeField]
	private string _homePageName;

	[SerializeField]
	protected ITransition _transition;

	protected NavigationManager() { }

	private void Start()
	{
		if (!loadOnStart)
		{
			return;
		}
		
		// This lookup needs PageManager's pages already loaded; its Awake loads them, and Unity
		// runs Awake before any Start.
		_homePage = PageManager.Instance.GetPageByName(_homePageName);
		PageHistoryManager.ShowPage(_homePage, string.Empty, false);
	}

	private void OnEnable()
	{
		_transition.onStartForwardTransition +=
			StartedActiveTransitionListener;
		_transition.onStartBackwardTransition +=
			StartedInactiveTransitionListener;

		_transition.onFinishedForwardTransition +=
			FinishedActiveTransitionListener;
		_transition.onFinishedBackwardTransition +=
			FinishedInactiveTransitionListener;
	}

	private void OnDisable()
	{
		_transition.onStartForwardTransition -=
			StartedActiveTransitionListener;
		_transition.onStartBackwardTransition -=
			StartedInactiveTransitionListener;

		_transition.onFinishedForwardTransition -=
			FinishedActiveTransitionListener;
		_transition.onFinishedBackwardTransition -=
			FinishedInactiveTransitionListener;
	}

	public void SetHomePage(GameObject homePage)
	{
		_homePage = homePage;
	}

	public GameObject GetHomePage()
	{
		return _homePage;
	}

	/// <summary>
	/// A null home page only logs an error, and no navigation happens.
	/// </summary>
	public void GoToHomePage()
	{
		if (_homePage != null)
		{
			PageHistoryManager.GoToWildPage(_homePage);
		}
		else
		{
			Debug.LogError("No home page assigned!");
		}
	}

	public void PlayActiveTransition(GameObject target)
	{
		_transition.PlayForwardTransition(target);
	}

	public void PlayInactiveTransition(GameObject target)
	{
		_transition.PlayBackwardTransition(target);
	}

	/// <summary>
	/// Input stays disabled from the start of a transition until its finish listener re-enables it.
	/// </summary>
	private void StartedActiveTransitionListener(GameObject current)
	{
		Controls.Instance.Disable();

		current.SetActive(true);
	}

	private void StartedInactiveTransitionListener(GameObject current)
	{
		Controls.Instance.Disable();

		// A page being hidden is still activated here so its backward transition is visible;
		// FinishedInactiveTransitionListener deactivates it afterwards.
		current.SetActive(true);
	}

	private void FinishedActiveTransitionListener(GameObject current)
	{
		current.SetActive(true);

		Controls.Instance.Enable();
	}

	private void FinishedInactiveTransitionListener(GameObject current)
	{
		current.SetActive(false);

		Controls.Instance.Enable();
	}
}
