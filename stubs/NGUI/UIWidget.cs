// Stand-in for NGUI's UIWidget, UISprite and UITexture (Tasharen NGUI 2.x): the widgets keep their colour,
// depth, sprite, fill, texture and material; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	int mDepth;
	Texture mTexture;
	Material mMaterial;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Material material { get { return mMaterial; } set { mMaterial = value; } }

	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}

public class UISprite : UIWidget
{
	string mSpriteName = "";
	float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
}
