/*
 * Runs one battle round from the deal to the finish. Start asks the server, SetNumberData lays out
 * the deal and answers, and StartGame begins the countdown. Update then drives the countdown
 * images, the turn switch and the rush clock each frame. Every request goes through Send, so the
 * subclass must set requestCmd in its Awake, which runs before Start. Taps come in from
 * BattleNumberCollection through NumberTapped and WrongTap, and the public Get* and ProcessOther*
 * calls change the same board and labels. Status texts, silence and the rush all run on float
 * timers that Update counts down.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

/// <summary>
/// What the solo and the team battle share: the board, the countdown, the player's own moves, the item box and
/// the monkey cards, the attacks and jokes that land on this board, the others' progress and the final rush. The
/// subclass sets requestCmd (the cmd its battle requests go on) and answers the calls SmartFoxManager makes with
/// its own signatures through the helpers here. preState: 0 waits for the board, 5 for StartGame, 10-25 counts
/// down 3, 2, 1, Go, 40 is the running game, 50 is over.
/// </summary>
public class BaseBattleManager : MonoBehaviour {

	/// <summary>
	/// The deal's last number: clearing it ends this player's race, whether by tap (n &gt;= 50) or
	/// by a forward (waitNumber &gt; 50).
	/// </summary>
	public const int lastNumber = 50;

	public BattleNumberCollection numbers;
	public HintCollection hint;

	public UILabel lblNextNumber;
	public UILabel lblInfo;
	public UILabel lblStatus;
	public UILabel lblRush;

	public GameObject img1 = null;
	public GameObject img2 = null;
	public GameObject imgGo = null;
	public GameObject imgFinish = null;

	public GameObject itemBox;
	public UILabel lblItem;
	public List<GameObject> cardButton = new List<GameObject>();
	public List<InfoMonkeyStar> cardInfo = new List<InfoMonkeyStar>();

	// one box per opponent, in the order the server lists the players
	public List<UILabel> lblOtherName = new List<UILabel>();
	public List<UILabel> lblOtherNumber = new List<UILabel>();
	public List<UILabel> lblOtherStatus = new List<UILabel>();

	public bool isGameStart = false;

	/// <summary>
	/// The extension cmd, which is also the key that carries each request's type inside the
	/// payload.
	/// </summary>
	protected string requestCmd;
	protected SFSObject playerData;
	/// <summary>
	/// Opponent ids in the order of the server's keys; a label box's index is an index into this
	/// list.
	/// </summary>
	protected List<int> others = new List<int>();
	/// <summary>
	/// The next number each opponent waits for, seeded from "start" and updated by OtherMoved; Aim
	/// ranks by it.
	/// </summary>
	protected Dictionary<int, int> otherWait = new Dictionary<int, int>();
	/// <summary>
	/// Players who left: Aim skips them, and in the team battle a gone partner makes every turn
	/// this player's.
	/// </summary>
	protected List<int> gone = new List<int>();
	protected int[] myCards = new int[2];
	/// <summary>
	/// The opponent picked on its box; 0 or a gone id makes Aim pick the leader.
	/// </summary>
	protected int target = 0;

	/// <summary>
	/// preState only moves forward: SetNumberData sets 5, StartGame 10, Update steps it by 5 and
	/// then to 40, and StopPlay to 50.
	/// </summary>
	int preState = 0;
	float counter = 0f;
	/// <summary>
	/// The item held, 1-9 as an index into itemNames plus one; 0 means none, and no new box is
	/// offered while one is held.
	/// </summary>
	int itemKind = 0;
	// the last tenth number that offered an item box: the server grants one a tenth reached
	int boxTenth = 0;
	bool[] cardUsed = new bool[2];
	float silenceTime = 0f;
	float statusTime = 0f;
	float[] otherStatusTime = new float[6];
	bool isRush = false;
	float rushTime = 0f;
	/// <summary>
	/// The turn last applied to the board's colliders; Update compares it with MyTurn() so
	/// colliders and the status change only on a switch.
	/// </summary>
	bool myTurn = true;

	static readonly string[] itemNames = { "Back", "Banana Bomb", "Mix", "Flip", "Forward", "Hint", "Light", "Shield", "Super Shield" };
	/// <summary>
	/// Only these card ids get a visible button and can be fired through UseCard.
	/// </summary>
	static readonly int[] activeCards = { 12, 24, 34, 44, 54, 25, 35, 30, 40, 50, 45 };

	void Start () {
		numbers.manager = this;
		lblNextNumber.text = string.Empty;
		lblInfo.text = string.Empty;
		lblStatus.text = string.Empty;
		lblRush.text = string.Empty;
		img1.SetActive(false);
		img2.SetActive(false);
		imgGo.SetActive(false);
		imgFinish.SetActive(false);
		itemBox.SetActive(false);
		// The request has no payload; preState stays 0 until SetNumberData arrives.
		Send("302", new SFSObject());
	}

	protected virtual void Send(string type, SFSObject obj)
	{
		// The type is stored under the key named by requestCmd.
		obj.PutUtfString(requestCmd, type);
		SmartFoxManager.instance.smartFox.Send(new ExtensionRequest(requestCmd, obj));
	}

	void Update () {
		if (silenceTime > 0f)
			silenceTime -= Time.deltaTime;
		if (statusTime > 0f)
		{
			statusTime -= Time.deltaTime;
			if (statusTime <= 0f)
				lblStatus.text = string.Empty;
		}
		for (int i = 0; i < lblOtherStatus.Count; i++)
		{
			if (otherStatusTime[i] > 0f)
			{
				otherStatusTime[i] -= Time.deltaTime;
				if (otherStatusTime[i] <= 0f)
					lblOtherStatus[i].text = string.Empty;
			}
		}

		if (isGameStart)
		{
			lblNextNumber.text = numbers.waitNumber.ToString();
			// MyTurn() is checked every frame because in the team battle it depends on waitNumber,
			// which moves with the player's and the partner's taps.
			if (MyTurn() != myTurn)
			{
				myTurn = !myTurn;
				numbers.SetCollider(myTurn);
				ShowStatus(myTurn ? "Your turn" : "Partner's turn");
			}
			if (isRush)
			{
				rushTime -= Time.deltaTime;
				lblRush.text = "FINAL RUSH " + Mathf.CeilToInt(Mathf.Max(rushTime, 0f));
				// The rush is over: the server ranks this player by the number reached.
				if (rushTime <= 0f)
				{
					StopPlay();
					lblRush.text = "TIME UP";
					Send("306", new SFSObject());
				}
			}
			return;
		}

		// The countdown shows 3, 2, 1 and Go one second apart, each image growing to its size.
		if (preState >= 10 && preState < 40)
		{
			counter += Time.deltaTime;
			// At preState 10 the first image shows at once; each later step waits until a full
			// second has built up in counter.
			if (preState > 10 && counter < 1f)
				return;
			counter = 0f;
			GameObject[] steps = { img2, img1, imgGo };
			Vector3[] sizes = { new Vector3(138f, 158f, 1f), new Vector3(108f, 157f, 1f), new Vector3(447f, 155f, 1f) };
			// Steps 0-2 show img2, img1 and imgGo and hide the one before. At 25, step 3 hides
			// imgGo and starts play.
			int step = (preState - 10) / 5;
			if (step > 0)
				steps[step - 1].SetActive(false);
			if (step < 3)
			{
				steps[step].SetActive(true);
				TweenScale tweenScale = steps[step].AddComponent<TweenScale>();
				tweenScale.style = UITweener.Style.Once;
				tweenScale.from = Vector3.one;
				tweenScale.to = sizes[step];
				tweenScale.duration = 0.3f;
				tweenScale.Play(true);
				preState += 5;
			}
			else
			{
				preState = 40;
				isGameStart = true;
				numbers.SetVisible(true);
				// The assignment syncs myTurn with the current turn, so the first frame of play
				// does not count as a switch.
				numbers.SetCollider(myTurn = MyTurn());
			}
		}
	}

	public void SetNumberData(int[] numberData, SFSObject eachData)
	{
		playerData = eachData;
		int me = LocalData1ToSky.instance.userId;
		others.Clear();
		// Each key is a user id as text, and each value holds that player's "start", cards and
		// name.
		foreach (string key in eachData.GetKeys())
		{
			int id = int.Parse(key);
			if (id != me)
			{
				others.Add(id);
				// An opponent's box starts at their "start" number, not at 1.
				otherWait[id] = eachData.GetSFSObject(key).GetInt("start");
			}
		}
		SFSObject mine = eachData.GetSFSObject(me.ToString());
		myCards[0] = mine.GetInt("card1");
		myCards[1] = mine.GetInt("card2");
		// The board is dealt hidden and untappable; the countdown's end turns both on.
		numbers.SetNumbers(numberData, mine.GetInt("start"));
		numbers.SetVisible(false);
		numbers.SetCollider(false);
		hint.ClearAllHint();

		for (int i = 0; i < lblOtherName.Count; i++)
		{
			bool used = i < others.Count;
			lblOtherName[i].text = used ? Name(others[i]) : string.Empty;
			lblOtherNumber[i].text = used ? otherWait[others[i]].ToString() : string.Empty;
			lblOtherStatus[i].text = string.Empty;
		}
		for (int slot = 0; slot < cardButton.Count && slot < 2; slot++)
		{
			// A slot's button shows only for an active card, while its picture and stars are set
			// for any card above 0.
			cardButton[slot].gameObject.SetActive(System.Array.IndexOf(activeCards, myCards[slot]) >= 0);
			if (slot < cardInfo.Count && myCards[slot] > 0)
			{
				cardInfo[slot].sprite.spriteName = "monkey" + myCards[slot];
				cardInfo[slot].SetStar(Grade(myCards[slot]));
			}
		}

		if (NewLoading.instance != null)
			NewLoading.instance.RemoveLoading();
		preState = 5;
		// This tells the server the board is ready; StartGame is only accepted in this state 5.
		Send("301", new SFSObject());
	}

	public void StartGame()
	{
		if (preState == 5)
		{
			preState = 10;
			counter = 0f;
		}
	}

	// the board takes taps only on this player's turn: always, but in the team battle
	protected virtual bool MyTurn()
	{
		return true;
	}

	// card ids 1-12 are grade 1, 13-24 grade 2, 25-34 grade 3, 35-44 grade 4, 45-54 grade 5, the rest grade 6
	static int Grade(int card)
	{
		// Worked numbers: card 24 gives 35/12 = 2, card 25 gives 30/10 = 3, card 54 gives 59/10 =
		// 5, and card 60 gives 6.
		return card <= 24 ? (card + 11) / 12 : card <= 54 ? (card + 5) / 10 : 6;
	}

	protected bool HasCard(int card)
	{
		return myCards[0] == card || myCards[1] == card;
	}

	// the bonus of this player's cards for an item: +1 for its grade-1 card, +2 for grade 2 (super shield goes on)
	protected int Bonus(int kind)
	{
		// The candidate cards are kind, then kind+12, then for super shield (9) also cards 31, 41
		// and 51. The last one held wins, scoring its position plus one. With card 18, kind 6
		// gives a bonus of 2.
		int[] cards = { kind, kind + 12, kind == 9 ? 31 : -1, kind == 9 ? 41 : -1, kind == 9 ? 51 : -1 };
		int bonus = 0;
		for (int i = 0; i < cards.Length; i++)
		{
			if (HasCard(cards[i]))
				bonus = i + 1;
		}
		return bonus;
	}

	protected string Name(int userId)
	{
		if (userId == LocalData1ToSky.instance.userId)
			return LocalData1ToSky.instance.userName;
		// The name falls back to the id as text when no player data is known.
		return playerData != null && playerData.ContainsKey(userId.ToString()) ? playerData.GetSFSObject(userId.ToString()).GetUtfString("name") : userId.ToString();
	}

	void ShowStatus(string text)
	{
		lblStatus.text = text;
		statusTime = 2f;
	}

	//	==== the player's own moves ====

	public void NumberTapped(int n, int cell, int shown)
	{
		SoundManager.instance.PlaySfx("sfxBtnRight");
		hint.NotifyClick(n, cell);
		SFSObject obj = new SFSObject();
		obj.PutInt("322", cell);
		obj.PutInt("323", shown);
		Send("320", obj);
		// Paint cards mark every 10th (47) or 8th (55) number as it comes on the board.
		int paint = HasCard(55) ? 8 : HasCard(47) ? 10 : 0;
		if (paint > 0 && shown > 0 && shown % paint == 0)
			hint.arrayObject[cell].SetActive(true);
		Moved();
		// A box comes at most once per tenth. With boxTenth 10 and no item held, reaching 20
		// offers one. A tenth reached while holding an item or while silenced is skipped, and
		// boxTenth is not updated.
		if (n % 10 == 0 && n > boxTenth && itemKind == 0 && silenceTime <= 0f)
		{
			boxTenth = n;
			// An integer range that excludes its upper bound, so the kind is 1-9.
			itemKind = Random.Range(1, 10);
			itemBox.SetActive(true);
			lblItem.text = itemNames[itemKind - 1];
		}
		// The extra forward rolls 30% for card 38, and if that fails, 20% for card 28.
		if (n >= lastNumber)
			Finish();
		else if ((HasCard(38) && Random.Range(0, 100) < 30) || (HasCard(28) && Random.Range(0, 100) < 20))
			ForwardBy(1);
	}

	public void WrongTap()
	{
		SoundManager.instance.PlaySfx("sfxBtnWrong");
		Send("324", new SFSObject());
	}

	protected void ForwardBy(int n)
	{
		List<int> cells = new List<int>();
		List<int> shown = new List<int>();
		numbers.Forward(n, cells, shown);
		SFSObject obj = new SFSObject();
		// The payload carries the count, the cells cleared and the numbers they now show, all as
		// parallel arrays.
		obj.PutInt("313", cells.Count);
		obj.PutIntArray("322", cells.ToArray());
		obj.PutIntArray("323", shown.ToArray());
		Send("374", obj);
		Moved();
		// Clearing 50 leaves waitNumber at 51.
		if (numbers.waitNumber > lastNumber)
			Finish();
	}

	void StopPlay()
	{
		// StopPlay makes Update skip both the play branch and the countdown branch, since preState
		// becomes 50.
		isGameStart = false;
		isRush = false;
		preState = 50;
		numbers.SetCollider(false);
		lblNextNumber.text = string.Empty;
	}

	protected void Finish()
	{
		StopPlay();
		lblRush.text = string.Empty;
		imgFinish.SetActive(true);
		TweenScale tweenScale = imgFinish.AddComponent<TweenScale>();
		tweenScale.style = UITweener.Style.Once;
		tweenScale.from = Vector3.one;
		tweenScale.to = new Vector3(396f, 133f, 1f);
		tweenScale.duration = 0.3f;
		tweenScale.Play(true);
	}

	// the opponent aimed at: the one picked on its box, else the one furthest ahead
	int Aim()
	{
		// Ties on progress keep the first one listed. With no opponent left, Aim returns 0.
		if (others.Contains(target) && !gone.Contains(target))
			return target;
		int best = 0;
		foreach (int id in others)
		{
			if (!gone.Contains(id) && (best == 0 || otherWait[id] > otherWait[best]))
				best = id;
		}
		return best;
	}

	protected void SetTarget(int box)
	{
		if (box < others.Count)
		{
			target = others[box];
			ShowStatus("Target: " + Name(target));
		}
	}

	protected void UseItem()
	{
		if (!isGameStart || itemKind == 0 || silenceTime > 0f)
			return;
		int kind = itemKind;
		// The item is taken before the request goes out, so a second tap does nothing.
		itemKind = 0;
		itemBox.SetActive(false);
		lblItem.text = string.Empty;
		SFSObject obj = new SFSObject();
		obj.PutInt("4", kind);
		obj.PutInt("310", Aim());
		Send("341", obj);
		// The Forward item only moves the board on this player's turn; kinds 1-4 are only reported
		// to the server.
		if (kind == 5 && MyTurn())
			ForwardBy(2 + Bonus(kind));
		else if (kind == 6)
			hint.ShowBorder(3 + Bonus(kind));
		else if (kind == 7)
		{
			numbers.Uncover();
			// Light removes every cover at once and then marks 2 + Bonus numbers.
			hint.ShowBorder(2 + Bonus(kind));
		}
		else if (kind >= 8)
			ShowStatus(itemNames[kind - 1]);
	}

	protected void UseCard(int slot)
	{
		// Each slot fires once a round and only while playing and not silenced.
		if (!isGameStart || silenceTime > 0f || slot > 1 || cardUsed[slot] || System.Array.IndexOf(activeCards, myCards[slot]) < 0)
			return;
		cardUsed[slot] = true;
		if (slot < cardButton.Count)
			cardButton[slot].gameObject.SetActive(false);
		SFSObject obj = new SFSObject();
		obj.PutInt("313", slot);
		obj.PutInt("310", Aim());
		Send("353", obj);
	}

	//	==== what lands on this board (times in ms; row and col 1..5) ====

	public void GetBackAttack(int userId, int count, int row, int col)
	{
		List<int> cells = new List<int>();
		List<int> shown = new List<int>();
		numbers.Backward(count, cells, shown);
		SFSObject obj = new SFSObject();
		obj.PutInt("313", cells.Count);
		obj.PutIntArray("322", cells.ToArray());
		obj.PutIntArray("323", shown.ToArray());
		// The server gets the cells and the numbers put back on them. Hints are cleared because
		// the numbers moved.
		Send("370", obj);
		Moved();
		hint.ClearAllHint();
		ShowStatus(Name(userId) + ": Back " + cells.Count);
	}

	public void GetBananaBombAttack(int userId, int time, int row, int col)
	{
		numbers.Cover(numbers.Cells(row, col, 1), string.Empty, time / 1000f);
		ShowStatus(Name(userId) + ": Banana Bomb");
	}

	public void GetMixAttack(int userId, int time, int row, int col)
	{
		SFSObject obj = new SFSObject();
		// The board's new layout goes out as all 25 numbers, and then the whole board is covered
		// for the attack's time.
		obj.PutIntArray("323", numbers.Mix());
		Send("372", obj);
		numbers.Cover(numbers.Cells(0, 0, 0), string.Empty, time / 1000f);
		hint.ClearAllHint();
		ShowStatus(Name(userId) + ": Mix");
	}

	public void GetFlipAttack(int userId, int time, int row, int col)
	{
		numbers.Cover(numbers.Cells(0, col, 0), string.Empty, time / 1000f);
		ShowStatus(Name(userId) + ": Flip");
	}

	public void GetSilenceAttack(int userId, int targetId, int time, int unused)
	{
		silenceTime = time / 1000f;
		// Silence also takes away any item being held.
		itemKind = 0;
		itemBox.SetActive(false);
		lblItem.text = string.Empty;
		ShowStatus(Name(userId) + ": Silence");
	}

	public void GetFlameAttack(int userId, int time, int row, int col)
	{
		List<int> cells = numbers.Cells(0, col, 0);
		numbers.Cover(cells, string.Empty, time / 1000f);
		// Fire both hides and locks the column for the same time.
		numbers.Lock(cells, time / 1000f);
		ShowStatus(Name(userId) + ": Fire");
	}

	public void GetShootAttack(int userId, int firstTime, int secondTime, int row, int col)
	{
		int[] times = { firstTime, secondTime };
		for (int i = 0; i < 2; i++)
		{
			// Shoot locks the tile of the next number and the one after it; a number not on the
			// board is skipped.
			int cell = numbers.findPosition(numbers.waitNumber + i);
			if (times[i] > 0 && cell >= 0)
				numbers.Lock(new List<int>(new int[] { cell }), times[i] / 1000f);
		}
		ShowStatus(Name(userId) + ": Shoot");
	}

	// the joker's letters hide count numbers for a while, one letter of its saying on each
	public void GetJokerCharAttack(int count, float time, string letters)
	{
		List<int> cells = numbers.RandomCells(count);
		for (int i = 0; i < cells.Count; i++)
			numbers.Cover(cells.GetRange(i, 1), letters.Substring(i % letters.Length, 1), time);
		ShowStatus("Joker!");
	}

	protected void JokeOnMe(int userId, int kind)
	{
		string[] names = { "Banana joke", "Ice joke", "Panorama joke", "Joke" };
		// Kind 0 hides five random numbers for 2 s, kind 1 locks the whole board for 1.5 s, and
		// kinds 2 and 3 hide the whole board for 1 s.
		if (kind == 0)
			numbers.Cover(numbers.RandomCells(5), string.Empty, 2f);
		else if (kind == 1)
			numbers.Lock(numbers.Cells(0, 0, 0), 1.5f);
		else
			numbers.Cover(numbers.Cells(0, 0, 0), string.Empty, 1f);
		if (kind == 3)
		{
			string joke = playerData.GetSFSObject(userId.ToString()).GetUtfString("joke");
			lblInfo.text = Name(userId) + (string.IsNullOrEmpty(joke) ? " tells a joke" : ": " + joke);
		}
		ShowStatus(names[kind] + " from " + Name(userId));
	}

	protected void LeaderBonus(int userId, int step)
	{
		lblInfo.text = Name(userId) + " takes the lead";
		if (userId == LocalData1ToSky.instance.userId)
			ShowStatus("Leader bonus +" + step);
	}

	public void StartFinalRush(int time)
	{
		// A rush that arrives after this player has finished is ignored.
		if (preState == 50)
			return;
		isRush = true;
		rushTime = time / 1000f;
	}

	//	==== the others ====

	protected void ShowOther(int userId, string text)
	{
		// When the id is this player's own, the text also goes to the main status.
		if (userId == LocalData1ToSky.instance.userId)
			ShowStatus(text);
		int box = others.IndexOf(userId);
		if (box < 0 || box >= lblOtherStatus.Count)
			return;
		lblOtherStatus[box].text = text;
		otherStatusTime[box] = 2f;
	}

	protected void OtherMoved(int userId, int wait)
	{
		int box = others.IndexOf(userId);
		if (box < 0)
			return;
		// The wait is stored even when there is no label box for it.
		otherWait[userId] = wait;
		if (box < lblOtherNumber.Count)
			lblOtherNumber[box].text = wait.ToString();
	}

	// this player's board moved: the team battle shows it on the partner's box
	protected virtual void Moved()
	{
	}

	protected int OtherWait(int userId)
	{
		return otherWait.ContainsKey(userId) ? otherWait[userId] : 0;
	}

	string InfoName(int info)
	{
		// Values 1-9 name items, and values above 100 name card id + 100. 125 gives Shoot, 130
		// gives Silence, 145 gives Fire, and 112 gives Joker.
		if (info <= itemNames.Length)
			return itemNames[info - 1];
		int card = info - 100;
		return card == 25 || card == 35 ? "Shoot" : card == 45 ? "Fire" : card % 10 == 0 ? "Silence" : "Joker";
	}

	public void GetBattleInfo(int userId, int passNumber)
	{
		lblInfo.text = Name(userId) + " used " + InfoName(passNumber);
	}

	public void GetBattleInfo(int userId, int passNumber, int passColumn)
	{
		lblInfo.text = Name(userId) + " used " + InfoName(passNumber) + " on " + Name(passColumn);
	}

	public void GetBattleInfo(int userId, int passNumber, int[] columns)
	{
		lblInfo.text = Name(userId) + " used " + InfoName(passNumber) + " on everyone";
	}

	public void ProcessOtherMix(int userId, int[] switchArray)
	{
		ShowOther(userId, "Mix");
	}

	public void ProcessOtherFlip(int userId, int columnIndex)
	{
		ShowOther(userId, "Flip");
	}

	public void ProcessOtherBananaBomb(int userId, int columnIndex)
	{
		ShowOther(userId, "Banana Bomb");
	}

	public void UserLeave(int player)
	{
		ShowOther(player, "Left");
		int box = others.IndexOf(player);
		if (box >= 0 && box < lblOtherStatus.Count)
			otherStatusTime[box] = 0f;
		// A player who left is never aimed at again.
		gone.Add(player);
	}
}
