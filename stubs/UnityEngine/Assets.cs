// Stand-in for Unity 4's UnityEngine: assets (textures, text, audio), Resources and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] _data = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Keeps the bytes; a PNG or JPEG header gives the size (anything else: false and 8x8, as in Unity).
		public bool LoadImage(byte[] data)
		{
			_data = data ?? new byte[0];
			bool ok = ImageSize(_data, out int w, out int h);
			width = ok ? w : 8;
			height = ok ? h : 8;
			return ok;
		}
		public void LoadRawTextureData(byte[] data) { _data = data ?? new byte[0]; }

		static int BE16(byte[] d, int i) => d[i] << 8 | d[i + 1];
		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = BE16(d, 16) << 16 | BE16(d, 18);
				h = BE16(d, 20) << 16 | BE16(d, 22);
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				int marker = d[i + 1];
				if (d[i] != 0xFF || marker == 0xFF) i++;
				else if (marker == 0x01 || marker >= 0xD0 && marker <= 0xD8) i += 2;
				else if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = BE16(d, i + 5);
					w = BE16(d, i + 7);
					return true;
				}
				else i += 2 + BE16(d, i + 2);
			}
			return false;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset(string name, byte[] bytes) { _name = name; _bytes = bytes ?? new byte[0]; }
		public byte[] bytes => _bytes;
		internal static string Decode(byte[] data)
		{
			using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd();
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { _name = name; }
	}

	// Plays nothing: Play and Stop are recorded in Host.DeviceLog.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		string ClipName => clip != null ? clip.name : "null";
		public void Play() { isPlaying = true; Host.Device("AudioSource.Play " + ClipName); }
		public void Stop() { isPlaying = false; Host.Device("AudioSource.Stop " + ClipName); }
	}

	public static class Resources
	{
		// Filled by Host.AddResource, in the order added.
		internal static readonly List<KeyValuePair<string, Object>> _assets = new List<KeyValuePair<string, Object>>();
		internal static string Normalize(string path) => (path ?? string.Empty).Replace('\\', '/').Trim('/');

		// The assets directly in that folder (or the one at that path).
		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			path = Normalize(path);
			var r = new List<Object>();
			foreach (var a in _assets)
			{
				int slash = a.Key.LastIndexOf('/');
				var folder = slash < 0 ? string.Empty : a.Key.Substring(0, slash);
				if ((folder == path || a.Key == path) && Object.Alive(a.Value) && systemTypeInstance.IsInstanceOfType(a.Value)) r.Add(a.Value);
			}
			return r.ToArray();
		}
	}

	// file:// is read at once but, as in Unity, arrives with the next Host.Step; http(s):// is read on a background task
	// that Host.Step waits for; then at most bytesPerFrame bytes per Host.Step become available, so progress goes 0..1
	// over frames. The results are read on the main thread.
	public sealed class WWW : IDisposable
	{
		public static int bytesPerFrame = 64 * 1024;
		static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly string _url;
		readonly Task<KeyValuePair<byte[], string>> _fetch;
		byte[] _data = new byte[0];
		string _error;
		bool _arrived;
		int _available;
		Texture2D _texture;

		public WWW(string url)
		{
			_url = url ?? string.Empty;
			if (_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				var path = _url.Substring(7);
				if (!File.Exists(path)) path = Uri.UnescapeDataString(path);
				try { _data = File.ReadAllBytes(path); }
				catch (Exception e) { _error = "Couldn't open file " + path + ": " + e.Message; }
			}
			else if (_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || _url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				_fetch = Task.Run(() => Fetch(_url));
			else { _error = "Unsupported URL: " + _url; _arrived = true; }
			Engine.Downloads.Add(this);
		}

		static async Task<KeyValuePair<byte[], string>> Fetch(string url)
		{
			try
			{
				using (var response = await _http.GetAsync(url).ConfigureAwait(false))
				{
					var bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					return new KeyValuePair<byte[], string>(bytes, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (Exception e) { return new KeyValuePair<byte[], string>(new byte[0], e.Message); }
		}

		// Once per Host.Step; true when finished.
		internal bool Advance()
		{
			if (!_arrived && _fetch != null)
			{
				var r = _fetch.Result;
				_data = r.Key;
				_error = r.Value;
			}
			_arrived = true;
			if (_error == null) _available = (int)Math.Min(_data.Length, (long)_available + bytesPerFrame);
			return isDone;
		}

		public bool isDone => _arrived && (_error != null || _available >= _data.Length);
		public float progress => !_arrived ? 0f : _error != null || _data.Length == 0 ? 1f : (float)_available / _data.Length;
		public string error => _error;
		public byte[] bytes => _data;
		public string text => TextAsset.Decode(_data);
		// Named after the file without extension once the data is in; before that an unnamed 8x8 dummy, as in Unity.
		public Texture2D texture
		{
			get
			{
				if (_texture != null) return _texture;
				if (!_arrived) return new Texture2D(8, 8);
				bool file = _url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
				var path = file ? _url : Uri.UnescapeDataString(_url.Split('?', '#')[0]);
				var tex = new Texture2D(8, 8) { name = Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf('/') + 1)) };
				tex.LoadImage(_data);
				return _texture = tex;
			}
		}
		public void Dispose() => Engine.Downloads.Remove(this);
	}
}
