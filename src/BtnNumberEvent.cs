/*
 * Handles taps on one grid button and plays its scale animations. OnClick compares the button's
 * number with the collection's waitNumber. A match shrinks the button and passes its name to
 * BtnNumberCollection.processClick, which may refill the cell through resetNumberShake. A mismatch
 * plays a short double pulse and tells the infinite-mode manager when one exists.
 */
using UnityEngine;

public class BtnNumberEvent : MonoBehaviour {

    public BtnNumberCollection mainClass;
    /// <summary>
    /// Pooled numbers start at 1, so until setNumber runs, this value matches no drawn number.
    /// </summary>
    int currentNumber = -99;

	void OnClick () {
        if (currentNumber == mainClass.waitNumber)
        {

            // Existing tweens are destroyed first so that an earlier animation does not override
            // the shrink.
            TweenScale[] tweenList = gameObject.GetComponents<TweenScale>();
            if (tweenList != null) foreach (TweenScale tween in tweenList) Destroy(tween);
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.style = UITweener.Style.Once;
            ts.from = new Vector3(1f, 1f, 1f);
            // Shrinks to near zero in 0.1 s; the button stays small unless processClick refills
            // the cell.
            ts.to = new Vector3(0.01f, 0.01f, 0.01f);
            ts.duration = 0.1f;
            ts.Play(true);
        
            mainClass.processClick(name);
            
            SoundManager.instance.PlaySfx("sfxBtnRight");

        }
        else
        {
            TweenScale[] tweenList = gameObject.GetComponents<TweenScale>();
            if (tweenList != null)
                foreach (TweenScale tween in tweenList) Destroy(tween);

            // Four chained tweens, each 0.05 s long and delayed 0, 0.05, 0.1 and 0.15 s, dip to
            // 0.95 and back twice over 0.2 s.
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.style = UITweener.Style.Once;
            ts.from = new Vector3(1f, 1f, 1f);
            ts.to = new Vector3(0.95f, 0.95f, 0.95f);
            ts.duration = 0.05f;
            ts.Play(true);

            TweenScale ts2 = gameObject.AddComponent<TweenScale>();
            ts2.style = UITweener.Style.Once;
            ts2.from = new Vector3(0.95f, 0.95f, 0.95f);
            ts2.to = new Vector3(1f, 1f, 1f);
            ts2.duration = 0.05f;
            ts2.delay = 0.05f;
            ts2.Play(true);

            TweenScale ts3 = gameObject.AddComponent<TweenScale>();
            ts3.style = UITweener.Style.Once;
            ts3.from = new Vector3(1f, 1f, 1f);
            ts3.to = new Vector3(0.95f, 0.95f, 0.95f);
            ts3.duration = 0.05f;
            ts3.delay = 0.1f;
            ts3.Play(true);

            TweenScale ts4 = gameObject.AddComponent<TweenScale>();
            ts4.style = UITweener.Style.Once;
            ts4.from = new Vector3(0.95f, 0.95f, 0.95f);
            ts4.to = new Vector3(1f, 1f, 1f);
            ts4.duration = 0.05f;
            ts4.delay = 0.15f;
            ts4.Play(true);

            SoundManager.instance.PlaySfx("sfxBtnWrong");

            // Only the infinite-mode manager is told about wrong taps, and the call is skipped
            // when no instance exists.
            if (GameInfiniteManager.instance != null)
            {
                GameInfiniteManager.instance.wrongClick();
            }
        }

	}
    /// <summary>
    /// Pulses between 1.05 and 0.95 without end, leaving existing tweens in place. It stops only
    /// when another method here destroys all TweenScale components.
    /// </summary>
    public void StartShake()
    {

        TweenScale ts = gameObject.AddComponent<TweenScale>();
        ts.style = UITweener.Style.PingPong;
        ts.to = new Vector3(0.95f, 0.95f, 0.95f);
        ts.from = new Vector3(1.05f, 1.05f, 1.05f);
        ts.duration = 0.15f;
        ts.Play(true);
    }

    public void setNumber(int n)
    {
        UILabel lbl = gameObject.GetComponentInChildren<UILabel>();
        lbl.text = "" + n;
        // OnClick compares this value against waitNumber.
        currentNumber = n;
    }
    public void resetNumberShake(int n)
    {
        TweenScale[] tweenList = gameObject.GetComponents<TweenScale>();
        if (tweenList != null)
            foreach (TweenScale tween in tweenList) Destroy(tween);

        // Grows from 0.01 over 0.2 s with z kept at 1, then dips to 0.9 and back, finishing at 0.4
        // s.
        TweenScale ts = gameObject.AddComponent<TweenScale>();
        ts.style = UITweener.Style.Once;
        ts.to = new Vector3(1f, 1f, 1f);
        ts.from = new Vector3(.01f, .01f, 1f);
        ts.duration = 0.2f;
        ts.Play(true);

        TweenScale ts2 = gameObject.AddComponent<TweenScale>();
        ts2.style = UITweener.Style.Once;
        ts2.to = new Vector3(0.9f, 0.9f, 0.9f);
        ts2.from = new Vector3(1f, 1f, 1f);
        ts2.duration = 0.1f;
        ts2.delay = 0.2f;
        ts2.Play(true);

        TweenScale ts3 = gameObject.AddComponent<TweenScale>();
        ts3.style = UITweener.Style.Once;
        ts3.to = new Vector3(1f, 1f, 1f);
        ts3.from = new Vector3(0.9f, 0.9f, 0.9f);
        ts3.duration = 0.1f;
        ts3.delay = 0.3f;
        ts3.Play(true);

        setNumber(n);
    }

    /// <summary>
    /// Same grow-in as resetNumberShake, without the dip.
    /// </summary>
    public void resetNumber(int n)
    {
        TweenScale[] tweenList = gameObject.GetComponents<TweenScale>();
        if (tweenList != null)
            foreach (TweenScale tween in tweenList) Destroy(tween);

        TweenScale ts = gameObject.AddComponent<TweenScale>();
        ts.style = UITweener.Style.Once;
        ts.to = new Vector3(1f, 1f, 1f);
        ts.from = new Vector3(.01f, .01f, 1f);
        ts.duration = 0.2f;
        ts.Play(true);

        setNumber(n);
    }
}
