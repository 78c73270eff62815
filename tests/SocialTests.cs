/*
 * Drives the share button through taps, waits, pause and resume. It checks the pop-up, the share
 * address, the bonus that starts on return, the remainder saved across pauses, and the cooldown
 * before the button opens again. Timers are read back through PlayerPrefs keys, and end times are
 * whole seconds taken from DateTime ticks.
 */
using UnityEngine;
using Xunit;

public class SocialTests {

	/// <summary>
	/// Looked up on each use, since each test builds a new scene.
	/// </summary>
	static GameObject goSocialBtn { get { return GameObject.Find("SocialBtn"); } }

	[Fact]
	public void Share_starts_a_bonus_on_return_which_ends_after_17_seconds () {
		Example.Build();
		Play.Do("tap SocialBtn");
		// The tap first shows AllNoneActive. The pop-up appears under Panel4 only after half a
		// second, with a black background, and the ad icon stays hidden.
		Assert.NotNull(GameObject.Find("AllNoneActive"));
		Assert.Null(GameObject.Find("PopUpSocial"));
		Play.Do("wait 0.5");
		Assert.Equal("Panel4", GameObject.Find("PopUpSocial").transform.parent.name);
		Assert.NotNull(GameObject.Find("PopUpBgBlack"));
		Assert.False(AdsManager.instance.bIconShown);

		// PreBonusFlg is set before leaving. The share address opens at 1 s but not at 0.95 s, and
		// the pop-up and background close.
		Play.Do("tap TwitterBtn", "wait 0.95");
		Assert.Equal(1, PlayerPrefs.GetInt("PreBonusFlg"));
		Assert.Null(Application.strLastURL);
		Play.Do("wait 0.05");
		Assert.StartsWith("https://twitter.com/intent/tweet?text=", Application.strLastURL);
		Assert.Null(GameObject.Find("PopUpSocial"));
		Assert.Null(GameObject.Find("PopUpBgBlack"));

		// A pause and resume after sharing consumes PreBonusFlg. It starts the bonus with food
		// interval 1 and BGM3_2, and sets screen 2.
		Play.Do("pause", "resume");
		Assert.True(Example.gcGm.bFoodFeaverFlg);
		Assert.NotNull(GameObject.Find("ItemUseBg"));
		Assert.Equal(1f, Example.gcGm.fFoodInterval);
		Assert.Equal("BGM3_2", Play.Music());
		Assert.Equal(0, PlayerPrefs.GetInt("PreBonusFlg"));
		Assert.Equal(2, GamePropertyMng.iScreenNo);
		// BonusEndTime holds seconds counted from tick zero and lies three hours ahead: now plus
		// 10800, with two seconds allowed for the run.
		long lLeft = System.Convert.ToInt64(PlayerPrefs.GetString("BonusEndTime")) - System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
		Assert.InRange(lLeft, 3 * 3600 - 2, 3 * 3600);
		Assert.False(goSocialBtn.GetComponent<BoxCollider>().enabled);
		Assert.Equal("button_bg2_twitter_Now", Play.Sprite("SocialBtn"));
		Assert.False(Example.gcGm.bcFirstRoomBtn.enabled);

		// The bonus still runs at 16.9 s and has ended by 17.05 s, which returns the interval to 3
		// and the music to BGM3.
		Play.Do("wait 16.9");
		Assert.True(Example.gcGm.bFoodFeaverFlg);
		Play.Do("wait 0.15");
		Assert.False(Example.gcGm.bFoodFeaverFlg);
		Assert.Null(GameObject.Find("ItemUseBg"));
		Assert.Equal(3f, Example.gcGm.fFoodInterval);
		Assert.Equal("BGM3", Play.Music());
		// A second later the button shows OFF, the next-time label is checked and the first room
		// button is enabled again.
		Play.Do("wait 1");
		Assert.Equal("button_bg2_twitter_OFF", Play.Sprite("SocialBtn"));
		Assert.StartsWith("还有3时间0分", Play.Text("NextTimeLabel"));
		Assert.True(Example.gcGm.bcFirstRoomBtn.enabled);
	}

	[Fact]
	public void A_bonus_left_by_pausing_is_saved_and_restored () {
		Example.Build();
		// A remainder of 5 survives the pause and resumes as a bonus without writing BonusEndTime.
		// After 3 s the saved remainder is about 2.
		PlayerPrefs.SetFloat("BonusRemainTime", 5f);
		Play.Do("pause");
		Assert.Equal(5f, PlayerPrefs.GetFloat("BonusRemainTime"));
		Play.Do("resume");
		Assert.True(Example.gcGm.bFoodFeaverFlg);
		Assert.False(PlayerPrefs.HasKey("BonusEndTime"));
		Play.Do("wait 3", "pause");
		Assert.InRange(PlayerPrefs.GetFloat("BonusRemainTime"), 1.9f, 2.1f);
		Play.Do("resume", "wait 1.9");
		// 1.9 s after resuming, exactly one ItemUseBg exists. By 2.05 s the bonus has ended and
		// the remainder is 0.
		Assert.Single(Engine.objects, go => "ItemUseBg" == go.name);
		Play.Do("wait 0.15");
		Assert.False(Example.gcGm.bFoodFeaverFlg);
		Assert.Equal(0f, PlayerPrefs.GetFloat("BonusRemainTime"));

		// No bonus to restore: resuming starts nothing.
		Play.Do("pause", "resume");
		Assert.False(Example.gcGm.bFoodFeaverFlg);
	}

	[Fact]
	public void The_button_opens_again_once_the_cooldown_has_passed () {
		Example.Build();
		// While an item is in use, tapping the button opens no pop-up.
		Example.gcGm.bItemUseFlg = true;
		Play.Do("tap SocialBtn", "wait 1");
		Assert.Null(GameObject.Find("PopUpSocial"));
		Example.gcGm.bItemUseFlg = false;

		// The end time is two minutes in the past. NextTime shows it in yyyy/MM/dd HH:mm.
		// weCanSocial then sets the ON sprite, enables the collider and removes the countdown
		// label.
		System.DateTime dtEnd = System.DateTime.Now.AddMinutes(-2);
		PlayerPrefs.SetString("BonusEndTime", (dtEnd.Ticks / System.TimeSpan.TicksPerSecond).ToString());
		Play.Do("tap SocialBtn", "wait 0.5", "send Manager nextBonusTimeDisplay");
		Assert.Equal(dtEnd.ToString("yyyy/MM/dd HH:mm"), Play.Text("NextTime"));
		Play.Do("send Manager weCanSocial");
		Assert.Equal("button_bg2_twitter_ON", Play.Sprite("SocialBtn"));
		Assert.True(goSocialBtn.GetComponent<BoxCollider>().enabled);
		Assert.Null(GameObject.Find("NextTimeLabel"));
	}
}
