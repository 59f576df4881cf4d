/*
 * Deactivates whatever GameObject is passed in, which need not be its own.
 */
using UnityEngine;

public class DisableObjectOnFinishedTween : MonoBehaviour
{
	public void DisableObject(GameObject gObject)
	{
		gObject.SetActive(false);
	}
}
