// One test a job, typed as a user would through the example's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Phone {

	[Fact]
	public void AllSkinShowsFifteenNewestFirst() {
		Assert.Equal(Ids("sort-date.php").Take(15), Tiles("AllSkin"));
		Assert.Contains("screen: All Skin", output.ToString());
	}

	[Fact]
	public void PopularShowsFifteenMostDownloadedFirst() {
		Do("click btn_popular");
		Assert.Equal(Ids("sort-download.php").Take(15), Tiles("Popular"));
		Assert.Contains("screen: Popular Skin", output.ToString());
	}

	[Fact]
	public void PullingDownAndReleasingRefreshes() {
		Do("click btn_popular");
		string last = Tiles("Popular").Last();
		// The last popular tile gets 100000 downloads on the server, so after the refresh it
		// should come first.
		Get("change-download.php?id=" + last + "&download=100000");
		// drag -200 moves the pointer from the screen middle, y 400, down to y 200 over ten frames
		// before the release.
		Do("drag -200");
		Assert.Equal(last, Tiles("Popular")[0]);
	}

	[Fact]
	public void ScrollingToTheBottomLoadsMore() {
		// drag 800 moves the pointer from y 400 up to y 1200; after it, every skin of the date
		// list is shown in order.
		Do("drag 800");
		Assert.Equal(Ids("sort-date.php"), Tiles("AllSkin"));
		// A second drag at the end of the list must raise nothing; the player loop prints script
		// exceptions instead of throwing them, so the output is searched for them.
		Do("drag 800");
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void TappingATileOpensTheSkin() {
		string[] skin = Skin("pinkbear");
		Do("click pinkbear");
		Assert.Equal(skin[2], Text("skinName"));
		Assert.Equal(": " + skin[4], Text("author"));
		Assert.Equal(skin[5], Text("desc"));
		// Each sample picture is an object tagged Sample, one for each picture the skin has.
		Assert.Equal(int.Parse(skin[8]), GameObject.FindGameObjectsWithTag("Sample").Length);
	}

	[Fact]
	public void FavouriteIsKeptAndListed() {
		Do("click pinkbear", "click btn_addFave", "click btn_home", "click btn_favorite");
		// Favourites are kept as ids, each preceded by |.
		Assert.Equal("|pinkbear", PlayerPrefs.GetString("favoriteData"));
		Assert.Equal(new[] { "pinkbear" }, Tiles("Favorite"));
		// A favourite whose skin has left the server gets the error picture; the rest still load.
		PlayerPrefs.SetString("favoriteData", "|gone|pinkbear");
		Do("click btn_favorite");
		Assert.Equal(new[] { "gone", "pinkbear" }, Tiles("Favorite"));
	}

	[Fact]
	public void DownloadOpensTheMarketAndIsCounted() {
		int downloads = int.Parse(Skin("nightsky")[6]);
		Do("click nightsky", "click btn_download");
		Assert.Contains("open: market://details?id=theme.nightsky", output.ToString());
		Assert.Equal(downloads + 1, int.Parse(Skin("nightsky")[6]));
	}

	[Fact]
	public void SearchListsTheMatches() {
		// Typed text reaches only the focused text area, so the search box must be opened before
		// typing.
		Do("click btn_optionOpen", "click btn_dropSearch", "type bear", "click SearchButton");
		Assert.Equal(new[] { "pinkbear" }, Tiles("Search"));
	}

	[Fact]
	public void ContactMailsSupport() {
		Do("click btn_optionOpen", "click btn_dropContact");
		Assert.Contains("open: mailto:support@skins.example", output.ToString());
	}

	[Fact]
	public void PushOpensTheNamedSkin() {
		Do("push nosuchskin", "push lemon");
		Assert.DoesNotContain("Exception", output.ToString());
		Assert.True(Shown("[HEADER SELECTED PUSH]"));
		Assert.Equal(": " + Skin("lemon")[4], Text("author"));
		// A push while the samples load: those of the new skin load once each.
		GameObject.Find("PushHandler").SendMessage("PushHandle", "nightsky");
		for (int i = 0; i < 3; i++)
			Player.Step();
		Do("push pinkbear");
		Assert.Equal(3, Tiles("Sample").Count(name => name.StartsWith("pinkbear")));
	}

	[Fact]
	public void HomeReturnsToTheList() {
		Do("click pinkbear", "click btn_home");
		Assert.False(Shown("[HEADER SELECTED]"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Sample"));
		Assert.Equal(15, Tiles("AllSkin").Length);
		// Back while the samples load: the next skin still loads its own.
		Player.Press(GameObject.Find("pinkbear"), new Vector3(0, 0, 0));
		Player.Step();
		Player.Release();
		Player.Step();
		Do("key Escape", "click nightsky");
		Assert.Contains("nightsky_sample1", Tiles("Sample"));
	}

	[Fact]
	public void QuitAsksFirst() {
		Do("key Escape", "click btn_no");
		Assert.False(Shown("[QUIT]"));
		Assert.False(Application.hasQuit);
		Do("key Escape", "click btn_yes");
		// hasQuit also ends Host's command loop and its frame runs.
		Assert.True(Application.hasQuit);
	}
}
