/*
 * Runs one play session. Init resets the score and starts the hero. Update scrolls the pivot
 * according to the hero's direction, and every 0.4 s it adds a meter and spawns a diagonal band of
 * props. Down pauses the run for a continue prompt; Continue clears nearby blocks and resumes.
 * GameOver records the score, clears all props and steps through a three-game rotation of rate
 * prompt and interstitial ad. Props are children of the moving pivot and are tracked in one list
 * so Continue and GameOver can reach all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class Game : MonoBehaviour
{
    public static Game game;

    public bool gaming;

    /// <summary>
    /// Distance counter that rises once per 0.4 s of play. It drives the score text, the block rate
    /// and the saved totals.
    /// </summary>
    int meter;

    public bool continued;

    float mytime;

    public Transform pivot;

    /// <summary>
    /// Holds only the latest EmitProps coroutine, which is the one GameOver stops.
    /// </summary>
    Coroutine coroutine;

    List<Prop> props = new List<Prop>();

    void Awake()
    {
        game = this;
    }

    public void Init()
    {
        gaming = true;
        meter = 0;
        UI.ui.scoreText.text = "0 m";
        continued = false;
        if (UI.ui.bestText.gameObject.activeSelf)
        {
            UI.ui.bestText.gameObject.SetActive(false);
        }
        mytime = 0f;
        Hero.hero.RunStart();
        pivot.position = Vector3.zero;
    }

    /// <summary>
    /// Drops the prop from tracking and deactivates it instead of destroying the object.
    /// </summary>
    public void DeleteProp(Prop prop)
    {
        props.Remove(prop);
        prop.gameObject.SetActive(false);
    }

    void Update()
    {
        if (gaming)
        {
            // The world moves opposite to the hero at 10 units per second. With x = 1 the pivot
            // slides along -X; with x = -1 it slides along -Z.
            if (Hero.hero.x > 0)
            {
                pivot.Translate(Vector3.left * Time.deltaTime * 10f);
            }
            else
            {
                pivot.Translate(Vector3.back * Time.deltaTime * 10f);
            }
            mytime += Time.deltaTime;
            // Subtracting rather than zeroing keeps the leftover time: a 0.45 s total leaves 0.05
            // s toward the next meter.
            if (mytime > 0.4f)
            {
                mytime -= 0.4f;
                meter++;
                UI.ui.scoreText.text = new System.Text.StringBuilder().Append(meter).Append(" m").ToString();
                coroutine = StartCoroutine(EmitProps());
            }
        }
    }
    
    /// <summary>
    /// Spreads spawning over six frames of twelve slots each along a diagonal line. Slots past 69
    /// are skipped, leaving 70 candidates. Subtracting the pivot's rounded position, captured at
    /// the start, puts the band near the same world cells even though the pivot keeps moving.
    /// </summary>
    IEnumerator EmitProps()
    {
        int plusx = Mathf.RoundToInt(pivot.position.x);
        int plusz = Mathf.RoundToInt(pivot.position.z);

        for (int i = 0; i < 6; ++i)
        {
            yield return null;

            for (int j = 0; j < 12; ++j)
            {
                int pos = i * 12 + j; 
                if (pos > 69)
                {
                    continue;
                }

                GameObject prefab = null;
                float rand = Random.value;
                // Each slot rolls 3% water, then 3% coin, then blocks up to blockPercent, and
                // otherwise stays empty. The block threshold grows by 0.0005 per meter from 0.25
                // and caps at 0.5 from meter 500. At meter 200 it is 0.35, so about 29% of slots
                // get blocks.
                float blockPercent = 0.25f + meter * 0.0005f;
                if (blockPercent > 0.5f)
                {
                    blockPercent = 0.5f;
                }
                if (rand < 0.03f)
                {
                    prefab = Assets.assets.waterPrefab;
                }
                else if (rand < 0.06f)
                {
                    prefab = Assets.assets.coinPrefab;
                }
                else if (rand < blockPercent)
                {
                    prefab = Assets.assets.blockPrefab;
                }
                else
                {
                    continue;
                }

                GameObject go = Pool.pool.GetGameObject(prefab);
                Prop prop = go.GetComponent<Prop>();
                props.Add(prop);
                
                prop.Init();

                go.transform.SetParent(pivot);
                // Slot pos maps to x = -4 + pos and z = 64 - pos before the pivot offset. Slot 0
                // sits at (-4, 64) and slot 69 at (65, -5).
                go.transform.localPosition = new Vector3(-4 + pos - plusx, 0f, 64 - pos - plusz);
                // Each kind restores full color and its idle look, undoing the fades, scaling and
                // faster animation applied when it was collected or broken.
                if (go.tag == "block")
                {
                    prop.animatorUtil.Play("BlockIdle");
                    prop.body.color = Color.white;
                    prop.shadow.color = Color.white;
                }
                else if (go.tag == "water")
                {
                    prop.transform.localScale = Vector3.one;
                    prop.body.color = Color.white;
                    prop.shadow.color = Color.white;
                }
                else if (go.tag == "coin")
                {
                    prop.animatorUtil.speed = 1f;
                    prop.animatorUtil.Play("CoinIdle");
                    prop.body.color = Color.white;
                    prop.shadow.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Pause freezes everything driven by scaled time by setting timeScale to 0; Unpause sets it
    /// back to 1.
    /// </summary>
    public void Pause()
    {
        gaming = false;
        Time.timeScale = 0f;
    }

    public void Unpause()
    {
        gaming = true;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Stops scrolling and spawning without ending the run, handing control to UI.ui.AskContinue.
    /// </summary>
    public void Down()
    {
        gaming = false;

        UI.ui.AskContinue();
    }

    public void Continue()
    {
        if (!Application.isEditor && !TestDevice.testDevice.isTestDevice)
        {
            Analytics.googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Game")
            .SetEventAction("Continue")
            .SetEventLabel(Hero.hero.runnerPrefabs[User.user.hero].name)
            .SetEventValue(1)
            .SetCustomMetric(1, meter.ToString()));
        }

        // Clears every block within 10 units of the origin (squared distance below 100) so play
        // can resume. Each cleared block plays its break animation, fades out and is deleted when
        // the animation ends.
        for (int i = 0; i < props.Count; ++i)
        {
            Prop prop = props[i];
            if (prop.tag == "block")
            {
                if (prop.transform.position.sqrMagnitude < 10f * 10f)
                {
                    prop.collide.enabled = false;
                    // Mirrors the break animation for blocks lying on the z side of the x = z
                    // diagonal.
                    if (prop.transform.position.z > prop.transform.position.x)
                    {
                        prop.body.transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    prop.deleteSoon = true;
                    prop.animatorUtil.Play("BlockBreak", () => prop.Delete());
                    prop.body.DOFade(0f, 0.2f).SetDelay(0.45f);
                    prop.shadow.DOFade(0f, 0.2f).SetDelay(0.45f);
                }
            }
        }
        SE.se.Play(Assets.assets.blockSE);

        Hero.hero.animator.Play("Run");

        gaming = true;
    }

    public void GameOver()
    {
        gaming = false;
        StopCoroutine(coroutine);

        // Total meters always grow, while bestScore, the score report and the best label change
        // only on a new record.
        User.user.totalMeter += meter;
        if (meter > User.user.bestScore)
        {
            User.user.bestScore = meter;
            SocialUtility.ReportScore(meter);
            UI.ui.bestText.gameObject.SetActive(true);
        }
        SocialUtility.ReportAchievements(meter);
        SaveLoad.Save();

        // Each prop is detached before the pivot is reset so it keeps its world position, then
        // reattached and deleted. Clear empties the list afterward.
        for (int i = 0; i < props.Count; ++i)
        {
            props[i].collide.enabled = false;
            props[i].transform.SetParent(null);
        }
        pivot.position = Vector3.zero;
        for (int i = props.Count - 1; i > -1; --i)
        {
            props[i].transform.SetParent(pivot);
            props[i].Delete();
        }
        props.Clear();

        if (!Application.isEditor && !TestDevice.testDevice.isTestDevice)
        {
            Analytics.googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("Game")
                .SetEventAction("Over")
                .SetEventLabel(Hero.hero.runnerPrefabs[User.user.hero].name)
                .SetEventValue(1)
                .SetCustomMetric(1, meter.ToString()));
        }
        StartCoroutine(GameOverDelay());
    }

    IEnumerator GameOverDelay()
    {
        yield return new WaitForSeconds(0.3f);
        Interrupt();
    }

    /// <summary>
    /// Counts finished games, wrapping at InterruptLimit. Count 1 may show the rate dialog, count 2
    /// shows the interstitial, and count 0 shows nothing. Three games see counts 0, 1 and 2, and
    /// then the cycle repeats.
    /// </summary>
    int interruptCount;

    const int InterruptLimit = 3;

    bool askedRate;
    
    void Interrupt()
    {
        if (interruptCount == 1)
        {
            // The rate dialog appears at most once per Game instance, because askedRate is never
            // reset, and only after more than 300 total meters.
            if (User.user.offerRate && !askedRate && User.user.totalMeter > 300)
            {
                askedRate = true;
                RateMyApp.rateMyApp.RateDialog();
            }
        }
        else if (interruptCount == 2)
        {
            Ad.ad.ShowInterstitial();

            if (!Application.isEditor && !TestDevice.testDevice.isTestDevice)
            {
                Analytics.googleAnalytics.LogEvent("Ad", "Interstitial", "Show", 1);
            }
        }
        ++interruptCount;
        if (interruptCount == InterruptLimit)
        {
            interruptCount = 0;
        }
    }
}
