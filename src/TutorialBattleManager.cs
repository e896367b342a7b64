using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The tutorial's practice battle (scene TutorialGameBattle): the solo battle of GameBattleManager against the
/// practice room's assistants, played on the client, as the tutorial rooms talk to no server. What the battle would
/// ask of the server is answered here: the deal (the player with the two basic cards the room gave, 1 and 5), the
/// start, the assistants' own taps (one number every pace half-seconds each, stopping short of the last, so the
/// practice is the player's to win) and the item box (its info line; a Back sends the aimed assistant back). When the
/// player reaches the last number the tutorial's result follows (LocalData1ToSky.TutorToResult) with the numbers each
/// one reached.
/// </summary>
public class TutorialBattleManager : GameBattleManager {
	public static new TutorialBattleManager instance = null;

	protected int[] practiceCards = { 1, 5 };
	protected string[] practiceNames = { "Assistant 1", "Assistant 2" };
	protected string resultScene = "ResultBattleWinner";

	static readonly int[] pace = { 3, 4 };

	int ticks = 0;
	bool finished = false;

	void Awake () {
		instance = this;
		GameBattleManager.instance = this;
	}

	void OnDestroy(){
		instance = null;
		GameBattleManager.instance = null;
	}

	// the practice players are -1, -2, ... (no user has such an id)
	protected override void Send(string type, SFSObject obj)
	{
		if (type == "302")
		{
			SFSObject each = new SFSObject();
			each.PutSFSObject(LocalData1ToSky.instance.userId.ToString(), PracticePlayer(LocalData1ToSky.instance.userName, practiceCards[0], practiceCards[1]));
			for (int i = 0; i < practiceNames.Length; i++)
				each.PutSFSObject((-1 - i).ToString(), PracticePlayer(practiceNames[i], 0, 0));
			SetNumberData(Deal(lastNumber + 24), each);
		}
		else if (type == "301")
		{
			StartGame();
			InvokeRepeating("PracticeTap", 0.5f, 0.5f);
		}
		else if (type == "341")
		{
			GetBattleInfo(LocalData1ToSky.instance.userId, obj.GetInt("4"), obj.GetInt("310"));
			if (obj.GetInt("4") == 1)
				OtherMoved(obj.GetInt("310"), Mathf.Max(1, OtherWait(obj.GetInt("310")) - 2 - Bonus(1)));
		}
		if (numbers.waitNumber > lastNumber && !finished)
		{
			finished = true;
			CancelInvoke("PracticeTap");
			Invoke("ShowResult", 2f);
		}
	}

	static SFSObject PracticePlayer(string name, int card1, int card2)
	{
		SFSObject o = new SFSObject();
		o.PutUtfString("name", name);
		o.PutInt("card1", card1);
		o.PutInt("card2", card2);
		o.PutInt("start", 1);
		return o;
	}

	// 1..count: the board's first 25 shuffled, then each refill of ten shuffled apart
	static int[] Deal(int count)
	{
		int[] deal = new int[count];
		for (int i = 0; i < count; i++)
			deal[i] = i + 1;
		for (int from = 0; from < count; from = from < 25 ? 25 : from + 10)
		{
			for (int i = Mathf.Min(count, from < 25 ? 25 : from + 10) - 1; i > from; i--)
			{
				int j = Random.Range(from, i + 1);
				int temp = deal[i];
				deal[i] = deal[j];
				deal[j] = temp;
			}
		}
		return deal;
	}

	void PracticeTap()
	{
		if (!isGameStart)
			return;
		ticks++;
		for (int i = 0; i < pace.Length; i++)
		{
			int id = -1 - i;
			if (ticks % pace[i] == 0 && OtherWait(id) < lastNumber)
				OtherMoved(id, OtherWait(id) + 1);
		}
	}

	void ShowResult()
	{
		LocalData1ToSky.instance.battleNumbers.Clear();
		LocalData1ToSky.instance.battleNumbers.Add(lastNumber);
		for (int i = 0; i < practiceNames.Length; i++)
			LocalData1ToSky.instance.battleNumbers.Add(OtherWait(-1 - i) - 1);
		LocalData1ToSky.instance.TutorToResult = true;
		Application.LoadLevel(resultScene);
	}
}
