/*
 * When RssLoader reports loaded entries, clones the entry template under the grid once per entry.
 * Each clone is anchored to the scroll view's left and right edges, and its labels are filled from
 * the entry. The grid cells are then resized to the template's size and the scroll view position
 * is reset.
 */
using UnityEngine;
using System.Collections.Generic;
using FullInspector;
using static CelebrityFramework.BaseClasses.Rss;
using CelebrityFramework.NGUIExtensions;
using CelebrityFramework.Utilities;

public class RSSLayoutSetter : BaseBehavior {
	//################################################## ACCESSIBLE FIELDS WITH EDITOR
	
	//################################################## PRIVATE CONST FIELDS
	private const int ANCHOR_LEFT_OFFSET = 5;
	/// <summary>
	/// Clones sit 5 units inside the scroll view's left edge, with a right offset of -10.
	/// </summary>
	private const int ANCHOR_RIGHT_OFFSET = -10;
	/// <summary>
	/// Length of the ellipsis appended by FormatDescription.
	/// </summary>
	private const int DESCRIPTION_OFFSET = 3;
	
	//################################################## PRIVATE FIELDS
	[SerializeField]
	private GameObject _containingScrollView;
	[SerializeField]
	private GameObject _containingGrid;
	[SerializeField]
	private GameObject _entryContainer;
	[SerializeField]
	private int maxDescriptionChar = 180;
	
	[SerializeField]
	private ResizeGridCells _gridSetter;
	
	
	//################################################## PUBLIC METHODS
	private void OnEnable() {
		// Static event. The listener is removed in OnDisable.
		RssLoader.onFinishedLoadingRSS += OnFinishedRSSLoadListener;
	}

	private void OnDisable() {
		RssLoader.onFinishedLoadingRSS -= OnFinishedRSSLoadListener;
	}

	//################################################## PRIVATE METHODS
	private void OnFinishedRSSLoadListener(RssEntry[] entries) {
		GameObject entryGameObject;

		foreach(RssEntry rssEntry in entries) {
			// New clones are added next to earlier ones, so a later load adds to the grid rather
			// than replacing its entries.
			entryGameObject = NGUITools.AddChild(_containingGrid, _entryContainer);
			entryGameObject.SetActive(true);
			
			SetAnchors(entryGameObject);
			SetTexts(entryGameObject, rssEntry);
		}
		
		ResetGrid(_entryContainer);
	}
	
	private void SetTexts(GameObject container, RssEntry entry) {
		UILabel[] labels = container.transform.GetComponentsInChildren<UILabel>();
		
		
		foreach(UILabel label in labels) {
			// Labels are matched by object name. Any other UILabel in the template logs an error
			// and keeps its text.
			if(label.gameObject.name == "Title") {
				label.text = entry.Title;
			} else if(label.gameObject.name == "Date") {
				label.text = entry.ExactDate;
			} else if(label.gameObject.name == "Description"){
				label.text = FormatDescription(entry.PlainTextDescription);
			} else if(label.gameObject.name == "ReadMore"){
				// The ReadMore object must carry a LoadWebPage component, which receives the entry
				// link.
				label.gameObject.GetComponent<LoadWebPage>()._targetPage = entry.Link;
			} else {
				Debug.LogError(label.gameObject.name + " is not a valid field name");
			}
		}
	}
	
	/// <summary>
	/// The text is cut to leave room for the ellipsis. With maxDescriptionChar 180, a longer text
	/// keeps 177 characters plus "...". A text within the maximum is shown whole.
	/// </summary>
	private string FormatDescription(string text) {
		string descriptionText = text;
		if(maxDescriptionChar < text.Length) {
			descriptionText = descriptionText.Remove(maxDescriptionChar - DESCRIPTION_OFFSET);
			descriptionText += "...";
		}
		
		return descriptionText;
	}
	
	private void SetAnchors(GameObject container) {
		SetAnchors setAnchor = container.GetComponent<SetAnchors>();
		
		// Anchored to the scroll view, not the grid.
		setAnchor.targetTransform = _containingScrollView.transform;
		setAnchor.isAnchoredLeft = true;
		setAnchor.offsetLeft = ANCHOR_LEFT_OFFSET;
		setAnchor.isAnchoredRight = true;
		setAnchor.offsetRight = ANCHOR_RIGHT_OFFSET;
		
		setAnchor.ResetAnchor();
	}
	
	private void ResetGrid(GameObject sizeReference) {
		// The template, not a clone, supplies the cell size.
		_gridSetter.SetBaseObject(sizeReference.GetComponent<UIWidget>());
		_gridSetter._adaptObjectWidth = true;
		_gridSetter._adaptObjectHeight = true;
		_gridSetter.Resize();
		
		// Runs after resizing so the scroll view's position reflects the new content.
		_containingScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
}
