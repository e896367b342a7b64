/*
 * Drives a pulsing alert on a mission button. CheckEveryMission reads progress from
 * LocalData1ToSky's finishMission and userData, then works through milestone groups and bonus keys
 * in a fixed order. If any check's condition is met, it starts two NGUI TweenScale ping-pong
 * animations and shows the warning object; if none is met, it stops them and hides the warning.
 * Every check after the first match is skipped through the shared adaMission flag, which
 * checkValueMainMission writes. Awake and Start put the button into its stopped state before the
 * first check, and the static instance lets other code rerun the check or stop the pulse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class missionButtonLoopScale : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; if several of these components exist, it holds the
    /// one whose Awake ran last.
    /// </summary>
    public static missionButtonLoopScale instance;
    /// <summary>
    /// True once any check in CheckEveryMission finds a met condition; every later block is guarded
    /// by it and skipped while it is true.
    /// </summary>
    bool adaMission;
    /// <summary>
    /// Scratch values shared by every milestone loop and bonus check; each one overwrites them, so
    /// they only mean something during CheckEveryMission.
    /// </summary>
    int valueMission;
    int currentMission;

    /// <summary>
    /// Reused by each group: cleared and refilled, so entry k holds the count needed for the
    /// milestone whose key is the group's base label plus k.
    /// </summary>
    List<int> needWin = new List<int> ();

    /// <summary>
    /// Both tweens pulse together, and goWarning's GameObject is also shown and hidden with the
    /// effect.
    /// </summary>
    public TweenScale animScale;
    public TweenScale goWarning;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
        // Resets both tweens to unit scale and hides the warning before any check runs; animScale
        // and goWarning must be assigned in the inspector, since they are dereferenced here.
        StopLoopScale ();

    }
	
    void Start ()
    {
        // Repeats part of the Awake reset, so the first CheckEveryMission alone decides whether
        // the pulse starts.
        animScale.enabled = false;
        goWarning.gameObject.SetActive (false);

        CheckEveryMission ();
    }

    /// <summary>
    /// Public so other code can rerun it after progress changes; each run decides from scratch
    /// whether the button pulses.
    /// </summary>
    public void CheckEveryMission ()
    {

        // Reset first so a result from an earlier run does not leak into this one.
        adaMission = false;
        // With no mission entries the method returns before any check and leaves the current
        // animation state as it is, without calling StopLoopScale.
        if (LocalData1ToSky.instance.finishMission.Count <= 0) {
            return;
        }

        needWin.Clear ();
        needWin.Add (1);
        needWin.Add (5);
        needWin.Add (10);
        needWin.Add (30);
        needWin.Add (50);
        needWin.Add (100);
        needWin.Add (150);
        needWin.Add (200);
        needWin.Add (250);
        needWin.Add (300);
        needWin.Add (350);
        needWin.Add (400);
        needWin.Add (450);
        needWin.Add (500);

        int awalLabel = 10100;
        // maxLabel is exclusive, so keys 10100 to 10113 map one to one onto the 14 thresholds.
        int maxLabel = awalLabel + needWin.Count;

        bool foundNotFinished = false;
        // Finds the first milestone index whose stored value is zero, negative or absent;
        // TryGetValue leaves valueMission at 0 for a missing key. Example: 10100 and 10101 hold 1
        // and 10102 is missing, so currentMission is 2 and the threshold is 10.
        for (int i = awalLabel; i < maxLabel; i++) {
            LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
            currentMission = i - awalLabel;

            if (valueMission <= 0) {
                foundNotFinished = true;
                break;
            }
        }

        //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
        if (!foundNotFinished) {
            // After a full loop currentMission is Count - 1; the increment makes it Count, which
            // checkValueMainMission treats as out of range, so a fully done group never starts the
            // pulse.
            currentMission++;
        }

        // Continuing the example, index 2 starts the pulse once nWinRandom is at least 10.
        checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["nWinRandom"]);


        // Same scan over keys 10200 to 10213 with the same thresholds, compared against
        // nWinFriend.
        if (!adaMission) {
            //Friend = 10200-10213-------------------------------------------------
            needWin.Clear ();
            needWin.Add (1);
            needWin.Add (5);
            needWin.Add (10);
            needWin.Add (30);
            needWin.Add (50);
            needWin.Add (100);
            needWin.Add (150);
            needWin.Add (200);
            needWin.Add (250);
            needWin.Add (300);
            needWin.Add (350);
            needWin.Add (400);
            needWin.Add (450);
            needWin.Add (500);

            awalLabel = 10200;
            maxLabel = awalLabel + needWin.Count;

            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["nWinFriend"]);
        }



        // Keys 10300 to 10309 with their own ten thresholds, compared against nMonkeyType.
        if (!adaMission) {
            //MonType = 10300-10309-------------------------------------------------
            needWin.Clear ();
            needWin.Add (3);
            needWin.Add (5);
            needWin.Add (10);
            needWin.Add (15);
            needWin.Add (20);
            needWin.Add (25);
            needWin.Add (30);
            needWin.Add (35);
            needWin.Add (40);
            needWin.Add (45);

            awalLabel = 10300;
            maxLabel = awalLabel + needWin.Count;
            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["nMonkeyType"]);
        }


        if (!adaMission) {
            //MonX = 10400-10404-------------------------------------------------
            needWin.Clear ();
            // All five milestones need a count of 5, but each index reads a different counter
            // below.
            needWin.Add (5);
            needWin.Add (5);
            needWin.Add (5);
            needWin.Add (5);
            needWin.Add (5);

            awalLabel = 10400;
            maxLabel = awalLabel + needWin.Count;
            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            // Index 0 to 4 reads n1SMonkey to n5SMonkey; index 5 only occurs when all five keys
            // are done, and then checkValueMainMission finds it out of range whichever counter is
            // passed.
            if (currentMission <= 4) {
                checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["n" + (currentMission + 1).ToString () + "SMonkey"]);
            } else {
                checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["n5SMonkey"]);
            }
        }


        // Keys 10500 to 10512, whose thresholds rise to 3500, compared against nItemboxUsage.
        if (!adaMission) {
            //ItemBox = 10500-10512-------------------------------------------------
            needWin.Clear ();
            needWin.Add (1);
            needWin.Add (5);
            needWin.Add (10);
            needWin.Add (30);
            needWin.Add (50);
            needWin.Add (100);
            needWin.Add (500);
            needWin.Add (1000);
            needWin.Add (1500);
            needWin.Add (2000);
            needWin.Add (2500);
            needWin.Add (3000);
            needWin.Add (3500);

            awalLabel = 10500;
            maxLabel = awalLabel + needWin.Count;
            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["nItemboxUsage"]);
        }


        // Keys 10600 to 10607, compared against totalFriend.
        if (!adaMission) {
            //Force_Friend = 10600-10607-------------------------------------------------
            needWin.Clear ();
            needWin.Add (3);
            needWin.Add (5);
            needWin.Add (10);
            needWin.Add (20);
            needWin.Add (30);
            needWin.Add (50);
            needWin.Add (100);
            needWin.Add (200);

            awalLabel = 10600;
            maxLabel = awalLabel + needWin.Count;
            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["totalFriend"]);
        }


        // Keys 10700 to 10705, the last milestone group, compared against nCombineMokey.
        if (!adaMission) {
            //Combine = 10700-10705-------------------------------------------------
            needWin.Clear ();
            needWin.Add (1);
            needWin.Add (5);
            needWin.Add (10);
            needWin.Add (30);
            needWin.Add (50);
            needWin.Add (100);

            awalLabel = 10700;
            maxLabel = awalLabel + needWin.Count;
            foundNotFinished = false;
            for (int i = awalLabel; i < maxLabel; i++) {
                LocalData1ToSky.instance.finishMission.TryGetValue (i.ToString (), out valueMission);
                currentMission = i - awalLabel;

                if (valueMission <= 0) {
                    foundNotFinished = true;
                    break;
                }
            }

            //kalau semua sudah milestone complete, current mission sama aja masih di maksimal milestone
            if (!foundNotFinished) {
                currentMission++;
            }

            checkValueMainMission (currentMission, needWin, LocalData1ToSky.instance.userData ["nCombineMokey"]);
        }


        //BONUS
        if (!adaMission) {
            // Each bonus check needs its key present with a stored value of at least 1 and the
            // matching userData counter at its threshold; ContainsKey guards the indexer, so an
            // absent key is skipped.
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("20100")) {
                valueMission = LocalData1ToSky.instance.finishMission ["20100"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["dailyLogin"] >= 1) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("20101")) {
                valueMission = LocalData1ToSky.instance.finishMission ["20101"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["dailyBattle"] >= 1) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("20102")) {
                valueMission = LocalData1ToSky.instance.finishMission ["20102"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["dailySingle"] >= 1) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("20103")) {
                valueMission = LocalData1ToSky.instance.finishMission ["20103"];
                // Two bonus keys share the dailyBanana counter: 20103 needs 5 and 20104 needs 10,
                // so with a count of 7 only 20103 can match.
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["dailyBanana"] >= 5) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("20104")) {
                valueMission = LocalData1ToSky.instance.finishMission ["20104"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["dailyBanana"] >= 10) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("30100")) {
                valueMission = LocalData1ToSky.instance.finishMission ["30100"];
                // Weekly keys use larger thresholds: 7 for weeklyLogin, then 50, 50 and 100 for
                // the next three counters.
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["weeklyLogin"] >= 7) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("30101")) {
                valueMission = LocalData1ToSky.instance.finishMission ["30101"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["weeklyBattle"] >= 50) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("30102")) {
                valueMission = LocalData1ToSky.instance.finishMission ["30102"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["weeklySingle"] >= 50) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }

        if (!adaMission) {
            if (LocalData1ToSky.instance.finishMission.ContainsKey ("30103")) {
                valueMission = LocalData1ToSky.instance.finishMission ["30103"];
                if (valueMission >= 1 && LocalData1ToSky.instance.userData ["weeklyBanana"] >= 100) {
                    adaMission = true;
                    MakeThisLoopScale ();
                }
            }
        }


        // Reached only when no milestone group and no bonus key matched, so the pulse stops and
        // the warning hides.
        if (!adaMission) {
            StopLoopScale ();
        }

    }

    /// <summary>
    /// Gives its result through adaMission instead of a return value: true and the pulse starts
    /// only when crrMission is a valid index and winChecker is at least tempWin[crrMission]; an
    /// index equal to Count, from a finished group, gives false. Example: index 3 in the first
    /// group needs winChecker of at least 30.
    /// </summary>
    void checkValueMainMission (int crrMission, List<int> tempWin, long winChecker)
    {
        if (crrMission < tempWin.Count) {
            if (winChecker >= tempWin [crrMission]) {
                adaMission = true;
                MakeThisLoopScale ();
            } else {
                // Written explicitly on failure, so a true from an earlier group would be cleared
                // here; callers only reach this after checking that the flag is false.
                adaMission = false;
            }
        } else {
            adaMission = false;
        }

    }


    /// <summary>
    /// May be called again while already pulsing, from a later run; resetting both scales to 1
    /// first restarts each tween from the resting size.
    /// </summary>
    void MakeThisLoopScale ()
    {
        // Activated first so the warning is visible once its tween starts.
        goWarning.gameObject.SetActive (true);

        animScale.transform.localScale = new Vector3 (1, 1, 1);
        goWarning.transform.localScale = new Vector3 (1, 1, 1);

        animScale.enabled = true;
        // With PingPong the tween keeps running forward and back, each pass taking the 0.25 second
        // duration, until StopLoopScale disables it.
        animScale.style = UITweener.Style.PingPong;
        animScale.duration = 0.25f;
        animScale.Play (true);

        goWarning.enabled = true;
        goWarning.style = UITweener.Style.PingPong;
        goWarning.duration = 0.25f;
        goWarning.Play (true);
    }

    /// <summary>
    /// Disabling a tween alone would leave the object at whatever scale it had reached mid-pulse,
    /// so each scale is set back to 1 afterwards.
    /// </summary>
    public void StopLoopScale ()
    {
        animScale.enabled = false;
        animScale.transform.localScale = new Vector3 (1, 1, 1);

        goWarning.enabled = false;
        goWarning.transform.localScale = new Vector3 (1, 1, 1);
        // Deactivated last, after its tween is disabled and its scale reset, so the warning is
        // hidden at its resting size.
        goWarning.gameObject.SetActive (false);

    }


    void OnDestroy ()
    {
        // Clears the static reference so it does not keep pointing at this destroyed component.
        instance = null;
    }
}
