// The rules, branches and error paths the jobs rest on, through the app's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using CelebrityFramework.BaseClasses;
using com.shephertz.app42.paas.sdk.csharp.upload;
using Photo = com.shephertz.app42.paas.sdk.csharp.gallery.Album.Photo;
using Xunit;

/// <summary>
/// Tests the app's classes below the UI, one rule or error path per test: page history on bare
/// GameObjects, RSS parsing, description cutting, gallery and video path checks, a one-page grid,
/// pairing rules, the tilt dead zone and failure messages from the service calls. The helpers build
/// bare nodes, call non-public methods by reflection, and reset static state before and after each
/// test, so page history and singletons never leak between tests.
/// </summary>
public class RuleTests
{
	// Records the page messages PageHistoryManager broadcasts.
	class Pg : MonoBehaviour
	{
		/// <summary>
		/// Static and shared by every Pg, so messages from all pages land in one list in broadcast
		/// order; WithPages clears it.
		/// </summary>
		public static List<string> Log = new List<string>();
		void OnThisPageShown(string m) { Log.Add(name + " shown:" + m); }
		void OnThisPageHidden(string m) { Log.Add(name + " hidden:" + m); }
		void OnReturnToThisScreen(string m) { Log.Add(name + " return:" + m); }
	}

	/// <summary>
	/// SetParent with false keeps the local transform, so a child's position stays relative to its
	/// parent.
	/// </summary>
	static GameObject Node(string name, GameObject parent = null, bool page = false)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (page) go.AddComponent<Pg>();
		return go;
	}

	/// <summary>
	/// Finds the method by name among both public and non-public instance methods. The inner
	/// exception is rethrown so that Assert.Throws and failures see the method's own exception.
	/// </summary>
	static object Call(object target, string method, params object[] args)
	{
		try { return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	static T OnPage<T>(string page) where T : Component { return PageManager.Instance.GetPageByName(page).GetComponent<T>(); }

	/// <summary>
	/// Logs each page change as "change old&gt;new", with "-" when there is no old page. The
	/// finally block unregisters the callback and resets even when the test fails.
	/// </summary>
	static void WithPages(Action<List<string>> test)
	{
		App.Reset();
		Pg.Log.Clear();
		OnPageChangeCallback cb = (o, n) => Pg.Log.Add("change " + (o == null ? "-" : o.name) + ">" + n.name);
		PageHistoryManager.SetOnPageChangeCallback(cb);
		try { test(Pg.Log); }
		finally { PageHistoryManager.UnsetOnPageChangeCallback(cb); App.Reset(); }
	}

	/// <summary>
	/// Showing the current page again without the sub flag, or going back from the only page, logs
	/// nothing. When a page is popped, the incoming page gets shown and then return, the outgoing
	/// page gets hidden, and the change callback comes last. GoToWildPage replaces the whole
	/// history with its page.
	/// </summary>
	[Fact]
	public void PageHistoryStackAndBroadcastOrder()
	{
		WithPages(log => {
			GameObject a = Node("A", null, true), b = Node("B", null, true), c = Node("C", null, true);
			PageHistoryManager.ShowPage(a, "a");
			PageHistoryManager.ShowPage(a, "again");
			PageHistoryManager.GoBack();
			Assert.Equal(new[] { "A shown:a", "change ->A" }, log);
			Assert.True(PageHistoryManager.IsOnLastPage);

			log.Clear();
			PageHistoryManager.ShowPage(b, "b");
			// The third argument lets B be pushed on top of itself as a second entry carrying the
			// message "sub".
			PageHistoryManager.ShowPage(b, "sub", true);
			Assert.Equal(new[] { "B shown:b", "A hidden:a", "change A>B", "B shown:sub", "change B>B" }, log);

			log.Clear();
			PageHistoryManager.GoBack();
			PageHistoryManager.GoBack();
			// The first GoBack pops B:sub back to B:b, and the second pops B:b back to A. Each pop
			// follows the shown, return, hidden, change order.
			Assert.Equal(new[] { "B shown:b", "B return:b", "B hidden:sub", "change B>B", "A shown:a", "A return:a", "B hidden:b", "change B>A" }, log);
			Assert.Same(a, PageHistoryManager.GetCurrentPage());

			PageHistoryManager.ShowPage(b, "b");
			log.Clear();
			PageHistoryManager.GoToWildPage(c);
			PageHistoryManager.GoToWildPage(c);
			PageHistoryManager.GoBack();
			// The second GoToWildPage and the GoBack log nothing, because C is the only page left.
			Assert.Equal(new[] { "C shown:", "C return:", "B hidden:b", "change B>C" }, log);
			Assert.True(PageHistoryManager.IsOnLastPage);
			Assert.False(PageHistoryManager.IsPageInHistory(a) || PageHistoryManager.IsPageInHistory(b));
		});
	}

	/// <summary>
	/// GoBackUntilRegisteredPageGroupIsRemoved pops the pages above the group page and the group
	/// page itself, stopping at A. A page shown with plain ShowPage does not count as a group.
	/// </summary>
	[Fact]
	public void PageGroupIsPoppedWholeButNeverTheBottomPage()
	{
		WithPages(log => {
			GameObject a = Node("A", null, true), g = Node("G", null, true);
			PageHistoryManager.ShowPage(a);
			PageHistoryManager.ShowPageAsScreenGroup(g);
			PageHistoryManager.ShowPage(Node("H", null, true));
			PageHistoryManager.ShowPage(Node("I", null, true), "", true);
			Assert.True(PageHistoryManager.IsRegisteredScreenGroupPresent);
			PageHistoryManager.GoBackUntilRegisteredPageGroupIsRemoved();
			Assert.Same(a, PageHistoryManager.GetCurrentPage());
			Assert.True(PageHistoryManager.IsOnLastPage && PageHistoryManager.IsRegisteredPageGroupRemoved);
			Assert.Equal("G hidden:", log.Last(l => l.Contains("hidden")));
			PageHistoryManager.ShowPage(g);
			Assert.False(PageHistoryManager.IsRegisteredScreenGroupPresent);

			// A group at the bottom: the loop stops there.
			PageHistoryManager.ClearHistory();
			PageHistoryManager.ShowPageAsScreenGroup(g);
			PageHistoryManager.ShowPage(Node("J", null, true));
			PageHistoryManager.GoBackUntilRegisteredPageGroupIsRemoved();
			Assert.Same(g, PageHistoryManager.GetCurrentPage());
			Assert.True(PageHistoryManager.IsOnLastPage);
		});
	}

	/// <summary>
	/// Items with no content are skipped, while an item with only a title is kept. Descriptions
	/// drop HTML comments and tags, decode entities (the en dash becomes '-'), keep an escaped tag
	/// as literal text, and turn br into a newline. Image URLs come from img tags and then
	/// media:content. The constructor argument caps the entry count.
	/// </summary>
	[Fact]
	public void RssReadsItemsCleansTextAndSkipsEmptyItems()
	{
		string feed = "<rss xmlns:media=\"http://search.yahoo.com/mrss/\"><channel><item/>"
			+ "<item><title>A &lt;b&gt;bold&lt;/b&gt; move</title><link>http://x/1</link>"
			+ "<pubDate><![CDATA[Tue, 02 Jan 2024 10:00:00 GMT]]></pubDate>"
			+ "<description><![CDATA[<!-- ad <b>x</b> --><p>He said &quot;hi&quot; &#8211; it&#8217;s&nbsp;&lt;b&gt; ok<br/>next<img src=\"http://x/a.jpg\" alt=\"a\"/></p>]]></description>"
			+ "<media:content url=\"http://x/m.jpg\"/></item>"
			+ "<item></item><item><title>Second</title><description/></item><item><title>Third</title></item></channel></rss>";
		Rss rss = new Rss(10);
		rss.Parse(feed);
		Assert.True(rss.IsInitialized);
		Assert.Equal(new[] { "A bold move", "Second", "Third" }, rss.Entries.Select(e => e.Title));
		Rss.RssEntry first = rss.Entries[0];
		Assert.Equal("Tue, 02 Jan 2024 10:00:00 GMT", first.ExactDate);
		Assert.Equal("http://x/1", first.Link);
		Assert.Equal(new[] { "http://x/a.jpg", "http://x/m.jpg" }, first.ImageUrls);
		Assert.Equal("He said \"hi\" - it's <b> ok\nnext", first.PlainTextDescription);
		Assert.Equal("", rss.Entries[1].PlainTextDescription);
		Assert.Empty(rss.Entries[1].ImageUrls);

		// With a cap of 2, only the first two non-empty items are read.
		Rss two = new Rss(2);
		two.Parse(feed);
		Assert.Equal(new[] { "A bold move", "Second" }, two.Entries.Select(e => e.Title));

		Rss none = new Rss(10);
		none.Parse("<rss><channel><item/></channel></rss>");
		Assert.Empty(none.Entries);

		// A date whose CDATA markers come escaped reads as the bare date too.
		Rss escaped = new Rss(10);
		escaped.Parse("<rss><channel><item><pubDate>&lt;![CDATA[Tue, 02 Jan 2024]]&gt;</pubDate></item></channel></rss>");
		Assert.Equal("Tue, 02 Jan 2024", escaped.Entries[0].ExactDate);
	}

	/// <summary>
	/// The limit is 180 characters: 180 stay whole, while 181 become 177 plus "...", which is 180
	/// again.
	/// </summary>
	[Fact]
	public void DescriptionIsCutOnlyWhenLongerThanItsMaximum()
	{
		App.Reset();
		RSSLayoutSetter layout = Node("News").AddComponent<RSSLayoutSetter>();
		Func<string, string> format = s => (string)Call(layout, "FormatDescription", s);
		string max = new string('x', 180);
		Assert.Equal(max, format(max));
		Assert.Equal(new string('y', 177) + "...", format(new string('y', 181)));
		App.Reset();
	}

	/// <summary>
	/// AddToDownloads drops photos whose resolved path leaves the gallery folder, and photos
	/// already on disk, so only "new" is queued and counted. SavePath throws for the same escaping
	/// paths. A sibling folder whose name merely begins with Gallery is refused too, and no folder
	/// is created for it.
	/// </summary>
	[Fact]
	public void GalleryRefusesPathsOutsideItAndSkipsPhotosOnDisk()
	{
		using (App app = new App().Start())
		{
			PhotoLayoutSetter layout = OnPage<PhotoLayoutSetter>("Gallery");
			Dictionary<Photo, string> queue = App.Get<Dictionary<Photo, string>>(layout, "FilesToDownload");
			string onDisk = app.Write("data/Gallery/Tour/old.jpg", "old");
			Photo escape = new Photo { name = "../../escape" }, sibling = new Photo { name = "x" }, old = new Photo { name = "old" }, fresh = new Photo { name = "new" };
			layout.AddToDownloads(escape, "Tour");
			layout.AddToDownloads(sibling, "../GalleryX");
			layout.AddToDownloads(old, "Tour");
			layout.AddToDownloads(fresh, "Tour");
			Assert.Equal(new[] { fresh }, queue.Keys);
			Assert.Equal(1, App.Get<int>(layout, "newUpdatesCount"));
			Assert.Throws<ArgumentException>(() => layout.SavePath(escape, "Tour"));
			Assert.Throws<ArgumentException>(() => layout.SavePath(sibling, "../GalleryX"));
			Assert.Equal(Path.GetFullPath(onDisk), Path.GetFullPath(layout.SavePath(old, "Tour")));
			Assert.False(Directory.Exists(Path.Combine(app.Data, "GalleryX")));
		}
	}

	/// <summary>
	/// A name that leaves the Videos folder is not written, an existing file keeps its bytes, and a
	/// new name is saved with .mp4 added. The WWW reads its bytes from a file URL.
	/// </summary>
	[Fact]
	public void VideoSaveRefusesNamesOutsideVideosAndKeepsExistingFiles()
	{
		using (App app = new App().Start())
		{
			VideoManager videos = OnPage<VideoManager>("Videos");
			WWW www = new WWW("file://" + app.Write("cloud/upload/clip.mp4", "new bytes"));
			string existing = app.Write("data/Videos/clip.mp4", "old bytes");
			Call(videos, "SaveFile", www, new Upload.File { name = "../Videos_x" });
			Call(videos, "SaveFile", www, new Upload.File { name = "clip" });
			Call(videos, "SaveFile", www, new Upload.File { name = "other" });
			Assert.False(File.Exists(Path.Combine(app.Data, "Videos_x.mp4")));
			Assert.Equal("old bytes", File.ReadAllText(existing));
			Assert.Equal("new bytes", File.ReadAllText(Path.Combine(app.Data, "Videos", "other.mp4")));
		}
	}

	/// <summary>
	/// The root stays inactive while the fields are set, since Unity runs a component's start-up
	/// only once its object is active. With a single page, the label reads Page 1 and both buttons
	/// are hidden.
	/// </summary>
	[Fact]
	public void GridButtonsHideWithOnePage()
	{
		App.Reset();
		GameObject root = Node("OneGrid");
		root.SetActive(false);
		GameObject scroll = Node("Scroll", root);
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
		GameObject pages = Node("Pages", scroll);
		Node("Background", Node("Page1", pages)).AddComponent<UITexture>();
		GridNavigationManager one = root.AddComponent<GridNavigationManager>();
		Scene.Set(one, "_grid", pages.AddComponent<UIGrid>());
		Scene.Set(one, "_gridCenterOnChild", pages.AddComponent<UICenterOnChild>());
		Scene.Set(one, "pageLabel", Node("Label", root).AddComponent<UILabel>());
		Scene.Set(one, "prevButton", Node("Prev", root));
		Scene.Set(one, "nextButton", Node("Next", root));
		root.SetActive(true);
		Host.Run(0.5f);
		Assert.Equal("Page 1", App.Get<UILabel>(one, "pageLabel").text);
		Assert.False(App.Get<GameObject>(one, "prevButton").activeSelf || App.Get<GameObject>(one, "nextButton").activeSelf);
		App.Reset();
	}

	/// <summary>
	/// A second tap on the first card does not make it the second card. A third card tapped while
	/// two are face up is ignored until the mismatch flips back. Cards that are already paired and
	/// fed in again do not raise the count.
	/// </summary>
	[Fact]
	public void GamePairRules()
	{
		using (App app = new App().Start())
		{
			app.Do("tap GameButton", "wait 1");
			GameManager game = OnPage<GameManager>("Game");
			Func<string, GameItem> card = n => Player.Find(n).GetComponent<GameItem>();
			Func<string, float> back = n => card(n).transform.Find("CardBack").localScale.y;
			GameItem c1 = card("Card01"), c2 = card("Card02"), c3 = card("Card03");

			app.Do("tap Card01", "tap Card01");
			Assert.Same(c1, App.Get<GameItem>(game, "_firstItem"));
			Assert.Null(App.Get<GameItem>(game, "_secondItem"));

			app.Do("tap Card03", "tap Card05", "wait 0.5");
			Assert.Same(c1, App.Get<GameItem>(game, "_firstItem"));
			Assert.Same(c3, App.Get<GameItem>(game, "_secondItem"));
			Assert.Equal(0f, back("Card03"));
			Assert.Equal(1f, back("Card05"));
			app.Do("wait 1");
			Assert.Null(App.Get<GameItem>(game, "_firstItem"));
			Assert.Equal(1f, back("Card01"));

			for (int i = 1; i <= 16; i++) app.Do("tap Card" + i.ToString("00"));
			Assert.Equal(8, App.Get<int>(game, "_currentPairedCount"));
			UIPanel complete = Player.Find("CompletePanel").GetComponent<UIPanel>();
			Assert.Equal(0f, complete.alpha);
			// The complete panel stays at alpha 0 until the four second wait has passed.
			app.Do("wait 4");
			Assert.Equal(1f, complete.alpha);
			Assert.False(c1.gameObject.activeSelf);

			game.AddItemToCompare(c1);
			game.AddItemToCompare(c2);
			Assert.Equal(8, App.Get<int>(game, "_currentPairedCount"));
		}
	}

	/// <summary>
	/// A tilt of magnitude 0.49 leaves the bar at 0.5, while 0.5 moves it by about 0.1 in one
	/// second.
	/// </summary>
	[Fact]
	public void TiltHasADeadZone()
	{
		using (App app = new App().Start())
		{
			UIScrollBar bar = Player.Find("ToolbarScrollBar").GetComponent<UIScrollBar>();
			bar.value = 0.5f;
			app.Do("tilt -0.49", "wait 1");
			Assert.Equal(0.5f, bar.value);
			app.Do("tilt 0.5", "wait 1");
			Assert.InRange(bar.value, 0.55f, 0.65f);
		}
	}

	/// <summary>
	/// Missing albums, a missing album name and an empty upload folder each end as a status text or
	/// an error line rather than an exception. The video table is left without rows.
	/// </summary>
	[Fact]
	public void App42FailuresReachTheCallbacks()
	{
		using (App app = new App().Start())
		{
			// No photo has been saved yet, so there is no gallery folder to list.
			Assert.DoesNotContain("DirectoryNotFoundException", app.Do("tap GalleryButton", "wait 1"));
			PhotoLayoutSetter layout = OnPage<PhotoLayoutSetter>("Gallery");
			UILabel status = App.Get<UILabel>(layout, "_galleryStatusLabel");
			Assert.Equal("Albums for the user 'Sample Owner' do not exist.", status.text);
			app.Write("cloud/gallery/Sample Owner/Tour/a.jpg", "jpg");
			// A user album now exists in the cloud, so only the unknown album name produces this
			// message.
			layout.GetAllPhotosByAlbumNameFromServer("Missing");
			app.Do("wait 0.2");
			Assert.Equal("Album 'Missing' of the user 'Sample Owner' does not exist.", status.text);

			string output = app.Do("tap VideosButton", "wait 1", "tap LocalButton", "wait 0.5");
			Assert.Contains("[error] App42 files: No files have been uploaded.", output);
			Assert.Equal(0, Player.Find("VideoTable").transform.childCount);
		}
	}
}
