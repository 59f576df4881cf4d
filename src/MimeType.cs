/*
 * GetMIMEType takes a file name's extension, drops its dot and looks it up in the shared table,
 * returning the generic binary type when the name has no extension or the table lacks it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// MIME types by file extension (keys without the dot, case-insensitive).
/// </summary>
public static class MimeType
{
	//################################################## PRIVATE CONST FIELDS
	private const string DEFAULT_MIME_TYPE = "application/octet-stream";

	//################################################## PUBLIC FIELDS
	public static readonly Dictionary<string, string> MIMETypesDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		{ "jpg", "image/jpeg" },
		{ "jpeg", "image/jpeg" },
		{ "png", "image/png" },
		{ "gif", "image/gif" },
		{ "bmp", "image/bmp" },
		{ "mp4", "video/mp4" },
		{ "mov", "video/quicktime" },
		{ "3gp", "video/3gpp" },
		{ "mp3", "audio/mpeg" },
		{ "wav", "audio/wav" },
		{ "ogg", "audio/ogg" },
		{ "txt", "text/plain" },
		{ "xml", "application/xml" },
		{ "html", "text/html" }
	};

	//################################################## PUBLIC METHODS
	public static string GetMIMEType(string fileName)
	{
		string extension = System.IO.Path.GetExtension(fileName);
		string mimeType;
		// GetExtension keeps the dot, so Substring(1) removes it: "clip.MP4" gives ".MP4", which
		// is looked up as "MP4" and found as video/mp4 because the table ignores case. A null name
		// or one without an extension gives a null or empty extension, which skips the lookup.
		if (!string.IsNullOrEmpty(extension) && MIMETypesDictionary.TryGetValue(extension.Substring(1), out mimeType))
		{
			return mimeType;
		}
		return DEFAULT_MIME_TYPE;
	}
}
