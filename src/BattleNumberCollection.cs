using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle board: 25 tiles named by their cell ("<row><column>", each 1..5, so index 7 is "23"), the deal the
/// server sent, the next number to tap, and what covers or locks a tile for a while. A tapped tile takes the next
/// number of the deal; a tile is empty (0) once the deal runs out.
/// </summary>
public class BattleNumberCollection : MonoBehaviour {

	public int waitNumber;
	public bool dataReceived;

	public List<GameObject> arrayButton = new List<GameObject>();
	public GameObject skinNumberPrefabs;

	[HideInInspector]
	public BaseBattleManager manager;

	int[] data = new int[25];
	int[] storeData = new int[0];
	int savePosition;
	bool colliderOn;

	// A covered tile shows its cover text (empty: nothing) instead of its number; a locked tile takes no tap.
	string[] cover = new string[25];
	float[] coverTime = new float[25];
	float[] lockTime = new float[25];

	void Awake () {
		// Same skins as the single games: skinUse is 1-based.
		int skinId = (int)LocalData1ToSky.instance.userData["skinUse"];
		GameObject skinNumberPrefab = skinNumberPrefabs.GetComponent<ArrayCollections>().collect[skinId - 1];
		for (int i = 0; i < 25; i++)
		{
			Vector3 tempPos = arrayButton[i].transform.localPosition;
			Destroy(arrayButton[i]);
			arrayButton[i] = (GameObject)Instantiate(skinNumberPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
			arrayButton[i].name = string.Format("{0}{1}", i / 5 + 1, i % 5 + 1);
			arrayButton[i].transform.parent = gameObject.transform;
			arrayButton[i].transform.localPosition = tempPos;
			arrayButton[i].transform.localScale = Vector3.one;
			UIEventListener.Get(arrayButton[i]).onClick += OnTileClick;
		}
	}

	void Update()
	{
		for (int i = 0; i < 25; i++)
		{
			if (coverTime[i] > 0f)
			{
				coverTime[i] -= Time.deltaTime;
				if (coverTime[i] <= 0f)
				{
					cover[i] = null;
					ShowTile(i);
				}
			}
			if (lockTime[i] > 0f)
			{
				lockTime[i] -= Time.deltaTime;
				if (lockTime[i] <= 0f)
					ShowTile(i);
			}
		}
	}

	/// <summary>
	/// The first 25 numbers of the deal fill the board. A start above 1 clears the numbers below it as taps would.
	/// </summary>
	public void SetNumbers(int[] deal, int start)
	{
		storeData = deal;
		for (int i = 0; i < 25; i++)
		{
			data[i] = deal[i];
			ShowTile(i);
		}
		savePosition = 25;
		waitNumber = 1;
		while (waitNumber < start && findPosition(waitNumber) >= 0)
			Take(findPosition(waitNumber++));
		dataReceived = true;
	}

	void OnTileClick(GameObject go)
	{
		int id = (go.name[0] - '1') * 5 + (go.name[1] - '1');
		if (data[id] > 0 && data[id] == waitNumber)
		{
			int n = waitNumber++;
			cover[id] = null;
			coverTime[id] = 0f;
			manager.NumberTapped(n, id, Take(id));
		}
		else
		{
			manager.WrongTap();
		}
	}

	int Take(int id)
	{
		data[id] = savePosition < storeData.Length ? storeData[savePosition++] : 0;
		ShowTile(id);
		return data[id];
	}

	void ShowTile(int id)
	{
		arrayButton[id].GetComponentInChildren<UILabel>().text = cover[id] ?? (data[id] > 0 ? data[id].ToString() : string.Empty);
		arrayButton[id].collider.enabled = colliderOn && data[id] > 0 && lockTime[id] <= 0f;
	}

	/// <summary>
	/// Clears the next n numbers as if tapped; cells and numbers get each cleared cell and what it shows now.
	/// </summary>
	public void Forward(int n, List<int> cells, List<int> numbers)
	{
		for (int k = 0; k < n && findPosition(waitNumber) >= 0; k++)
		{
			int id = findPosition(waitNumber++);
			cover[id] = null;
			cells.Add(id);
			numbers.Add(Take(id));
		}
	}

	/// <summary>
	/// Puts the last n numbers back: each goes on an empty tile, or on the tile of the highest number, which returns
	/// to the front of the deal.
	/// </summary>
	public void Backward(int n, List<int> cells, List<int> numbers)
	{
		for (int k = 0; k < n && waitNumber > 1; k++)
		{
			int id = findPosition(0);
			if (id < 0)
			{
				id = 0;
				for (int i = 1; i < 25; i++)
					if (data[i] > data[id]) id = i;
				storeData[--savePosition] = data[id];
			}
			data[id] = --waitNumber;
			ShowTile(id);
			cells.Add(id);
			numbers.Add(data[id]);
		}
	}

	public int[] Mix()
	{
		for (int i = 24; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = data[i];
			data[i] = data[j];
			data[j] = temp;
		}
		for (int i = 0; i < 25; i++)
			ShowTile(i);
		return (int[])data.Clone();
	}

	public void Cover(List<int> cells, string text, float time)
	{
		foreach (int id in cells)
		{
			cover[id] = text;
			coverTime[id] = time;
			ShowTile(id);
		}
	}

	public void Uncover()
	{
		for (int i = 0; i < 25; i++)
		{
			cover[i] = null;
			coverTime[i] = 0f;
			ShowTile(i);
		}
	}

	public void Lock(List<int> cells, float time)
	{
		foreach (int id in cells)
		{
			lockTime[id] = Mathf.Max(lockTime[id], time);
			ShowTile(id);
		}
	}

	/// <summary>
	/// The cells within size of row and col (1..5; 0 takes every row or column): Cells(0, c, 0) is column c,
	/// Cells(r, c, 1) the block of nine around a cell, Cells(0, 0, 0) the whole board.
	/// </summary>
	public List<int> Cells(int row, int col, int size)
	{
		List<int> cells = new List<int>();
		for (int i = 0; i < 25; i++)
			if ((row == 0 || Mathf.Abs(i / 5 + 1 - row) <= size) && (col == 0 || Mathf.Abs(i % 5 + 1 - col) <= size))
				cells.Add(i);
		return cells;
	}

	// n random tiles that hold a number
	public List<int> RandomCells(int n)
	{
		List<int> cells = new List<int>();
		for (int i = 0; i < 25; i++)
			if (data[i] > 0) cells.Add(i);
		while (cells.Count > n)
			cells.RemoveAt(Random.Range(0, cells.Count));
		return cells;
	}

	public void SetCollider(bool colide)
	{
		colliderOn = colide;
		for (int i = 0; i < 25; ++i)
			ShowTile(i);
	}

	public void SetVisible(bool visible)
	{
		for (int i = 0; i < 25; ++i)
		{
			foreach (UIWidget widget in arrayButton[i].GetComponentsInChildren<UIWidget>())
				widget.enabled = visible;
		}
	}

	/// <summary>
	/// Returns the board index holding n, or -1 if n is not shown (0 finds an empty tile).
	/// </summary>
	public int findPosition(int n)
	{
		for (int i = 0; i < 25; ++i)
		{
			if (n == data[i])
				return i;
		}
		return -1;
	}
}
