/*
 * Plays the opening, a level story, the pre-ending and the third ending by tapping NextBtn and
 * waiting. At each step it checks the text, picture, music, ads and the progress kept in the PPMng
 * on the game manager. Opening a scene with the gallery argument adds CancelBtn or a close in
 * place of a reset. Replays from the gallery or after the opening was seen leave the recorded
 * state as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryTests {

	/// <summary>
	/// Read from the game manager on each use, so it follows the rebuilt scene.
	/// </summary>
	static PPMng gcPP { get { return Example.gcGm.GetComponent<PPMng>(); } }

	[Fact]
	public void Opening_shows_its_17_lines_then_records_the_opening_seen () {
		Example.Build();
		Play.Do("open StoryOp");
		Assert.Equal("BGM1", Play.Music());
		Assert.False(AdsManager.instance.bBannerShown);
		Assert.Equal(255, GameObject.Find("Fade").GetComponent<UISprite>().color.g);
		Assert.Equal("木匠师傅\n常常听到幻音", Play.Text("TextLabel"));
		Assert.Null(GameObject.Find("CancelBtn"));

		// The line changes at the middle of the crossfade.
		Play.Do("tap NextBtn");
		Assert.Equal("木匠师傅\n常常听到幻音", Play.Text("TextLabel"));
		// The new line is there by 0.6 s. Another 0.6 s makes 1.2 s per step, the wait the loop
		// below uses.
		Play.Do("wait 0.6");
		Assert.Equal("「嘿嘿、你在干什么呀？」", Play.Text("TextLabel"));
		Play.Do("wait 0.6");

		// The set counts distinct lines, 17 in all. The dictionary maps a step to its expected
		// picture, and steps without an entry are not checked.
		HashSet<string> hsText = new HashSet<string>{Play.Text("TextLabel")};
		Dictionary<int, string> dicPicture = new Dictionary<int, string>{{6, "common_black"}, {7, "1"}, {12, "1"}, {13, "2"}, {15, "3"}};
		for(int i = 2; i <= 17; i++){
			string strLog = Play.Do("tap NextBtn", "wait 1.2");
			hsText.Add(Play.Text("TextLabel"));
			if(dicPicture.ContainsKey(i)) Assert.Equal(dicPicture[i], Play.Sprite("Img1"));
			// The log returned by Play.Do shows a shake of Images on step 8 and no other step.
			Assert.Equal(8 == i, strLog.Contains("shake: Images"));
		}
		Assert.Equal(17, hsText.Count);
		Assert.Equal("渴望大叔回家……", Play.Text("TextLabel"));

		// The final tap shows the banner. The scene is still there at 2.9 s and gone at 3.0 s,
		// with iOpeningState 1 and BGM5 playing.
		Play.Do("tap NextBtn");
		Assert.True(AdsManager.instance.bBannerShown);
		Play.Do("wait 2.9");
		Assert.NotNull(GameObject.Find("StoryOp"));
		Play.Do("wait 0.1");
		Assert.Null(GameObject.Find("StoryOp"));
		Assert.Equal(1, gcPP.iOpeningState);
		Assert.Equal("BGM5", Play.Music());
	}

	[Fact]
	public void Opening_from_the_gallery_can_be_cancelled_and_a_replay_records_nothing () {
		Example.Build();
		Play.Do("open StoryOp gallery");
		Assert.NotNull(GameObject.Find("CancelBtn"));
		// Cancelling closes the scene, plays BGM5 and leaves iOpeningState at 0.
		Play.Do("tap CancelBtn");
		Assert.Null(GameObject.Find("StoryOp"));
		Assert.Equal("BGM5", Play.Music());
		Assert.Equal(0, gcPP.iOpeningState);

		// Seen before and no gallery index open: the music stays.
		gcPP.iOpeningState = 2;
		Play.Do("open StoryOp");
		// 18 tap-and-wait steps plus 2 s close the scene, and state 2 is not overwritten.
		for(int i = 1; i <= 18; i++) Play.Do("tap NextBtn", "wait 1.2");
		Play.Do("wait 2");
		Assert.Null(GameObject.Find("StoryOp"));
		Assert.Equal(2, gcPP.iOpeningState);
		Assert.Equal("BGM1", Play.Music());
	}

	[Fact]
	public void Level1_story_shows_four_texts_then_closes () {
		Example.Build();
		Play.Do("open StoryLv01_01");
		foreach(string strText in new string[]{"text01", "text02", "text03", "text04"}){
			// Each tap shows the next text. After the fourth the button turns into button_Close,
			// and one more tap closes the scene.
			Play.Do("tap NextBtn");
			Assert.Equal(strText, Play.Text("TextLabel"));
		}
		Assert.Equal("button_Close", Play.Sprite("NextBtn"));
		Play.Do("tap NextBtn");
		Assert.Null(GameObject.Find("StoryLv01_01"));
	}

	[Fact]
	public void PreEnding_records_the_ball_and_offers_ED3_only_with_all_33_balls () {
		Example.Build();
		// Opening the scene records story ball (1, 1) and clears goStoryBall.
		string strLog = Play.Do("open StoryPreED");
		Assert.Equal("4", Play.Sprite("Img1"));
		Assert.Equal("希望大叔平安无事的匹诺曹", Play.Text("TextLabel"));
		Assert.Equal("BGM6", Play.Music());
		Assert.True(gcPP.getPPGetStoryBall(1, 1));
		Assert.Null(Example.gcGm.goStoryBall);

		Play.Do("tap NextBtn", "tap NextBtn", "tap NextBtn", "tap NextBtn");
		Assert.Equal("接下来将\n何去何从呢……", Play.Text("TextLabel"));
		Play.Do("tap NextBtn");
		Assert.NotNull(GameObject.Find("FadeInOut"));
		Assert.Null(GameObject.Find("ChoiceBtn"));
		// Without the full set, the choice fades in with Img1 red at 100, ED1 only and no tirin
		// sound. After testSet on a rebuilt scene, ED3 appears with that sound.
		strLog = Play.Do("wait 1.2");
		Assert.Equal(100, GameObject.Find("Img1").GetComponent<UISprite>().color.r);
		Assert.NotNull(GameObject.Find("ED1"));
		Assert.Null(GameObject.Find("ED3"));
		Assert.DoesNotContain("tirin", strLog);
		Play.Do("wait 1.2");
		Assert.Null(GameObject.Find("FadeInOut"));

		Example.Build();
		Play.Do("open StoryPreED", "send StoryPreED testSet");
		strLog = Play.Do("tap NextBtn", "tap NextBtn", "tap NextBtn", "tap NextBtn", "tap NextBtn", "wait 1.2");
		Assert.NotNull(GameObject.Find("ED3"));
		Assert.Contains("sound: tirin", strLog);
	}

	[Fact]
	public void Ending3_from_play_ends_in_a_reset_and_from_the_gallery_in_a_close () {
		// Runs from play and then from the gallery. The gallery adds CancelBtn, ends on
		// button_Close_Large, keeps EndingState and leaves screen 2. Play ends on button_reset,
		// deletes EndingState and sets screen 1.
		foreach(bool bGallery in new bool[]{false, true}){
			Example.Build();
			Play.Do(bGallery ? "open StoryED3 gallery" : "open StoryED3");
			Assert.Equal("5", Play.Sprite("Img1"));
			Assert.Equal("曾经和大叔一起生活过的\n匹诺曹", Play.Text("TextLabel"));
			Assert.Equal("StoryED3Now", PlayerPrefs.GetString("EndingState"));
			Assert.Equal("BGM9", Play.Music());
			Assert.NotNull(GameObject.Find("StoryED3BGM"));
			Assert.Equal(bGallery, null != GameObject.Find("CancelBtn"));

			Play.Do("tap NextBtn");
			// The first tap tweens the button scale and text alpha but not the picture. Step 6
			// fades the picture to 6 and step 13 shows 10.
			Assert.True(GameObject.Find("NextBtn").GetComponent<TweenScale>().enabled);
			Assert.True(GameObject.Find("TextLabel").GetComponent<TweenAlpha>().enabled);
			Assert.False(GameObject.Find("Img1").GetComponent<TweenAlpha>().enabled);
			for(int i = 2; i <= 15; i++){
				Play.Do("tap NextBtn");
				if(6 == i){
					Assert.True(GameObject.Find("Img1").GetComponent<TweenAlpha>().enabled);
					Assert.Equal("6", Play.Sprite("Img1"));
				}
				if(13 == i) Assert.Equal("10", Play.Sprite("Img1"));
			}
			Assert.Equal("大叔温柔地抚摸着\n匹诺曹的头", Play.Text("TextLabel"));
			// After the last line the text clears and ED3Last appears with no NextBtn. The button
			// returns 2 s later.
			Play.Do("tap NextBtn", "wait 2");
			Assert.Equal("", Play.Text("TextLabel"));
			Assert.NotNull(GameObject.Find("ED3Last"));
			Assert.Null(GameObject.Find("NextBtn"));
			Play.Do("wait 2");
			Assert.Equal(bGallery ? "button_Close_Large" : "button_reset", Play.Sprite("NextBtn"));

			// Set to 2, so a reset from play shows as the change to 1.
			GamePropertyMng.iScreenNo = 2;
			Play.Do("tap NextBtn");
			Assert.Null(GameObject.Find("StoryED3"));
			Assert.Equal(bGallery, PlayerPrefs.HasKey("EndingState"));
			Assert.Equal(bGallery ? 2 : 1, GamePropertyMng.iScreenNo);
		}
	}

	[Fact]
	public void Buttons_send_their_function_with_their_arguments () {
		Example.Build();
		// FirstRoomBtn sets screen 2. The Close button in StoryLv01 closes it and plays BGM5.
		Play.Do("tap FirstRoomBtn");
		Assert.Equal(2, GamePropertyMng.iScreenNo);

		Play.Do("open StoryLv01", "tap Close");
		Assert.Null(GameObject.Find("StoryLv01"));
		Assert.Equal("BGM5", Play.Music());
	}
}
