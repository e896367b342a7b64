/*
 * Drives the classic mode end to end through the Play harness. Each test clicks named UI objects,
 * waits on scene or singleton state, and checks both the labels shown and the server-side user
 * data. The constructor swaps GameServer.State.Clock for a clock that starts at the real clock's
 * reading and advances with Unity's Time.time, and Dispose puts the saved clock back. Round times,
 * rewards and bests therefore follow game time within each test. StartGame and Tap are public and
 * static, and InfiniteTests reuses them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The classic game. The server runs on the game's time here, so that the scores repeat.
public class ClassicTests : IDisposable
{
	/// <summary>
	/// This field is initialised before the constructor replaces the static clock, so Dispose can
	/// restore it. xUnit builds a new instance for each test, so each test saves and restores the
	/// clock around its own run.
	/// </summary>
	readonly Func<long> wallClock = GameServer.State.Clock;

	public ClassicTests()
	{
		// The real clock is read once. The new clock is that start plus Time.time in milliseconds,
		// truncated, so 12.5 s of game time gives start + 12500.
		long start = wallClock();
		GameServer.State.Clock = () => start + (long)(Time.time * 1000);
	}

	/// <summary>
	/// xUnit calls Dispose after each test, including a failed one, so a failing test still hands
	/// the real clock back.
	/// </summary>
	public void Dispose() { GameServer.State.Clock = wallClock; }

	// From the main menu: playMenu, the mode's button, play; true when the round runs.
	public static bool StartGame(Play play, int mode)
	{
		// The waits let each menu scene finish loading before the next click lands. The second
		// bt_play press is on the mode screen, after a mode has been chosen.
		play.Wait(0.5f);
		play.Do("click bt_play");
		play.Wait(0.5f);
		play.Do("click bt_mode_" + mode);
		play.Do("click bt_play");
		// Either manager counts as running, so one helper serves classic (mode 1) and infinite
		// (mode 2) callers. The result of Until is returned rather than asserted, leaving the
		// assertion to the caller.
		return play.Until(() => (GameClassicManager.instance != null && GameClassicManager.instance.gameStart) ||
			(GameInfiniteManager.instance != null && GameInfiniteManager.instance.gameStart));
	}

	// Taps each number's tile, found on the board by its cell name; wrongBefore taps another tile first.
	public static void Tap(Play play, int from, int to, int wrongBefore = 0)
	{
		// The board is looked up on every call, so Tap works on whatever board the current round
		// built. findPosition maps a number to its tile index.
		BtnNumberCollection board = GameObject.Find("BtnNumberObject").GetComponent<BtnNumberCollection>();
		for (int n = from; n <= to; n++)
		{
			// With wrongBefore 7, the tile for 8 is tapped just before the tile for 7, which puts
			// exactly one wrong tap in the sequence.
			if (n == wrongBefore) play.Do("click " + Cell(board.findPosition(n + 1)));
			play.Do("click " + Cell(board.findPosition(n)));
		}
	}

	/// <summary>
	/// Turns a 0-based index on a five-column grid into a 1-based row followed by a 1-based column.
	/// Index 7 gives row 2, column 3, so "23".
	/// </summary>
	static string Cell(int pos) { return (pos / 5 + 1) + "" + (pos % 5 + 1); }

	/// <summary>
	/// Formats milliseconds as minutes and seconds with a trailing dot, which is the prefix of the
	/// result label. For example, 83450 ms gives "01.23.".
	/// </summary>
	static string Clock(long ms) { return (ms / 60000).ToString("00") + "." + (ms / 1000 % 60).ToString("00") + "."; }

	[Fact]
	public void AClassicGameGoesFromThePlayMenuToItsResultAndPaysTheCoins()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User user = play.server.State.Users.Single();
			Assert.True(StartGame(play, 1));
			// No loading overlay may remain once the round has started.
			Assert.Null(LoadingUI.instance);
			Assert.Equal(4, user.Data["banana"]);
			// Taps 1 to 50, with one wrong tap just before 7.
			Tap(play, 1, 50, 7);
			Assert.True(play.Until(() => Application.loadedLevelName == "ResultSingleHighScore"));
			play.Wait(0.1f);
			long score = user.Data["classicBest"];
			// The score is the round's time in milliseconds, so with the game clock it lands
			// between 1.6 and 2 seconds.
			Assert.InRange(score, 1600, 2000);
			Assert.Equal(score, user.Data["classicCurrent"]);
			// The label begins with the minutes and seconds from Clock and then ends in two more
			// digits.
			Assert.StartsWith(Clock(score), play.Label("txtResult"));
			Assert.Matches(@"^\d\d\.\d\d\.\d\d$", play.Label("txtResult"));
			Assert.Equal("109", play.Label("txtReward"));
			// The coin balance is 1000 more than the 109 reward, the same offset the infinite test
			// sees with a reward of 27 and a balance of 1,027.
			Assert.Equal(1109, user.Data["coin"]);
			play.Do("click btnOk");
			Assert.True(play.Until(() => mainMenu.instance != null));
			play.Wait(0.5f);
			// The main menu shows the coin balance with a thousands separator.
			Assert.Equal("1,109", play.Label("sp_plusCoin/txCount"));
		}
	}

	[Fact]
	public void PauseLeavesItsTimeOutResumeGoesOnQuitGoesToThePlayMenuAndTheTogglesMute()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			Assert.True(StartGame(play, 1));
			Tap(play, 1, 3);
			play.Do("click btnPause");
			Assert.NotNull(SingleGamePauseUI.instance);
			// Seconds and milliseconds are read while paused. After five seconds of game time, the
			// same pair must still show.
			string paused = play.Label("lblTimerSecond") + "." + play.Label("lblTimerMilis");
			play.Wait(5);
			// The buttons ending in 1 mute music and sound effects, and btBGM0 unmutes music
			// again.
			play.Do("click btBGM1");
			play.Do("click btSFX1");
			Assert.True(SoundManager.instance.bgmMute && SoundManager.instance.sfxMute);
			play.Do("click btBGM0");
			Assert.False(SoundManager.instance.bgmMute);
			Assert.Equal(paused, play.Label("lblTimerSecond") + "." + play.Label("lblTimerMilis"));
			play.Do("click btnResume");
			Assert.Null(SingleGamePauseUI.instance);
			Assert.True(GameClassicManager.instance.gameStart);
			// The five paused seconds did not count, so the seconds label still reads 00 after
			// resuming.
			Assert.Equal("00", play.Label("lblTimerSecond"));
			Tap(play, 4, 5);
			play.Do("click btnPause");
			play.Wait(0.1f);
			play.Do("click btnQuit");
			play.Wait(0.5f);
			Assert.Equal("playMenu", Application.loadedLevelName);
			Assert.Null(GameClassicManager.instance);
			// Quitting in the middle of a round records no classic best.
			Assert.Equal(0, play.server.State.Users.Single().Data["classicBest"]);
		}
	}

	[Fact]
	public void WithNoBananaTheServerSays13AndThePlayMenuOpensNeedBanana()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User user = play.server.State.Users.Single();
			// Both keys change under the state's lock, so any code that locks the same object
			// never sees one key changed without the other.
			lock (play.server.State)
			{
				user.Data["banana"] = 0;
				user.Data["bananaTimer"] = GameServer.State.Now;
			}
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click bt_mode_1");
			play.Do("click bt_play");
			Assert.True(play.Until(() => Player.Scenes().Contains("WarningOkScene")));
			play.Wait(0.1f);
			Assert.StartsWith("You don't have banana to play the game", play.Label("txLabel"));
			Assert.Null(GameClassicManager.instance);

			// After a restart the tutorial scene shows. Clicking bgScene6 leaves it, and the play
			// menu then opens the needBanana popup instead of a round.
			play.Restart();
			Assert.True(play.Until(() => Player.Scenes().Contains("tutorialScene")));
			play.Wait(0.5f);
			play.Do("click bgScene6");
			play.Do("click bt_play");
			play.Wait(0.5f);
			play.Do("click bt_play");
			play.Wait(0.1f);
			Assert.Contains("needBanana", Player.Scenes());
			// The invite button in that popup has its collider disabled for this guest player.
			Assert.False(GameObject.Find("btnInvite").collider.enabled);
			play.Do("click btnClose");
			Assert.DoesNotContain("needBanana", Player.Scenes());
			play.Do("click bt_play");
			play.Wait(0.1f);
			// The shop button replaces the popup with the shop scene.
			play.Do("click btnShop");
			Assert.Contains("shop2Scene", Player.Scenes());
			Assert.DoesNotContain("needBanana", Player.Scenes());
		}
	}

	[Fact]
	public void ANewBestShowsTheHighScoreResultAndPassingAFriendTheRankUpAnIdleRoundLosesTheBonus()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User user = play.server.State.Users.Single(), friend;
			lock (play.server.State)
			{
				friend = play.server.State.NewUser("friend1", "Friend", false);
				friend.Data["classicCurrent"] = 30000;
				user.Friends.Add(friend.Id);
				// The user's best of 40000 ms is behind the friend's 30000 ms, so nextLabel shows
				// the friend's time as the one to beat.
				user.Data["classicCurrent"] = user.Data["classicBest"] = 40000;
			}
			Assert.True(StartGame(play, 1));
			Assert.Equal("00.30.00", play.Label("nextLabel"));
			// Waiting 16 s of game time before tapping makes the round slow. It is still under
			// 40000 ms and so a new best, but the reward drops to 10.
			play.Wait(16);
			Tap(play, 1, 50);
			Assert.True(play.Until(() => Application.loadedLevelName == "ResultSingleHighScore"));
			play.Wait(0.1f);
			Assert.Equal("10", play.Label("txtReward"));
			play.Do("click btnOk");
			play.Wait(0.1f);
			Assert.Equal("RankUp", Application.loadedLevelName);
			Assert.Equal(user.Name, play.Label("rows0/lblName"));
			// Only the first six characters are compared, because Clock gives just the minutes and
			// seconds.
			Assert.Equal(Clock(user.Data["classicCurrent"]), play.Label("rows0/lblScore").Substring(0, 6));
			Assert.Equal("Friend", play.Label("rows1/lblName"));
			Assert.Equal("00.30.00", play.Label("rows1/lblScore"));
			play.Do("click btnOk");
			Assert.True(play.Until(() => mainMenu.instance != null));

			// Lowering the best to 1000 ms means the next round cannot beat it, so the plain
			// ResultSingle scene shows and the best stays unchanged.
			lock (play.server.State) user.Data["classicBest"] = 1000;
			Assert.True(StartGame(play, 1));
			Tap(play, 1, 50);
			Assert.True(play.Until(() => Application.loadedLevelName == "ResultSingle"));
			play.Wait(0.1f);
			Assert.Equal(1000, user.Data["classicBest"]);
			play.Do("click btnOk");
			// With no new best there is no RankUp scene, and OK goes straight to the main menu.
			Assert.Equal("mainMenu", Application.loadedLevelName);
		}
	}
}
