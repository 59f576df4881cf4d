using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;

/// <summary>
/// App42 callback of UploadService.GetAllFiles: one local video button per cloud file.
/// </summary>
public class UploadResponse : App42CallBack
{
	//################################################## PUBLIC METHODS
	public void OnSuccess(object response)
	{
		Upload upload = (Upload)response;
		foreach (Upload.File file in upload.GetFileList())
		{
			VideoManager.Singleton.CreateNewButton(file);
		}
		VideoManager.Singleton.UpdateLocalVideosGridView();
	}

	public void OnException(Exception ex)
	{
		Debug.LogError("App42 files: " + ex.Message);
	}
}
