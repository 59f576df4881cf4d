/*
 * Receives App42 request results and keeps the latest success or error text in one static field
 * that every instance shares, so each result overwrites the last.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

public class App42PushCallback : App42CallBack
{
	public static string response = string.Empty;
	
	public void OnSuccess (object obj)
	{
		response = obj.ToString();
	}
		
	public void OnException (System.Exception ex)
	{
		Debug.Log ("EDITEOR---" + ex.ToString ());
		response = ex.ToString();
	}
}
