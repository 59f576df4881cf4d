/*
 * Holds a page address set in the inspector; it has no behaviour of its own.
 */
using UnityEngine;
using System;

public class LoadWebPage : MonoBehaviour
{
	public String _targetPage;
}
