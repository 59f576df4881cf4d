/*
 * Button handler that moves between pages using PageHistoryManager and NavigationManager. Each
 * move updates the page history, plays the inactive transition on the page left and plays the
 * active transition on the page reached. A request for the page already shown only logs and
 * returns.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;
using FullInspector;

public class NavigationButtonBehaviour : BaseBehavior {
	//################################################## ACCESSIBLE FIELDS WITH EDITOR
	private GameObject _destinationPage; 

	private NavigationManager navMgr;

	[SerializeField]
	private string pageTargetName;

	//################################################## PRIVATE MONOBEHAVIOUR METHODS
	private void Awake(){
		base.Awake();
		// Cached in Awake, so the NavigationManager instance must exist before this object wakes.
		this.navMgr = NavigationManager.Instance;
	}

	//################################################## PUBLIC METHODS
	public string GetPageTargetName() {
		return this.pageTargetName;
	}

	public void SetDestinationPage(GameObject destinationPage) {
		this._destinationPage = destinationPage;
	}

	public void GoToHomePage() {
		if(PageHistoryManager.GetCurrentPage() != null) {
			// Pages are compared by instance ID.
			if(navMgr.GetHomePage().GetInstanceID() == PageHistoryManager.GetCurrentPage().GetInstanceID()) {
				Debug.Log("do nothing");
				return;
			}
		}

		navMgr.GoToHomePage();
		// After GoToHomePage, the previous page is the one left and the current page is home.
		navMgr.PlayInactiveTransition(PageHistoryManager.GetPrevPage());
		navMgr.PlayActiveTransition(PageHistoryManager.GetCurrentPage());
	}
	
	public void GoToDestinationPage() {
		if(_destinationPage == null) {
			// Resolved by name on the first press and then kept. SetDestinationPage replaces it.
			_destinationPage = PageManager.Instance.GetPageByName(pageTargetName);
		}
	
		if(_destinationPage != null) {
			if(PageHistoryManager.GetCurrentPage() != null) {
				if(_destinationPage.GetInstanceID() == PageHistoryManager.GetCurrentPage().GetInstanceID()) {
					Debug.Log("do nothing");
					return;
				}
			}
			
			PageHistoryManager.ShowPage(_destinationPage, "showing " + _destinationPage.name, false);
		    navMgr.PlayInactiveTransition(PageHistoryManager.GetPrevPage());
		    navMgr.PlayActiveTransition(PageHistoryManager.GetCurrentPage());
			
		} else {
			Debug.LogError("No destination page assigned!");
		}
	}

	public void GoBackToPreviousPage() {
		// Does nothing when the history has no earlier page.
		if(PageHistoryManager.IsOnLastPage) return;

		// The current page transitions out before GoBack changes the history, then the new current
		// page transitions in.
		navMgr.PlayInactiveTransition(PageHistoryManager.GetCurrentPage());
		PageHistoryManager.GoBack();
		navMgr.PlayActiveTransition(PageHistoryManager.GetCurrentPage());

	}


	//################################################## PRIVATE MONOBEHAVIOUR METHODS
	
	private void OnEnable() {
	}
}
