/*
 * Runs the matching-pairs round: character intros, showing and hiding the card grid, comparing two
 * picked cards, and counting matches. AddItemToCompare fills _firstItem and then _secondItem and
 * compares them. A match sends both cards away and frees the slots at once; a mismatch flips both
 * back and frees the slots one second later. The eighth match hides the grid and shows the
 * completion panel three seconds later. RestartGame moves the matched cards out of the trash bin
 * and back into the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	[SerializeField]	
	private TweenInfo						_bririraCharacter;
	[SerializeField]
	private TweenInfo						_bririraSpeechBubble;
	
	[SerializeField]
	private TweenInfo						_evvetiaCharacter;
	[SerializeField]
	private TweenInfo						_evvetiaSpeechBubble;
	
	[SerializeField]
	private TweenAlpha						_gameItemListPanel;
	[SerializeField]
	private RepositionGridChildren			_gameItemsGrid;
	
	[SerializeField]
	private TweenAlpha						_completeGamePanel;
	
	[SerializeField]
	private Transform						_trashBin;
	
	/// <summary>
	/// While both slots are set, a comparison is in progress and further picks are ignored until
	/// the slots are cleared.
	/// </summary>
	private GameItem						_firstItem, _secondItem;
	private List<Transform>					_gameItemChildren = new List<Transform>();
	private int 							_currentPairedCount;
	
	public void DisableEvvetia()
	{
		StartCoroutine( "_DisableEvvetia" );
	}
	
	private IEnumerator _DisableEvvetia()
	{
		yield return new WaitForSeconds(3);
		
		_evvetiaCharacter.gameObject.SetActive(false);
		_evvetiaSpeechBubble.gameObject.SetActive(false);
	}
	
	public void DisableBririra()
	{
		StartCoroutine( "_DisableBririra" );
	}
	
	private IEnumerator _DisableBririra()
	{
		yield return new WaitForSeconds(5);
		
		_bririraCharacter.gameObject.SetActive(false);
		_bririraSpeechBubble.gameObject.SetActive(false);
	}
	
	public void RestartGame()
	{
		// Cell resizing is switched back on here, because RepositionAllRemainingCards switches it
		// off before it shuffles.
		_gameItemsGrid.EnableResizeGridCells(true);
		_currentPairedCount = 0; //reset score
		
		// Copies the bin's children into a list first, since reparenting them while indexing the
		// bin would shift the indices. The list is emptied of the last round's cards first.
		_gameItemChildren.Clear();
		for(int _i = 0; _i < _trashBin.childCount; _i++)
		{
			Transform _child = _trashBin.GetChild(_i);
			_gameItemChildren.Add(_child);
		}
		
		foreach(Transform _child in _gameItemChildren)
		{
			GameItem _currentGameItem = _child.GetComponent<GameItem>();

			// The card is reparented to the grid so it lays out and reshuffles with the other
			// cards.
			_child.parent = _gameItemsGrid.transform;
			// Matched cards were hidden when they reached the bin, so they are shown again.
			_child.gameObject.SetActive(true);
			_currentGameItem.PlayTweenScaleReverse();
			_child.transform.localScale = new Vector3(1, 1, 1);
		}
		
		HideCompleteGame();
		DisplayItems();
	}
	
	public void DisplayItems()
	{
		_gameItemListPanel.PlayForward();
		// The first reshuffle comes 10 s after the grid is shown, then one every 45 s until
		// HideItems cancels it.
		_gameItemsGrid.InvokeRepeating("RepositionAllRemainingCards", 10, 45);
	}
	
	public void HideItems()
	{
		_gameItemListPanel.PlayReverse();
		_gameItemsGrid.CancelInvoke("RepositionAllRemainingCards");
		
		DisplayCompleteGame();
	}
	
	public void DisplayCompleteGame()
	{
		_completeGamePanel.PlayForward();
	}
	
	public void HideCompleteGame()
	{
		_completeGamePanel.PlayReverse();
	}
	
	public void AddItemToCompare(GameItem item)
	{
		// A second pick is accepted only when the first slot is filled, the second slot is empty
		// and the card is a different one. Tapping the same card twice, or tapping while a
		// mismatch is waiting to flip back, does nothing.
		if(_firstItem == null)
		{
			_firstItem = item;
			_firstItem.PlayTweenScaleForward();
		}
		else if(_firstItem != null && _secondItem == null && _firstItem.GetInstanceID() != item.GetInstanceID())
		{
			_secondItem = item;
			_secondItem.PlayTweenScaleForward();
			
			CompareGameItems(_firstItem, _secondItem);
		}
	}
	
	private void CompareGameItems(GameItem firstItem, GameItem secondItem)
	{
		if(firstItem.ItemID == secondItem.ItemID)
		{
			firstItem.PlayTweenTransform();
			secondItem.PlayTweenTransform();
			
			_firstItem = null;
			_secondItem = null;
			
			// Counting stops at 8. The eighth match schedules HideItems three seconds later, and
			// HideItems also stops the reshuffling.
			if(_currentPairedCount < 8)
			{
				_currentPairedCount++;
				
				if(_currentPairedCount == 8)
				{
					Invoke("HideItems", 3);
					Debug.Log("Game Complete!");
				}
			}
		}
		else
		{
			// Waits 1 s before reversing both squash tweens; the slots stay filled until then,
			// which blocks other picks.
			PlayTweenScaleReverse(firstItem, secondItem, 1);
		}
	}
	
	private void PlayTweenScaleReverse(GameItem item1, GameItem item2, float delay)
	{
		StartCoroutine(_PlayTweenScaleReverse(item1, item2, delay));
	}
	
	private IEnumerator _PlayTweenScaleReverse(GameItem item1, GameItem item2, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		item1.PlayTweenScaleReverse();
		item2.PlayTweenScaleReverse();
		
		_firstItem = null;
		_secondItem = null;
	}
	
	public void PlayBririraForward()
	{
		PlayTweenForward(_bririraCharacter);
		PlayTweenForward(_bririraSpeechBubble);
	}
	
	public void PlayBririraReverse()
	{
		PlayTweenReverse(_bririraCharacter);
		PlayTweenReverse(_bririraSpeechBubble);
		
		Invoke("DisplayItems", 5); //display items after 5s for bririra delay
	}
	
	public void PlayEvvetiaForward()
	{
		PlayTweenForward(_evvetiaCharacter);
		PlayTweenForward(_evvetiaSpeechBubble);
	}
	
	public void PlayEvvetiaReverse()
	{
		PlayTweenReverse(_evvetiaCharacter);
		PlayTweenReverse(_evvetiaSpeechBubble);
	}
	
	public void PlayTweenForward(TweenInfo tweenInfo)
	{
		// Every UITweener on the TweenInfo's object gets the same duration and delay, so they
		// start and finish together.
		UITweener[] _tweeners = tweenInfo.GetComponents<UITweener>();

		foreach(UITweener _currentTweener in _tweeners)
		{
			_currentTweener.duration = tweenInfo.ForwardDuration;
			_currentTweener.delay = tweenInfo.ForwardDelay;
			_currentTweener.PlayForward();
		}
	}
	
	public void PlayTweenReverse(TweenInfo tweenInfo)
	{
		UITweener[] _tweeners = tweenInfo.GetComponents<UITweener>();

		foreach(UITweener _currentTweener in _tweeners)
		{
			_currentTweener.duration = tweenInfo.ReverseDuration;
			_currentTweener.delay = tweenInfo.ReverseDelay;
			_currentTweener.PlayReverse();
		}
	}
}
