/*
 * Plays the infinite mode (mode 2) using the classic helpers StartGame and Tap, and reads the
 * countdown from its minute, second and millisecond labels. A round ends only when the time runs
 * out, so Result waits up to the play time plus two seconds for the result scene. The tests cover
 * the board type, going past fifty, pausing, the hint for an idle player, the wrong-tap penalty
 * and the rank-up over a friend.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The infinite game: GameInfiniteManager on the board of type Infinite, the server's "9" rules and its "205".
public class InfiniteTests
{
	static float TimeLeft(Play play)
	{
		// Minutes are multiplied by 60 and added to seconds.milliseconds, parsed with the
		// invariant culture so the dot is the separator. For example, "01", "23" and "45" give
		// 83.45.
		return int.Parse(play.Label("lblTimerMinutes")) * 60 + float.Parse(play.Label("lblTimerSecond") + "." + play.Label("lblTimerMilis"), CultureInfo.InvariantCulture);
	}

	static bool Result(Play play, string scene)
	{
		// The timeout is PLAY_TIME + 2 seconds, since the round runs its full time. The short wait
		// afterwards lets the labels fill.
		bool shown = play.Until(() => Application.loadedLevelName == scene, GameInfiniteManager.PLAY_TIME + 2);
		play.Wait(0.1f);
		return shown;
	}

	[Fact]
	public void AnInfiniteGameGoesPastFiftyUntilTheTimeIsUpAndShowsTheNumberReached()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User user = play.server.State.Users.Single();
			Assert.True(ClassicTests.StartGame(play, 2));
			Assert.Null(LoadingUI.instance);
			Assert.Equal(BtnNumberCollection.GameType.Infinite, GameObject.Find("BtnNumberObject").GetComponent<BtnNumberCollection>().type);
			Assert.Equal(4, user.Data["banana"]);
			// After 55 has been tapped, the next number is 56 and the board already holds numbers
			// above 60.
			ClassicTests.Tap(play, 1, 55, 7);
			Assert.Equal("56", play.Label("lblNextNumber"));
			Assert.Contains(play.Show(), l => l.StartsWith("BtnNumberObject/") && int.Parse(l.Substring(l.IndexOf(" = ") + 3)) > 60);
			Assert.True(Result(play, "ResultSingleHighScore"));
			// The result is the last number reached, 55. No classic label is shown, and the reward
			// is 27 coins.
			Assert.Equal("55", play.Label("txtResult"));
			Assert.False(play.Active("lblClassic"));
			Assert.Equal("27", play.Label("txtReward"));
			Assert.Equal(55, user.Data["infiniteBest"]);
			Assert.Equal(55, user.Data["infiniteCurrent"]);
			play.Do("click btnOk");
			Assert.True(play.Until(() => mainMenu.instance != null));
			play.Wait(0.5f);
			Assert.Equal("1,027", play.Label("sp_plusCoin/txCount"));
		}
	}

	[Fact]
	public void PauseStopsTheInfiniteClockAndQuitLeavesForThePlayMenu()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			Assert.True(ClassicTests.StartGame(play, 2));
			ClassicTests.Tap(play, 1, 3);
			play.Do("click btnPause");
			play.Wait(0.1f);
			float left = TimeLeft(play);
			play.Wait(5);
			// Paused time does not pass, so the reading is unchanged after five seconds.
			Assert.Equal(left, TimeLeft(play));
			play.Do("click btnResume");
			Assert.Null(SingleGamePauseUI.instance);
			ClassicTests.Tap(play, 4, 5);
			// The two taps after resuming cost between 0.05 and 0.15 s of game time.
			Assert.InRange(left - TimeLeft(play), 0.05f, 0.15f);
			play.Do("click btnPause");
			play.Wait(0.1f);
			play.Do("click btnQuit");
			play.Wait(0.5f);
			Assert.Equal("playMenu", Application.loadedLevelName);
			Assert.Null(GameInfiniteManager.instance);
			Assert.Equal(0, play.server.State.Users.Single().Data["infiniteBest"]);
		}
	}

	[Fact]
	public void AWrongTapCostsASecondAnIdlePlayerGetsAHintAndPassingAFriendShowsTheRankUp()
	{
		using (Play play = new Play())
		{
			play.GuestToMainMenu();
			GameServer.User user = play.server.State.Users.Single(), friend;
			lock (play.server.State)
			{
				friend = play.server.State.NewUser("friend1", "Friend", false);
				friend.Data["infiniteCurrent"] = 5;
				user.Friends.Add(friend.Id);
				// The friend's 5 is ahead of the user's 3, so nextLabel shows 5 as the target.
				user.Data["infiniteCurrent"] = user.Data["infiniteBest"] = 3;
			}
			Assert.True(ClassicTests.StartGame(play, 2));
			Assert.Equal("5", play.Label("nextLabel"));
			// Staying idle past HINT_TIME shows the hint, and the tile for 1 pulses with a
			// ping-pong scale tween.
			play.Wait(GameInfiniteManager.HINT_TIME + 0.1f);
			Assert.True(play.Active("hint"));
			BtnNumberCollection board = GameObject.Find("BtnNumberObject").GetComponent<BtnNumberCollection>();
			Assert.Contains(board.arrayButton[board.findPosition(1)].GetComponents<TweenScale>(), t => t.style == UITweener.Style.PingPong);
			ClassicTests.Tap(play, 1, 1);
			Assert.False(play.Active("hint"));
			float left = TimeLeft(play);
			// Tap(2, 2, 2) taps 3 before 2. The countdown loses between WRONG_PENALTY and
			// WRONG_PENALTY plus 0.1 s.
			ClassicTests.Tap(play, 2, 2, 2);
			Assert.InRange(left - TimeLeft(play), GameInfiniteManager.WRONG_PENALTY, GameInfiniteManager.WRONG_PENALTY + 0.1f);
			ClassicTests.Tap(play, 3, 8);
			// Once 8 is past the friend's 5, the target label goes away.
			Assert.Null(play.Label("nextLabel"));
			Assert.True(Result(play, "ResultSingleHighScore"));
			play.Do("click btnOk");
			play.Wait(0.1f);
			Assert.Equal("RankUp", Application.loadedLevelName);
			Assert.Equal(user.Name, play.Label("rows0/lblName"));
			Assert.Equal("8", play.Label("rows0/lblScore"));
			Assert.Equal("Friend", play.Label("rows1/lblName"));
			Assert.Equal("5", play.Label("rows1/lblScore"));
			play.Do("click btnOk");
			Assert.Equal("mainMenu", Application.loadedLevelName);
		}
	}
}
