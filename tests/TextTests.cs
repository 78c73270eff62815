/*
 * Checks MyCSVLoad's parsing and text replacement, then the story and level-up text scenes driven
 * by awakeSerif and taps. The grid is indexed [row, column], and cells the text does not fill stay
 * null.
 */
using MyLibrary_CSVLoad;
using UnityEngine;
using Xunit;

public class TextTests {

	static PPMng gcPP { get { return Example.gcGm.GetComponent<PPMng>(); } }

	[Fact]
	public void CSV_cells_are_split_on_commas_outside_quotes () {
		// The three rows hold a quoted cell with a comma and doubled quotes, an empty first cell,
		// and a short last row. The grid still comes back 5 by 3.
		TextAsset ta = new TextAsset { text = "key,\"a, \"\"b\"\"\",c\n,x@y,\nlast,row\n" };
		string[,] grid = MyCSVLoad.CSVLoad(ta);
		Assert.Equal(new int[]{5, 3}, new int[]{grid.GetLength(0), grid.GetLength(1)});
		Assert.Equal("a, \"b\"", grid[0, 1]);
		Assert.Equal("c", grid[0, 2]);
		Assert.Equal("", grid[1, 0]);
		Assert.Equal("x@y", grid[1, 1]);
		Assert.Equal("row", grid[2, 1]);
		Assert.Null(grid[3, 0]);
		// A later row may be wider than the first, and the last row needs no newline.
		grid = MyCSVLoad.CSVLoad(new TextAsset { text = "a,b\nc,d,e\nf,g" });
		Assert.Equal("e", grid[1, 2]);
		Assert.Equal("g", grid[2, 1]);

		// An @ becomes a newline, and null and empty both give an empty string.
		Assert.Equal("x\ny", MyCSVLoad._TextReplacement("x@y"));
		Assert.Equal("", MyCSVLoad._TextReplacement(null));
		Assert.Equal("", MyCSVLoad._TextReplacement(""));
	}

	[Fact]
	public void Story_text_shows_each_row_of_its_key_then_closes_at_End () {
		Example.Build();
		// An unknown key leaves the label empty. StoryLv01 then shows its rows in order, each tap
		// with a book sound. The last tap closes the scene with the cancel sound and no music.
		Play.Do("open StoryLv01", "send StoryLv01 awakeSerif Nope");
		Assert.Equal("", Play.Text("TextLabel"));
		Play.Do("send StoryLv01 awakeSerif StoryLv01");
		Assert.Equal("text01", Play.Text("TextLabel"));
		Assert.Contains("sound: book", Play.Do("tap StoryLv01"));
		Assert.Equal("text02\ntext02", Play.Text("TextLabel"));
		Play.Do("tap StoryLv01");
		Assert.Equal("text03", Play.Text("TextLabel"));
		Assert.Contains("sound: cancel", Play.Do("tap StoryLv01"));
		Assert.Null(GameObject.Find("StoryLv01"));
		Assert.Null(Example.gcGm.asBgm.clip);
	}

	[Fact]
	public void Gallery_close_passes_the_third_argument_only_when_set () {
		// The case with BGM5 as the third argument plays it on close. The null case leaves no
		// clip.
		foreach(string strThird in new string[]{"BGM5", null}){
			Example.Build();
			Play.Do("open StoryLv01 gallery");
			GameObject.Find("Close").GetComponent<BtnMng>().strArrArg[2] = strThird;
			Play.Do("send StoryLv01 awakeSerif StoryLv02", "tap StoryLv01", "tap StoryLv01");
			Assert.Null(GameObject.Find("StoryLv01"));
			Assert.Equal(strThird, Example.gcGm.asBgm.clip ? Play.Music() : null);
		}
	}

	[Fact]
	public void LvUp_text_opens_help_when_new_and_shows_the_arrow_at_the_help_step () {
		Example.Build();
		// The first tap shows the text with the typewriter running. Two more taps close it and
		// open help.
		Play.Do("send LvUpText awakeSerif LvUp02", "tap LvUpText");
		Assert.Equal("text02\ntext02", Play.Text("Label"));
		Assert.True(GameObject.Find("Label").GetComponent<TypewriterEffect>().mActive);
		Play.Do("tap LvUpText", "tap LvUpText");
		Assert.Null(GameObject.Find("LvUpText"));
		Assert.NotNull(GameObject.Find("PopUpHelp"));

		Example.Build();
		// With iHelpState 2 the same taps open no help.
		gcPP.iHelpState = 2;
		Play.Do("send LvUpText awakeSerif LvUp02", "tap LvUpText", "tap LvUpText", "tap LvUpText");
		Assert.Null(GameObject.Find("LvUpText"));
		Assert.Null(GameObject.Find("PopUpHelp"));

		Example.Build();
		// With iHelpState 1 one tap closes the text and shows Arrow1 and the half blocker.
		gcPP.iHelpState = 1;
		Play.Do("send LvUpText awakeSerif LvUp02", "tap LvUpText");
		Assert.Null(GameObject.Find("LvUpText"));
		Assert.NotNull(GameObject.Find("Arrow1"));
		Assert.NotNull(GameObject.Find("AllNoneActiveHalf"));
	}
}
