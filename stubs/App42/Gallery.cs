// Stand-in for the App42 SDK's gallery service: albums and photos read from the cloud folder's gallery/<owner>/<album>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.gallery
{
	public class Album
	{
		public string name, description;
		public List<Photo> photoList = new List<Photo>();

		public IList<Photo> GetPhotoList() { return photoList; }

		public class Photo
		{
			public string name, url, description;
		}

		internal static Album Read(string dir)
		{
			Album album = new Album { name = Path.GetFileName(dir), description = Cloud.Description(dir) };
			foreach (string f in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
				if (new[] { ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
					album.photoList.Add(new Photo { name = Path.GetFileNameWithoutExtension(f), url = Cloud.Url(f), description = Cloud.Description(f) });
			return album;
		}

		internal static string OwnerDir(string owner)
		{
			string dir = Cloud.Path("gallery", owner);
			if (!Directory.Exists(dir)) throw new App42NotFoundException("Albums for the user '" + owner + "' do not exist.", 2501);
			return dir;
		}
	}

	public class AlbumService
	{
		internal AlbumService() { }

		// OnSuccess gets an IList<Album>, each with its photos.
		public void GetAlbums(string owner, App42CallBack callBack)
		{
			Cloud.Request("GetAlbums(" + owner + ")", callBack, () =>
				(IList<Album>)Directory.GetDirectories(Album.OwnerDir(owner)).OrderBy(d => d, StringComparer.Ordinal).Select(Album.Read).ToList());
		}
	}

	public class PhotoService
	{
		internal PhotoService() { }

		// OnSuccess gets the Album with its photos.
		public void GetPhotosByAlbumName(string owner, string albumName, App42CallBack callBack)
		{
			Cloud.Request("GetPhotosByAlbumName(" + owner + ", " + albumName + ")", callBack, () => {
				Album.OwnerDir(owner);
				string dir = Cloud.Path("gallery", owner, albumName);
				if (!Directory.Exists(dir)) throw new App42NotFoundException("Album '" + albumName + "' of the user '" + owner + "' does not exist.", 2502);
				return Album.Read(dir);
			});
		}
	}
}
