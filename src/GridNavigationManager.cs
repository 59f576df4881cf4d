/*
 * Pages through the children of a UIGrid, centering one page at a time with UICenterOnChild. Each
 * move goes through CenterTargetPage, which disables input, activates all pages and starts
 * centering. When the onCenter event fires, the page is recorded, background depths, the index,
 * the label and the nav buttons are updated, and input is re-enabled. The onFinished event then
 * deactivates every page except the centered one. Start delays the first centering by 0.1 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FullInspector;
using CelebrityFramework.BaseClasses;
using CelebrityFramework.NGUIExtensions;

public class GridNavigationManager : BaseBehavior {
	//################################################## ACCESSIBLE FIELDS WITH EDITOR
	[SerializeField]
	private UICenterOnChild _gridCenterOnChild;
	[SerializeField]
	private UIGrid _grid;
	
	
	//################################################## PRIVATE CONST FIELDS
	private const int LIST_OFFSET = 1;
	private const int PAGE_LIST_START = 0;
	private const int PAGE_JUMP = 1;
	private const int SINGLE_PAGE = 1;
	private const string BACKGROUND_NAME = "Background";
	private const int BG_FRONT_DEPTH = 0;
	private const int BG_BACK_DEPTH = -1;
	
	//################################################## PRIVATE FIELDS
	[SerializeField]
	private UILabel pageLabel;
	
	[SerializeField]
	private string pageLabelPrefix = "Page";
	
	[SerializeField]
	private GameObject prevButton;
	[SerializeField]
	private GameObject nextButton;
	
	
	/// <summary>
	/// Index into _gridPages. It changes only in the onCenter listener, not when a move is
	/// requested.
	/// </summary>
	private int _currentPage;
	
	/// <summary>
	/// The child list is taken once in Awake, so pages added to the grid later are not included.
	/// </summary>
	private List<Transform> _gridPages;
	
	/// <summary>
	/// Kept because the onFinished event passes no page to its listener.
	/// </summary>
	private GameObject currentPage;

	//################################################## PRIVATE MONOBEHAVIOUR METHODS
	private void OnEnable() {
		// Listeners are attached only while enabled, so a disabled manager ignores centering
		// events.
		_gridCenterOnChild.onFinished += OnFinishedCenteringListener;
		_gridCenterOnChild.onCenter += OnCenteringListener;
	}
	
	private void OnDisable() {
		_gridCenterOnChild.onFinished -= OnFinishedCenteringListener;
		_gridCenterOnChild.onCenter -= OnCenteringListener;
	}
	
	new private void Awake() {
		base.Awake();
		SetPageVariables();
	}
	
	void Start () {
		// Invoked by method name, so renaming ToStartingPage stops this call from finding it.
		this.Invoke("ToStartingPage", 0.1f);
	}

	//################################################## PRIVATE METHODS
	private void SetPageVariables() {
		_gridPages = _grid.GetChildList();
		_currentPage = PAGE_LIST_START;
	}
	
	private void Update() {
		
	}
	
	public void ToStartingPage() {
		CenterTargetPage(PAGE_LIST_START);
	}
	
	public void ToNextPage() {
		// The index is not clamped. Callers rely on the nav buttons being hidden at the first and
		// last page, and an index outside the list throws ArgumentOutOfRangeException.
		int nextPage = _currentPage + PAGE_JUMP;
		
		CenterTargetPage(nextPage);
	}
	
	public void ToPreviousPage() {
		int previousPage = _currentPage - PAGE_JUMP;
		
		CenterTargetPage(previousPage);
	}
	
	private void CenterTargetPage(int targetPage) {
		// Input stays off until OnCenteringListener re-enables it.
		Controls.Instance.Disable();
		// All pages are activated so the target page and the pages scrolled past are visible while
		// centering.
		EnablePages();
		
		_gridCenterOnChild.CenterOn(_gridPages[targetPage]);
	}
	
	private void DisablePages(GameObject activePage) {
		foreach(Transform gridItem in _gridPages) {
			// Matched by instance ID. Every page except the active one is deactivated.
			if(gridItem.GetInstanceID() == activePage.transform.GetInstanceID()) {
				gridItem.gameObject.SetActive(true);
			} else {
				gridItem.gameObject.SetActive(false);
			}
		}
	}
	
	private void EnablePages() {
		foreach(Transform gridItem in _gridPages) {
			gridItem.gameObject.SetActive(true);
		}
	}

	//################################################## ON CENTERING COMPLETION
	private void OnCenteringListener(GameObject currentPage) {
		this.currentPage = currentPage;
		
		SetActiveBackgroundDepth(currentPage);
		SetPageIndex(currentPage);
		SetLabelToCurrentPage();
		SetNavButtonsToCurrentPage();
		
		Controls.Instance.Enable();
	}
	
	private void OnFinishedCenteringListener() {
		DisablePages(currentPage);
	}
	
	private void SetActiveBackgroundDepth(GameObject currentPage) {
		// The loop range is relative to the current index. On the first page i runs 0 to 1, on the
		// last page -1 to 0, and otherwise -1 to 1.
		int depthFront = 0;
		int depthEnd = 0;
		
		try {
			int currentPageIndex = _gridPages.IndexOf(currentPage.transform);
			if(currentPageIndex == PAGE_LIST_START) { //first index
				depthFront = BG_FRONT_DEPTH;
				depthEnd = 2;
			} else if(currentPageIndex == _gridPages.Count - LIST_OFFSET) { //last index
				depthFront = BG_BACK_DEPTH;
				depthEnd = 1;
			} else {
				depthFront = BG_BACK_DEPTH;
				depthEnd = 2;
			}
			
			// Example: on page 3 of five pages, pages 2 and 4 get depth -1 and page 3 gets depth
			// 0, so the current background draws above its neighbours.
			for(int i=depthFront; i<depthEnd; i++) {
				// Skips neighbours outside the list. With one page, index 0 takes the first-page
				// branch and i = 1 is skipped.
				if(currentPageIndex + i < 0 || currentPageIndex + i >= _gridPages.Count) continue;

				// Each page needs a child named Background with a UITexture.
				UITexture bg = _gridPages[currentPageIndex + i].transform.FindChild(BACKGROUND_NAME).GetComponent<UITexture>();
				
				if(i == 0) { //the current page we want to show
					bg.depth = BG_FRONT_DEPTH;
				} else { //adjacent pages (prev/next)
					bg.depth = BG_BACK_DEPTH;
				}
			}
		} catch(UnityException e) {
			Debug.LogException(e);
		}
	}
	
	private void SetPageIndex(GameObject currentPage) {
		for(int i=0; i<_gridPages.Count; i++) {
			Transform page = _gridPages[i];
			
			if(page.GetInstanceID() == currentPage.transform.GetInstanceID()) {
				// If no page matches, _currentPage keeps its old value.
				_currentPage = i;
				break;
			}
		}
	}
	
	private void SetLabelToCurrentPage() {
		// Example: index 2 shows "Page 3".
		pageLabel.text = pageLabelPrefix + " " + (_currentPage + PAGE_JUMP); //because of index, add 1 all the time
	}
	
	private void SetNavButtonsToCurrentPage() {
		//if there's only one page, remove navigation buttons
		if(_gridPages.Count == SINGLE_PAGE) {
			prevButton.SetActive(false);
			nextButton.SetActive(false);
			return;
		}
		
		//else, normal set up
		if(_currentPage - PAGE_JUMP < PAGE_LIST_START) {
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		} else if(_currentPage + PAGE_JUMP > _gridPages.Count - LIST_OFFSET) {
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		} else {
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}
	}
}
