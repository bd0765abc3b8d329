// The rules the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : Phone {

	[Fact]
	public void AnswerIsReadAsWholeRecordsOfNineFields() {
		List<DatabaseType> list = new List<DatabaseType>();
		// Split on '|', field 0 is empty, fields 1 to 9 make record a, field 10 is the empty
		// separator, and the trailing b, Beta, 2014 is only three fields, so exactly one entry
		// must come out.
		string answer = "|a|Alpha|20140101|Ann|Desc|7|m.a|2|01 Jan 2014||b|Beta|2014";
		// Calls the private InputData through reflection on the SystemManager of the [SYSTEM]
		// object, so parsing is checked without the server.
		typeof(SystemManager).GetMethod("InputData", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(GameObject.Find("[SYSTEM]").GetComponent<SystemManager>(), new object[] { list, answer.Split('|') });
		DatabaseType a = Assert.Single(list);
		Assert.Equal(("a", "Alpha", 20140101L, "Ann", "Desc", 7, "m.a", 2, "01 Jan 2014"),
			(a.skinID, a.skinName, a.releaseDate, a.author, a.skinDesc, a.totalDownload, a.market, a.totalImage, a.dateRelese));
	}

	[Fact]
	public void TilesFillRowsOfThreeColumns() {
		GameObject[] tiles = GameObject.FindGameObjectsWithTag("AllSkin");
		for (int i = 0; i < tiles.Length; i++) {
			// Tile i sits in column i % 3 and row i / 3: tile 4 is column 1, row 1, so x = 0 and y
			// = -2.95 - 3.67 = -6.62, checked to three decimals.
			Assert.Equal(-1.98f + 1.98f * (i % 3), tiles[i].transform.localPosition.x, 3);
			Assert.Equal(-2.95f - 3.67f * (i / 3), tiles[i].transform.localPosition.y, 3);
		}
	}

	[Fact]
	public void SkinWithKoreanLettersOpensInTheKoreanHeader() {
		Do("click babyshower");
		Assert.True(Shown("[HEADER SELECTED KOREAN]"));
		Assert.False(Shown("[HEADER SELECTED]"));
	}

	[Fact]
	public void FavouriteTappedAgainIsRemoved() {
		Do("click pinkbear", "click btn_addFave", "click btn_addFave");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("favoriteData"));
	}

	[Fact]
	public void DownloadIsCountedOncePerPhoneFromTheKoreanAndPushPages() {
		// Field 6 of a search2 record is the download count, as "7" lands in totalDownload in the
		// record parsed above.
		int korean = int.Parse(Skin("babyshower")[6]), push = int.Parse(Skin("lemon")[6]);
		// The second btn_download on babyshower must not add again, so each count rises by exactly
		// one.
		Do("click babyshower", "click btn_download", "click btn_download", "click btn_home_korean", "push lemon", "click btn_download");
		Assert.Equal(korean + 1, int.Parse(Skin("babyshower")[6]));
		Assert.Equal(push + 1, int.Parse(Skin("lemon")[6]));
		// The newest download comes first, and each id is prefixed by '|'.
		Assert.Equal("|lemon|babyshower", PlayerPrefs.GetString("downloadedSkinID"));
	}

	[Fact]
	public void PushPageHomeReturnsToTheList() {
		Do("push lemon", "click btn_home_push");
		Assert.False(Shown("[HEADER SELECTED PUSH]"));
		Assert.True(Shown("[PANEL ALL SKIN]"));
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void EscapeClosesWhatIsOpenBeforeAskingToQuit() {
		// Each Escape closes only the innermost open view, and the quit prompt appears only once
		// the list is back with nothing else open.
		Do("click pinkbear", "key Escape");
		Assert.False(Shown("[HEADER SELECTED]"));
		Do("click btn_optionOpen", "key Escape");
		Assert.False(Shown("[OPTION]"));
		Do("click btn_optionOpen", "click btn_dropSearch", "key Escape");
		Assert.Null(GUI.field);
		Do("click btn_optionOpen", "click btn_dropSearch", "type bear", "click SearchButton", "key Escape");
		Assert.True(Shown("[PANEL ALL SKIN]"));
		Assert.False(Shown("[QUIT]"));
		Do("key Escape");
		Assert.True(Shown("[QUIT]"));
	}

	[Fact]
	public void SearchFieldSendsOnlyText() {
		// An empty search must find nothing, and TapToClose must drop the text field.
		Do("click btn_optionOpen", "click btn_dropSearch", "click SearchButton");
		Assert.Empty(Tiles("Search"));
		Do("click TapToClose");
		Assert.Null(GUI.field);
		Do("click btn_optionOpen", "click btn_dropSearch", "type soft bear", "tap 430 680");
		Assert.Equal(new[] { "pinkbear" }, Tiles("Search"));
	}

	[Fact]
	public void OptionMenuClosesWhenTapped() {
		Do("click btn_optionOpen", "click [OPTION]");
		Assert.False(Shown("[OPTION]"));
	}
}
