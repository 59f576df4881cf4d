// Stand-in for the UniWebView plug-in's native web view: only the insets of its view.
using System;
using UnityEngine;

[Serializable]
public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
}

public class UniWebView : MonoBehaviour
{
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
}
