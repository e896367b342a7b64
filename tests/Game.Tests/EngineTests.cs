using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class Recorder : MonoBehaviour
{
	public static List<string> calls = new List<string>();
	public GameObject target;
	public Recorder partner;
	public GameObject[] items;
	public UILabel label;

	void Awake() { calls.Add(name + ".Awake"); }
	void OnEnable() { calls.Add(name + ".OnEnable"); }
	void Start() { calls.Add(name + ".Start"); }
	void Update() { calls.Add(name + ".Update"); }
	void OnDestroy() { calls.Add(name + ".OnDestroy"); }
	void Ping() { calls.Add(name + ".Ping@" + Time.frameCount); }

	public IEnumerator Waiting()
	{
		calls.Add("wait begins @" + Time.frameCount);
		yield return new WaitForSeconds(0.5f);
		calls.Add("waited @" + Time.frameCount);
		yield return StartCoroutine(Inner());
		yield return Inner();
		calls.Add("nested done @" + Time.frameCount);
	}

	IEnumerator Inner()
	{
		yield return null;
		calls.Add("inner @" + Time.frameCount);
	}
}

public class Keeper : MonoBehaviour { }

public class EngineTests
{
	static void Boot(string scenes)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, scenes);
		Player.Reset();
		Player.output = null;
		Recorder.calls.Clear();
		Player.ReadScenes(file);
		Player.Boot();
	}

	[Fact]
	public void AwakeAndOnEnableComeAtLoadAndStartBeforeTheFirstUpdate()
	{
		Boot("Boot: a=Recorder b=Recorder\n");
		Assert.Equal(new[] { "a.Awake", "a.OnEnable", "b.Awake", "b.OnEnable" }, Recorder.calls);
		Recorder.calls.Clear();
		Player.Frame();
		Assert.Equal(new[] { "a.Start", "b.Start", "a.Update", "b.Update" }, Recorder.calls);
		GameObject late = GameObject.Find("b");
		late.SetActive(false);
		Recorder.calls.Clear();
		Player.Frame();
		Assert.Equal(new[] { "a.Update" }, Recorder.calls);
	}

	[Fact]
	public void CoroutinesWaitForSecondsAndNestedRoutines()
	{
		Boot("Boot: a=Recorder\n");
		Recorder r = GameObject.Find("a").GetComponent<Recorder>();
		Player.Frame();
		r.StartCoroutine("Waiting");
		Player.Run(2f);
		Assert.Equal(new[] { "wait begins @1", "waited @17", "inner @18", "inner @19", "nested done @19" }, Recorder.calls.FindAll(c => !c.StartsWith("a.")));
		Recorder.calls.Clear();
		r.StartCoroutine("Waiting");
		r.StopCoroutine("Waiting");
		r.Invoke("Ping", 0.1f);
		Player.Run(1f);
		Assert.Equal(new[] { "wait begins @61", "a.Ping@65" }, Recorder.calls.FindAll(c => !c.EndsWith("Update")));
	}

	[Fact]
	public void DestroyedObjectsAreNullAfterTheFrameAndGetOnDestroy()
	{
		Boot("Boot: a=Recorder\n");
		GameObject a = GameObject.Find("a");
		Object.Destroy(a);
		Assert.True(a != null);
		Player.Frame();
		Assert.True(a == null);
		Assert.Contains("a.OnDestroy", Recorder.calls);
		Assert.Null(GameObject.Find("a"));
	}

	[Fact]
	public void AFullLoadDropsAllButTheFirstScenesObjects()
	{
		Boot("Boot: keep=Keeper\nOne: a=Recorder\nTwo: b=Recorder\nPopup: p=Recorder\n");
		Application.LoadLevel("One");
		Application.LoadLevelAdditive("Popup");
		Player.Frame();
		Assert.Equal("One", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("p"));
		Application.LoadLevel("Two");
		Application.LoadLevel("Nowhere");
		Player.Frame();
		Assert.Null(GameObject.Find("a"));
		Assert.Null(GameObject.Find("p"));
		Assert.NotNull(GameObject.Find("b"));
		Assert.NotNull(GameObject.Find("keep"));
		Assert.Equal("Two", Application.loadedLevelName);
		Assert.Contains(Player.log, l => l.Contains("Level 'Nowhere' (-1) couldn't be loaded"));
	}

	[Fact]
	public void PlaceholdersStandForWhatIsNotHere()
	{
		Boot("Boot: a=Recorder b=Recorder target\n  Recorder.items: x y\n");
		Recorder a = GameObject.Find("a").GetComponent<Recorder>();
		Assert.Same(GameObject.Find("target"), a.target);
		Assert.Equal(new[] { "x", "y" }, System.Array.ConvertAll(a.items, i => i.name));
		Assert.Equal("a/label", Player.PathOf(a.label.gameObject));
		Assert.NotNull(a.partner);
		Assert.NotNull(a.target.GetComponent<UISprite>());
		Assert.Equal("a/items/more", Player.PathOf(a.transform.Find("items/more").gameObject));
		GameObject prefab = (GameObject)Resources.Load("rows/row", typeof(GameObject));
		GameObject row = (GameObject)Object.Instantiate(prefab);
		row.GetComponent<UILabel>().text = "1";
		GameObject other = (GameObject)Object.Instantiate(prefab);
		Assert.Equal("", other.GetComponent<UILabel>().text);
		GameObject made = new GameObject("plain");
		Assert.Null(made.GetComponent<UILabel>());
	}
}
