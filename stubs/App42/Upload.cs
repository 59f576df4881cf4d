// Stand-in for the App42 SDK's upload service: the files of the cloud folder's upload/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
	public static class UploadFileType
	{
		public const string VIDEO = "VIDEO", IMAGE = "IMAGE", AUDIO = "AUDIO", OTHER = "OTHER";

		internal static string Of(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".mp4": case ".mov": case ".3gp": case ".avi": return VIDEO;
				case ".jpg": case ".jpeg": case ".png": case ".gif": return IMAGE;
				case ".mp3": case ".wav": case ".ogg": return AUDIO;
				default: return OTHER;
			}
		}
	}

	public class Upload
	{
		readonly List<File> _fileList = new List<File>();

		public IList<File> GetFileList() { return _fileList; }

		public class File
		{
			public string name, url, type, description;
		}

		internal static Upload Read()
		{
			string dir = Cloud.Path("upload");
			Upload upload = new Upload();
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
					if (!(f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(f.Substring(0, f.Length - 4))))
						upload._fileList.Add(new File { name = Path.GetFileNameWithoutExtension(f), url = Cloud.Url(f), type = UploadFileType.Of(f), description = Cloud.Description(f) });
			if (upload._fileList.Count == 0) throw new App42NotFoundException("No files have been uploaded.", 2101);
			return upload;
		}
	}

	public class UploadService
	{
		internal UploadService() { }

		// OnSuccess gets an Upload listing every file.
		public void GetAllFiles(App42CallBack callBack) { Cloud.Request("GetAllFiles()", callBack, () => Upload.Read()); }
	}
}
