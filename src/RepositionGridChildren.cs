/*
 * Shuffles the grid's cards by swapping their stored positions and tweening each card to its new
 * spot. It also switches the grid's cell resizing on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepositionGridChildren : MonoBehaviour
{
	[SerializeField]
	private UIGrid						_grid;
	private List<Transform>				_gridChildList = new List<Transform>();
	private List<Vector3>				_gridChildPositions = new List<Vector3>();
	
	private void GetAllChildren()
	{
		_gridChildList = _grid.GetChildList();

		foreach(Transform _child in _gridChildList)
		{
			_gridChildPositions.Add(_child.localPosition);
		}
	}
	
	public void RepositionAllRemainingCards()
	{
		GetAllChildren();
		EnableResizeGridCells(false); //disable before tweening
		
		for(int _i = 0; _i < _gridChildList.Count; _i++)
		{
			Vector3 _tmp = _gridChildPositions[_i];
			// This is a Fisher–Yates swap. Random.Range with ints excludes its maximum, so the
			// index runs from _i to Count-1. With 3 cards, _i=0 can pick 0, 1 or 2, and the last
			// card keeps whatever position is left.
			int _randomIndex = Random.Range(_i, _gridChildPositions.Count);
			
			_gridChildPositions[_i] = _gridChildPositions[_randomIndex];
			_gridChildPositions[_randomIndex] = _tmp;
			
			TweenPosition.Begin(_gridChildList[_i].gameObject, 0.5f, _gridChildPositions[_i]);
		}
		
		// The list is emptied so the next call, which appends positions, starts from zero.
		_gridChildPositions.Clear();
	}
	
	public void EnableResizeGridCells(bool state)
	{
		CelebrityFramework.NGUIExtensions.ResizeGridCells _resizeGridCells = GetComponent<CelebrityFramework.NGUIExtensions.ResizeGridCells>();
		_resizeGridCells.enabled = state;
	}
}
