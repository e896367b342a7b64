// Stand-in for the sprite-animation add-ons JalderaNguiSpriteAnimation and VocNguiSpriteAnimation (NGUI
// helpers): AnimateSprite steps the UISprite on the same GameObject through "<name><frame>" sprite names,
// fps frames a second by the clock, where <name> is its sprite name without the trailing frame number.
using UnityEngine;

public abstract class NguiSpriteAnimation : MonoBehaviour
{
	UISprite mSprite;
	string mBaseName;
	string[] mFrames;
	bool mLoop;
	float mFrameTime;
	float mTime;
	int mIndex;

	public void AnimateSprite(string frames, bool loop, int fps)
	{
		mSprite = GetComponent<UISprite>();
		if (mSprite == null) return;
		mBaseName = mSprite.spriteName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
		mFrames = frames.Split(',');
		mLoop = loop;
		mFrameTime = 1f / fps;
		mTime = 0f;
		mIndex = 0;
		mSprite.spriteName = mBaseName + mFrames[0].Trim();
	}

	void Update()
	{
		if (mFrames == null || mSprite == null) return;
		mTime += Time.deltaTime;
		while (mTime >= mFrameTime)
		{
			mTime -= mFrameTime;
			if (mIndex + 1 < mFrames.Length) mIndex++;
			else if (mLoop) mIndex = 0;
			else { mFrames = null; return; }
			mSprite.spriteName = mBaseName + mFrames[mIndex].Trim();
		}
	}
}

public class JalderaNguiSpriteAnimation : NguiSpriteAnimation
{
}

public class VocNguiSpriteAnimation : NguiSpriteAnimation
{
}
