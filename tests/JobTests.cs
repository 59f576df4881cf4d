// One test per job the app does: the app started as the example starts it and driven by the user's commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FullInspector;
using FullInspector.Serializers.ProtoBufNet;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using CelebrityFramework.BaseClasses;
using CelebrityFramework.NGUIExtensions;
using CelebrityFramework.NGUIExtensions.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the whole app end to end: each test starts it through App.Start on fresh temporary folders,
/// sends user commands through App.Do (tap, wait, show, drag, pinch, tilt, type), then checks the
/// printed scene dump, Host.DeviceLog, files under the data and cloud folders, and live component
/// state. Tests that need server content write it under the cloud folder before starting. Each app
/// sits in a using block, so Dispose resets the engine's static state and deletes the folders even
/// when an assertion fails. The last test is different: it builds a protobuf model directly and
/// never starts the app.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Resolves a scene object by the same path syntax that commands use and returns its component,
	/// for checks that need live values rather than the printed dump.
	/// </summary>
	static T Of<T>(string path) where T : Component { return Player.Find(path).GetComponent<T>(); }

	/// <summary>
	/// Checks the start-up layout. There are six pages in a fixed order under the UIRoot and only
	/// Home is active. Each panel is anchored to the root with every edge one unit outside the
	/// root's edge.
	/// </summary>
	[Fact]
	public void StartShowsHomePage()
	{
		using (App app = new App().Start())
		{
			Transform root = GameObject.FindWithTag("UIRoot").transform;
			// App.Get walks up the base types, so the field is found whichever class in
			// PageManager's hierarchy declares it.
			List<GameObject> pages = App.Get<List<GameObject>>(PageManager.Instance, "_pages");
			Assert.Equal(new[] { "Home", "Gallery", "Videos", "News", "Game", "Grid" }, pages.Select(p => p.name));
			foreach (GameObject page in pages)
			{
				UIPanel panel = page.GetComponent<UIPanel>();
				Assert.Same(root, page.transform.parent);
				Assert.Equal(page.name == "Home", page.activeSelf);
				Assert.Same(root, panel.leftAnchor.target);
				Assert.Equal(new[] { -1, 1, -1, 1 }, new[] { panel.leftAnchor.absolute, panel.rightAnchor.absolute, panel.bottomAnchor.absolute, panel.topAnchor.absolute });
			}
			// History starts with the first page, Home, as the current page.
			Assert.Same(pages[0], PageHistoryManager.GetCurrentPage());
		}
	}

	/// <summary>
	/// Appends one word per page message in arrival order, so a single string captures the whole
	/// show, hide and return sequence of the page it is attached to.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public string Got = "";
		void OnThisPageShown(string m) { Got += "shown "; }
		void OnThisPageHidden(string m) { Got += "hidden "; }
		void OnReturnToThisScreen(string m) { Got += "returned "; }
	}

	/// <summary>
	/// Input is off while the 0.5 second transition runs and back on once it ends. Back pops to the
	/// previous page and deactivates the page it leaves.
	/// </summary>
	[Fact]
	public void NavigationFollowsHistory()
	{
		using (App app = new App().Start())
		{
			GameObject home = PageManager.Instance.GetPageByName("Home"), gallery = PageManager.Instance.GetPageByName("Gallery");
			Probe probe = gallery.AddComponent<Probe>();
			// The show command runs right after the tap, while the transition is still in
			// progress.
			Assert.Contains("page: Gallery   input: off", app.Do("tap GalleryButton", "show"));
			Assert.Contains("page: Gallery   input: on", app.Do("wait 0.5", "show"));
			Assert.False(home.activeSelf);
			Assert.Equal(1f, gallery.GetComponent<UIPanel>().alpha);
			// Videos is pushed over Gallery and Back pops it, so Gallery becomes current again.
			app.Do("tap VideosButton", "wait 0.5", "tap BackButton", "wait 0.5");
			Assert.Same(gallery, PageHistoryManager.GetCurrentPage());
			Assert.False(PageManager.Instance.GetPageByName("Videos").activeSelf);
			// HomeButton returns to Home and leaves one page in history.
			Assert.Contains("page: Home   input: on", app.Do("tap VideosButton", "wait 0.5", "tap HomeButton", "wait 0.5", "show"));
			Assert.True(PageHistoryManager.IsOnLastPage);
			Assert.True(home.activeSelf && !gallery.activeSelf);
			// Trace: the first tap gives "shown", Videos covering Gallery gives "hidden", Back
			// gives "shown returned", and the second Videos tap gives the final "hidden". Going
			// Home afterwards adds nothing, because Gallery is already hidden.
			Assert.Equal("shown hidden shown returned hidden ", probe.Got);
		}
	}

	/// <summary>
	/// Hiding the menu slides the toolbar to y -700 and drops every web view inset to zero. Showing
	/// it restores top 100 and bottom 120.
	/// </summary>
	[Fact]
	public void MenuHidesAndWebViewFollows()
	{
		using (App app = new App().Start())
		{
			string hidden = app.Do("tap NewsButton", "wait 0.5", "tap HideMenuButton", "wait 0.5", "show");
			Assert.Contains("web view NewsWebView: insets top 0 bottom 0 left 0 right 0", hidden);
			Assert.Contains("Menu/Toolbar sprite toolbar alpha 1 at (0,-700)", hidden);
			// Exactly one "hiding" line, so one tap runs the hide once.
			Assert.Single(hidden.Split('\n'), l => l.Trim() == "hiding");
			// show comes before the wait, so the restored insets are already set at the start of
			// the show animation, not only at its end.
			string shown = app.Do("tap ShowMenuButton", "show", "wait 0.5");
			Assert.Contains("web view NewsWebView: insets top 100 bottom 120 left 0 right 0", shown);
			Assert.Single(shown.Split('\n'), l => l.Trim() == "showing");
			Assert.Equal(new Vector3(0, 590, 0), Player.Find("Menu/Header").transform.localPosition);
		}
	}

	/// <summary>
	/// The header label shows a sprite named after the current page, takes the tint colour, and
	/// fades with the menu.
	/// </summary>
	[Fact]
	public void HeaderLabelFollowsPages()
	{
		using (App app = new App().Start())
		{
			Assert.Contains("HeaderLabel sprite Gallery alpha 1", app.Do("tap GalleryButton", "wait 0.5", "show"));
			UISprite label = Of<UISprite>("HeaderLabel");
			// After returning Home and tinting, the sprite name is empty and the colour is the
			// tint value.
			app.Do("tap HomeButton", "wait 0.5", "tap TintHeaderButton");
			Assert.Equal("", label.spriteName);
			Assert.Equal(new Color(1f, 0.8f, 0.2f, 1f), label.color);
			app.Do("tap HideMenuButton", "wait 0.5");
			Assert.Equal(0f, label.alpha);
			app.Do("tap ShowMenuButton", "wait 0.5");
			Assert.Equal(1f, label.alpha);
		}
	}

	/// <summary>
	/// A preset photo and two cloud photos go through one download pass. One of them vanishes after
	/// the list is built.
	/// </summary>
	[Fact]
	public void GalleryDownloadsNewPhotos()
	{
		using (App app = new App())
		{
			app.Write("presets/preset.jpg", "p");
			app.Write("cloud/gallery/Sample Owner/Beach_Trip/sea.jpg", "jpg");
			string lost = app.Write("cloud/gallery/Sample Owner/Beach_Trip/wave.jpg", "jpg");
			// After one second the download list already holds both cloud photos, so deleting one
			// now makes only its download fail.
			app.Start().Do("tap GalleryButton", "wait 1");
			File.Delete(lost);
			string status = app.Do("wait 4", "show");
			Assert.True(File.Exists(Path.Combine(app.Data, "Gallery", "App Photos", "preset.jpg")));
			Assert.Equal("jpg", File.ReadAllText(Path.Combine(app.Data, "Gallery", "Beach_Trip", "sea.jpg")));
			// The failed download wrote nothing, so it is tried again next time.
			Assert.False(File.Exists(Path.Combine(app.Data, "Gallery", "Beach_Trip", "wave.jpg")));
			// The counter reaches 2 of 2, so the failed item still counts toward progress.
			Assert.Contains("GalleryStatus \"Download Progress of item 2 out of 2 is 100.00%\"", status);
			// The last photo was written before the albums were rebuilt, so its album shows it.
			Assert.Contains(" texture sea alpha 1", status);
			// A second start on the same data folder finds sea.jpg already on disk and wave.jpg no
			// longer in the cloud, so nothing is new.
			Assert.Contains("There are no new updates available at this time...", app.Start().Do("tap GalleryButton", "wait 1", "show"));
		}
	}

	/// <summary>
	/// Albums come from the data folder alone. Three albums fill a grid two columns wide, with
	/// columns 220 apart and rows 170 apart going down, so the third album lands on row 1, column
	/// 0.
	/// </summary>
	[Fact]
	public void GalleryBrowsesAlbums()
	{
		using (App app = new App())
		{
			foreach (string photo in new[] { "Old_Town/a.jpg", "Old_Town/b.png", "Zoo/c.jpg", "Park/d.jpg" }) app.Write("data/Gallery/" + photo, "x");
			string albums = app.Start().Do("tap GalleryButton", "wait 1", "show");
			string[] lines = albums.Split('\n');
			// The underscore in the folder name Old_Town is shown as a space.
			Assert.Contains("NameLabel \"Old Town\"", albums);
			Assert.Contains("Row: 1 - Column: 0 texture", albums);
			Assert.Contains("at (0,-170)", lines.First(l => l.Contains("Row: 1 - Column: 0 texture")));
			Assert.Contains("at (220,0)", lines.First(l => l.Contains("Row: 0 - Column: 1 texture")));
			// The fifth '/'-separated segment of the dump line is the tile's object name, which
			// the tap command accepts.
			string tile = lines.First(l => l.Contains("NameLabel \"Old Town\"")).Split('/')[4];
			string zoo = lines.First(l => l.Contains("NameLabel \"Zoo\"")).Split('/')[4];
			Assert.Contains(tile + " texture album_selected", app.Do("tap " + tile, "wait 1", "show"));
			// Selecting another album turns the first tile back to one of its photos, either a or
			// b, since their order is not fixed.
			Assert.Matches(tile + " texture [ab] ", app.Do("tap " + zoo, "wait 1", "show"));
			string thumbs = app.Do("tap " + tile + "/PressLabel", "wait 1", "show");
			Assert.Contains("at (220,0)", thumbs.Split('\n').Single(l => l.Contains("ThumbnailPhotosParent/ Column-1 texture ")));
			// The album's two photos fill columns 0 and 1 in either order, so the expected name in
			// column 0 is whichever photo column 1 does not hold.
			Assert.Contains("ThumbnailPhotosParent/ Column-0 texture " + (thumbs.Contains("Column-1 texture a ") ? "b" : "a"), thumbs);
			Assert.DoesNotContain("Row: ", thumbs);
			// Back removes the thumbnails and brings the album tiles back.
			string back = app.Do("tap GalleryBackButton", "wait 1", "show");
			Assert.DoesNotContain("Column-0", back);
			Assert.Contains("Row: 1 - Column: 0 texture", back);
		}
	}

	/// <summary>
	/// Double tap toggles the photo between its slot at scale 1 and the preview at scale 2.
	/// Pinching open or closed moves it the same way.
	/// </summary>
	[Fact]
	public void GalleryZoomsPhoto()
	{
		using (App app = new App())
		{
			app.Write("presets/preset.jpg", "p");
			// The preset is the only album, so it sits at row 0, column 0; tapping it and then its
			// PressLabel opens it.
			app.Start().Do("tap GalleryButton", "wait 1", "tap Row: 0 - Column: 0", "tap Row: 0 - Column: 0/PressLabel", "wait 1");
			// The name starts with a space, as in the dump. The slot is kept so the test can check
			// the photo's return.
			Transform photo = Player.Find(" Column-0").transform, slot = photo.parent;
			app.Do("doubletap  Column-0", "wait 0.5");
			Assert.Equal("ThumbnailPhotoPreview", photo.parent.name);
			Assert.Equal(2f, photo.localScale.x);
			Vector3 at = photo.localPosition;
			// While the photo is zoomed, a drag moves it.
			app.Do("drag 30 0 5");
			Assert.NotEqual(at, photo.localPosition);
			app.Do("doubletap  Column-0", "wait 0.5");
			Assert.Same(slot, photo.parent);
			Assert.Equal(1f, photo.localScale.x);
			// A 20-step pinch leaves the scale near 3.1, hence the range check.
			app.Do("pinch open 20");
			Assert.Equal("ThumbnailPhotoPreview", photo.parent.name);
			Assert.InRange(photo.localScale.x, 3f, 3.2f);
			app.Do("pinch close 20");
			Assert.Same(slot, photo.parent);
		}
	}

	/// <summary>
	/// Upload files become numbered entries, in the order the test relies on: 1 is clip, 2 is long,
	/// 3 is lost. Tapping an entry downloads it, tapping a downloaded entry plays it, and Delete
	/// removes its file.
	/// </summary>
	[Fact]
	public void VideosDownloadPlayDelete()
	{
		using (App app = new App())
		{
			app.Write("cloud/upload/clip.mp4", "video");
			// The .txt file next to clip.mp4 supplies the description shown on clip's entry.
			app.Write("cloud/upload/clip.mp4.txt", "A clip");
			// A one MiB file keeps its download running while clip's download starts.
			app.Write("cloud/upload/long.mp4", new string('v', 1 << 20));
			string lost = app.Write("cloud/upload/lost.mp4", "lost");
			app.Write("cloud/upload/notes.pdf", "notes");
			app.Start().Do("tap VideosButton", "wait 0.5");
			Assert.Contains("ChannelButton", app.Do("tap YoutubeButton", "show"));
			string local = app.Do("tap VideosBackButton", "tap LocalButton", "wait 0.5", "show");
			Assert.Contains("localVideo1/Button/Description \"A clip\"", local);
			Assert.Contains("localVideo1/Button/DownloadIcon", local);
			Assert.DoesNotContain("localVideo5", local);
			Assert.DoesNotContain("ChannelButton", local);
			string file = Path.Combine(app.Data, "Videos", "clip.mp4");
			// The long download is still running when the clip's starts; each saves its own bytes.
			Assert.Contains("Progress \"Play Video\"", app.Do("tap localVideo2/Button", "tap localVideo1/Button", "wait 1", "show"));
			Assert.Equal("video", File.ReadAllText(file));
			Assert.Equal(1 << 20, new FileInfo(Path.Combine(app.Data, "Videos", "long.mp4")).Length);
			// Removing the source after listing makes this download fail, so the entry keeps its
			// download icon and writes no file.
			File.Delete(lost);
			Assert.Contains("localVideo3/Button/DownloadIcon", app.Do("tap localVideo3/Button", "wait 0.5", "show"));
			Assert.False(File.Exists(Path.Combine(app.Data, "Videos", "lost.mp4")));
			app.Do("tap localVideo4/Button", "wait 0.5");
			Assert.False(Of<VideoButton>("localVideo4/Button").IsDownloading);
			// Clip is on disk now, so this tap plays it full screen from the data folder instead
			// of downloading it again.
			app.Do("tap localVideo1/Button");
			Assert.Contains("PlayFullScreenMovie " + app.Data + "/Videos/clip.mp4", Host.DeviceLog);
			// Deleting removes the file and returns the entry to its download state.
			string deleted = app.Do("tap localVideo1/Button/Delete", "wait 0.5", "show");
			Assert.False(File.Exists(file));
			Assert.Contains("localVideo1/Button/DownloadIcon", deleted);
		}
	}

	/// <summary>
	/// Three feed items make two entries, because the empty item is skipped. Escaped tags are
	/// stripped, and a 200-character description is cut to 177 characters plus "...", 180 in all.
	/// </summary>
	[Fact]
	public void NewsFeedBecomesEntries()
	{
		using (App app = new App())
		{
			string longText = new string('w', 200);
			string feed = app.Write("feed.xml", "<rss><channel><item><title>First</title><link>http://a/1</link><description>Short &lt;b&gt;one&lt;/b&gt;</description><pubDate>Mon, 01 Jan 2024</pubDate></item>"
				+ "<item><title>Second</title><link>http://a/2</link><description>" + longText + "</description></item><item/></channel></rss>");
			string news = app.Start(feed).Do("tap NewsButton", "wait 1", "show");
			Assert.Contains("/Title \"First\"", news);
			Assert.Contains("/Date \"Mon, 01 Jan 2024\"", news);
			Assert.Contains("/Description \"Short one\"", news);
			Assert.Contains("/Description \"" + longText.Substring(0, 177) + "...\"", news);
			Assert.Contains("/ReadMore \"Read more\" link http://a/2", news);
			// Only entry roots carry SetAnchors, so this filter counts entries rather than their
			// child widgets.
			UIWidget[] entries = Player.Find("NewsGrid").GetComponentsInChildren<UIWidget>().Where(w => w.GetComponent<SetAnchors>() != null).ToArray();
			Assert.Equal(2, entries.Length);
			Assert.Equal(665, entries[0].width);
			// Each entry sits 240 units below the one before it.
			Assert.Equal(-240f, entries[1].transform.localPosition.y - entries[0].transform.localPosition.y);
		}
	}

	/// <summary>
	/// A mismatched pair flips face down again after about 1.5 seconds, and the cards reshuffle on
	/// a timer. The test relies on consecutive card numbers forming pairs, so tapping 01 to 16 in
	/// order clears the board. Restart then deals a fresh face-down grid.
	/// </summary>
	[Fact]
	public void MemoryGameRoundAndRestart()
	{
		using (App app = new App().Start())
		{
			// The 5.5 second wait lets the intro after the BririraBubble tap finish before cards
			// accept taps.
			app.Do("tap GameButton", "wait 0.5", "tap StartButton", "wait 1", "tap BririraBubble", "wait 5.5");
			Transform grid = Player.Find("GameGrid").transform;
			Transform back1 = Player.Find("Card01/CardBack").transform;
			// Card01 and Card03 are not a pair: both are face up (back scale y 0) after 0.5
			// seconds and face down one second later.
			app.Do("tap Card01", "tap Card03", "wait 0.5");
			Assert.Equal(0f, back1.localScale.y);
			app.Do("wait 1");
			Assert.Equal(1f, back1.localScale.y);
			Vector3[] slots = grid.Cast<Transform>().Select(c => c.localPosition).ToArray();
			app.Do("wait 9");
			// After nine more seconds the card positions differ, so the cards were reshuffled.
			Assert.NotEqual(slots, grid.Cast<Transform>().Select(c => c.localPosition).ToArray());
			for (int i = 1; i <= 16; i++) app.Do("tap Card" + i.ToString("00"));
			Assert.Contains("CompleteLabel \"Well done!\" alpha 1", app.Do("wait 4", "show"));
			// Once the round is complete, every card has been removed from the grid.
			Assert.Equal(0, grid.childCount);
			app.Do("tap RestartButton", "wait 1");
			Assert.Equal(16, grid.childCount);
			foreach (Transform card in grid)
			{
				Assert.True(card.gameObject.activeSelf);
				Assert.Equal(1f, card.Find("CardBack").localScale.y);
			}
			for (int i = 1; i <= 16; i++) app.Do("tap Card" + i.ToString("00"));
			Assert.Contains("CompleteLabel \"Well done!\" alpha 1", app.Do("wait 4", "show"));
		}
	}

	/// <summary>
	/// Prev is hidden on the first page and Next on the last. The page being left sets its
	/// Background depth to -1, while the current page's Background is at 0.
	/// </summary>
	[Fact]
	public void PagedGridNavigates()
	{
		using (App app = new App().Start())
		{
			string first = app.Do("tap GridButton", "wait 1", "show");
			Assert.Contains("PageLabel \"Page 1\"", first);
			Assert.DoesNotContain("PrevButton", first);
			List<Transform> pages = App.Get<List<Transform>>(Object.FindObjectOfType<GridNavigationManager>(), "_gridPages");
			string middle = app.Do("tap NextButton", "wait 1", "show");
			Assert.Contains("PageLabel \"Page 2\"", middle);
			Assert.Contains("PrevButton", middle);
			Assert.Equal(-1, pages[0].Find("Background").GetComponent<UITexture>().depth);
			string last = app.Do("tap NextButton", "wait 1", "show");
			Assert.Contains("PageLabel \"Page 3\"", last);
			Assert.DoesNotContain("NextButton", last);
			Assert.Equal(0, Of<UITexture>("Page3/Background").depth);
			Assert.Equal(-1, pages[1].Find("Background").GetComponent<UITexture>().depth);
			Assert.Contains("PageLabel \"Page 2\"", app.Do("tap PrevButton", "wait 1", "show"));
		}
	}

	/// <summary>
	/// Every sound goes through the AudioManager's single source. A new sound stops the current one
	/// first, and changing page stops playback.
	/// </summary>
	[Fact]
	public void SoundsPlayThroughOneSource()
	{
		using (App app = new App().Start())
		{
			AudioSource source = Object.FindObjectOfType<AudioManager>().GetComponent<AudioSource>();
			app.Do("tap ChimeButton", "tap DrumButton");
			Assert.Equal("drum", source.clip.name);
			Assert.True(source.isPlaying);
			// The last two log entries show the stop coming before the new play.
			Assert.Equal(new[] { "AudioSource.Stop chime", "AudioSource.Play drum" }, Host.DeviceLog.Skip(Host.DeviceLog.Count - 2));
			app.Do("tap GalleryButton", "wait 0.5");
			Assert.False(source.isPlaying);
			Assert.Equal("AudioSource.Stop drum", Host.DeviceLog.Last());
		}
	}

	/// <summary>
	/// Of the two buttons, only WebsiteButton opens an address; the empty link logs no OpenURL.
	/// </summary>
	[Fact]
	public void LinksOpenTheirAddress()
	{
		using (App app = new App().Start())
		{
			app.Do("tap WebsiteButton", "tap EmptyLinkButton");
			Assert.Equal(new[] { "OpenURL https://www.example.com/jane-sample" }, Host.DeviceLog.Where(e => e.StartsWith("OpenURL")));
		}
	}

	/// <summary>
	/// A tilt of 0.3 is inside the dead zone and moves nothing. Holding tilt 1 and then -0.8 ends
	/// with the bar near 0.8, checked to one decimal place.
	/// </summary>
	[Fact]
	public void TiltScrollsToolbar()
	{
		using (App app = new App().Start())
		{
			UIScrollBar bar = Of<UIScrollBar>("ToolbarScrollBar");
			app.Do("tilt 0.3", "wait 1");
			Assert.Equal(0f, bar.value);
			app.Do("tilt 1", "wait 12");
			app.Do("tilt -0.8", "wait 2");
			Assert.Equal(0.8f, bar.value, 1);
		}
	}

	/// <summary>
	/// Start writes this device's token to the app user's devices file under cloud/push. Pushes to
	/// one user, or to all users, reach the registered devices.
	/// </summary>
	[Fact]
	public void PushNotificationsReachDevice()
	{
		using (App app = new App())
		{
			// Registers another user's device, so a push to all has a second target.
			app.Write("cloud/push/Other Fan/devices", "fan-token Android\n");
			app.Start();
			string token = App.Get<string>(Object.FindObjectOfType<AndroidPushNotification>(), "_deviceToken");
			Assert.Equal(token + " Android\n", File.ReadAllText(Path.Combine(app.Cloud, "push", "Sample Player", "devices")));
			Assert.Contains("Push Message is Here: Hello from the app", app.Do("tap PushUserButton"));
			Assert.Contains("message=Hello from the app", App42PushCallback.response);
			Assert.Contains("Push Message is Here: To all", app.Do("type PushMessage = To all", "tap PushAllButton"));
			// The other user's device receives the broadcast in its messages file.
			Assert.Equal("To all\n", File.ReadAllText(Path.Combine(app.Cloud, "push", "Other Fan", "messages")));
			Assert.Contains("Push Message is Here: To all", app.Do("tap LastMessageButton"));
			// A user with no devices file gets an error text in the callback response.
			app.Do("type PushUser = Nobody", "tap PushUserButton");
			Assert.Contains("No devices are registered for the user 'Nobody'", App42PushCallback.response);
		}
	}

	/// <summary>
	/// Builds the scene without App.Start and with an empty ad unit, so banner creation is retried.
	/// Once an id is set, the banner is sized, and later width changes on BannerArea reach the
	/// banner width.
	/// </summary>
	[Fact]
	public void BannerSizedAndRequestedAgain()
	{
		using (App app = new App())
		{
			App.Reset();
			Scene.Build(Settings.From(new[] { "--data", app.Data, "--ad-unit", "" }));
			// Within 0.2 seconds, creation is attempted at least twice.
			Assert.True(app.Do("wait 0.2").Split('\n').Count(l => l.StartsWith("[MoPub] createBanner")) >= 2);
			Scene.Set(MopubMediation.Instance, "_bannerAdUnitId", "home-banner");
			Assert.Contains("[MoPub] SetBannerSize 640x100", app.Do("wait 0.2"));
			Of<UIWidget>("BannerArea").width = 320;
			Assert.Equal(320, MoPubAndroid.bannerWidth);
		}
	}

	/// <summary>
	/// A short pinch already moves the scale from 1 to 3, a longer one ends at 5, and closing
	/// returns it to 1.
	/// </summary>
	[Fact]
	public void PinchSampleScalesInSteps()
	{
		using (App app = new App().Start())
		{
			Transform sample = Player.Find("PinchSample").transform;
			app.Do("pinch open 2");
			Assert.Equal(3f, sample.localScale.x);
			app.Do("pinch open 10");
			Assert.Equal(5f, sample.localScale.x);
			app.Do("pinch close 10");
			Assert.Equal(1f, sample.localScale.x);
		}
	}

	/// <summary>
	/// E is left null so the test can check that a null object reference comes back as null.
	/// </summary>
	[ProtoContract]
	public class Holder
	{
		[ProtoMember(1)] public Vector2 A;
		[ProtoMember(2)] public Vector3 B;
		[ProtoMember(3)] public Vector4 C;
		[ProtoMember(4)] public Texture2D D;
		[ProtoMember(5)] public Texture2D E;
	}

	/// <summary>
	/// Stands in for the store that serialization uses to keep object references. Each stored
	/// object gets its list index, null maps to -1 and back to null, and the list records exactly
	/// what was stored.
	/// </summary>
	class Operator : ISerializationOperator
	{
		public readonly List<Object> Stored = new List<Object>();
		public Object RetrieveObjectReference(int id) { return id < 0 ? null : Stored[id]; }
		public int StoreObjectReference(Object obj)
		{
			if (obj == null) return -1;
			Stored.Add(obj);
			return Stored.Count - 1;
		}
	}

	/// <summary>
	/// Vectors are written through VectorModelWorker. Unity objects go through the operator as
	/// indices, so the copy holds the same texture instance rather than a new one.
	/// </summary>
	[Fact]
	public void ProtoBufRoundTripsVectorsAndUnityObjects()
	{
		RuntimeTypeModel model = RuntimeTypeModel.Create();
		new VectorModelWorker().Work(model);
		new UnityObjectModelWorker().Work(model);
		Operator op = new Operator();
		// The operator is static and must be set before both Serialize and Deserialize, since each
		// resolves references through it.
		UnityObjectReferenceHack.ActiveOperator = op;
		Texture2D texture = new Texture2D(2, 2);
		MemoryStream stream = new MemoryStream();
		model.Serialize(stream, new Holder { A = new Vector2(1, 2), B = new Vector3(3, 4, 5), C = new Vector4(6, 7, 8, 9), D = texture });
		stream.Position = 0;
		Holder copy = (Holder)model.Deserialize(stream, null, typeof(Holder));
		Assert.Equal(new Vector2(1, 2), copy.A);
		Assert.Equal(new Vector3(3, 4, 5), copy.B);
		Assert.Equal(new Vector4(6, 7, 8, 9), copy.C);
		Assert.Same(texture, copy.D);
		Assert.Null(copy.E);
		// Only D's texture was stored, because the null in E never reaches the list.
		Assert.Equal(new Object[] { texture }, op.Stored);
	}
}
