using UnityEngine;

/// <summary>
/// Frame animation of one sprite: each animasi is a named list of sprite names shown one after
/// another at its fps, once or in a loop. currentFrame is the index of the frame shown within the
/// animasi playing.
/// </summary>
public class My2dAnimasi : MonoBehaviour {

	[System.Serializable]
	public class Animasi
	{
		public string name;
		public string[] frames = new string[0];
		public float fps = 10f;
		public bool loop;
	}

	public UISprite targetAnimasi;
	public Animasi[] animasi = new Animasi[0];
	public int currentFrame;

	private Animasi playing;
	private float frameTime;

	public void PlayAnimasi(string animName)
	{
		for (int i = 0; i < animasi.Length; i++)
		{
			if (animasi[i].name == animName)
			{
				Play(animasi[i]);
				return;
			}
		}
	}

	public void PlayAnimasi(int animIndex)
	{
		if (animIndex >= 0 && animIndex < animasi.Length)
			Play(animasi[animIndex]);
	}

	void Play(Animasi anim)
	{
		playing = anim;
		currentFrame = 0;
		frameTime = 0f;
		ShowFrame();
	}

	void Update()
	{
		if (playing == null || playing.fps <= 0f)
			return;
		frameTime += Time.deltaTime;
		while (frameTime >= 1f / playing.fps)
		{
			frameTime -= 1f / playing.fps;
			if (currentFrame + 1 < playing.frames.Length)
				currentFrame++;
			else if (playing.loop)
				currentFrame = 0;
			else
			{
				playing = null;
				return;
			}
			ShowFrame();
		}
	}

	void ShowFrame()
	{
		if (playing.frames.Length > 0)
			targetAnimasi.spriteName = playing.frames[currentFrame];
	}
}
