/*
 * Controls the player character. It spawns the chosen runner model, flips direction on each tap
 * and reacts to trigger contacts with props. A block ends the run unless the hero is invincible.
 * Water fills a gauge in 10% steps and at 100% starts ten seconds of invincibility, during which
 * each further water adds 0.2 s. Coins add to the saved coin count. Update counts down
 * invincibility only while Game.game.gaming is true.
 */
using UnityEngine;
using DG.Tweening;

public class Hero : MonoBehaviour
{
    public static Hero hero;

    public Animator animator;
    public SphereCollider collide;

    public Runner[] runnerPrefabs;

    public int water;

    public bool invincible;
    float invincibleTime;

    /// <summary>
    /// Run direction, either 1 or -1. Tap flips it, and Game.Update reads it to pick the scroll
    /// axis.
    /// </summary>
    public int x = 1;

    void Awake()
    {
        hero = this;
    }

    /// <summary>
    /// Replaces any runner model already under the hero with the one for User.user.hero, so the
    /// method can be called again after the hero changes.
    /// </summary>
    public void Init()
    {
        if (animator != null)
        {
            Destroy(animator.gameObject);
        }

        GameObject go = GameObject.Instantiate(runnerPrefabs[User.user.hero].gameObject);
        go.transform.SetParent(transform);
        animator = go.GetComponent<Animator>();
        // uder editor updateMode を Nomal Time にすると
        // 参照できない問題を避けるためにアニメーターを無効にしておく
        animator.enabled = false;

        x = 1;
    }

    public void RunStart()
    {
        water = 0;
        UI.ui.waterText.text = "0 %";

        invincible = false;

        // uder editor updateMode を Nomal Time にすると
        // 参照できない問題を避けるためにアニメーターを有効化
        animator.enabled = true;

        animator.Play("Run");
    }

    void GetWater()
    {
        if (invincible)
        {
            //無敵時間UP
            invincibleTime += 0.2f;
            UI.ui.waterText.text = new System.Text.StringBuilder().Append(invincibleTime.ToString("00.0")).Append(" sec").ToString();
            UI.ui.hudText.text = "+ 0.2 sec";
            UI.ui.hudText.DOKill();
            UI.ui.hudText.color = new Color(0f, 0.4627451f, 1f, 1f);//#0075FFFF;
            UI.ui.hudText.DOFade(0f, 0.5f).SetDelay(0.5f);
        }
        else
        {
            // Ten pickups reach 100. The value is then clamped and invincibility starts, so the
            // gauge holds 100 until the timer runs out.
            water += 10;
            if (water > 99)
            {
                water = 100;
                SetInvincible();
                SE.se.Play(Assets.assets.bigSE);
            }
            string text = new System.Text.StringBuilder().Append(water).Append(" %").ToString();
            UI.ui.waterText.text = text;
            // HUD
            UI.ui.hudText.text = text;
            UI.ui.hudText.DOKill();
            UI.ui.hudText.color = new Color(0f, 0.4627451f, 1f, 1f);//#0075FFFF;
            UI.ui.hudText.DOFade(0f, 0.5f).SetDelay(0.5f);
        }
    }

    void GetCoin()
    {
        User.user.coin++;
        UI.ui.coinText.text = new System.Text.StringBuilder().Append(User.user.coin).Append(" c").ToString();
    }

    /// <summary>
    /// Doubles the hero's scale and widens the trigger radius from 0.3 to 0.5, so blocks are
    /// reached, and broken, sooner. Animation runs at half speed.
    /// </summary>
    public void SetInvincible()
    {
        invincible = true;
        invincibleTime = 10f;
        transform.DOScale(Vector3.one * 2f, 0.5f);

        collide.radius = 0.5f;

        animator.speed = 0.5f;

        UI.ui.waterText.text = new System.Text.StringBuilder().Append(invincibleTime.ToString("00.0")).Append(" sec").ToString();
    }

    void Update()
    {
        if (!Game.game.gaming)
        {
            return;
        }

        // With less than 1 s left, the scale shrinks linearly from 2 toward 1; at 0.4 s left it is
        // 1.4. At expiry, size, radius, animation speed and gauge all return to normal.
        if (invincible)
        {
            invincibleTime -= Time.deltaTime;
            if (invincibleTime < 0f)
            {
                invincible = false;
                water = 0;
                UI.ui.waterText.text = new System.Text.StringBuilder().Append(water).Append(" %").ToString();
                transform.localScale = Vector3.one;

                collide.radius = 0.3f;

                animator.speed = 1f;
            }
            else if (invincibleTime < 1f)
            {
                transform.localScale = Vector3.one * (1f + invincibleTime);
                UI.ui.waterText.text = new System.Text.StringBuilder().Append(invincibleTime.ToString("00.0")).Append(" sec").ToString();
            }
            else
            {
                UI.ui.waterText.text = new System.Text.StringBuilder().Append(invincibleTime.ToString("00.0")).Append(" sec").ToString();
            }
        }
    }

    public void PlayDeadAnimation()
    {
        animator.Play("Dead");
    }

    /// <summary>
    /// Mirrors only the runner model along x. The movement direction changes through Game.Update
    /// reading x.
    /// </summary>
    public void Tap()
    {
        x *= -1;
        animator.transform.localScale = new Vector3(x, 1f, 1f);
        SE.se.Play(Assets.assets.turnSE);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!Game.game.gaming)
        {
            return;
        }
        Prop prop = other.GetComponent<Prop>();
        if (prop == null)
        {
            return;
        }
        // Disabling the prop's collider first means one contact is handled once.
        prop.collide.enabled = false;

        if (other.tag == "block")
        {
            if (invincible)
            {
                //破棄
                if (x == -1)
                {
                    prop.body.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                prop.deleteSoon = true;
                prop.animatorUtil.Play("BlockBreak", () => prop.Delete());
                prop.body.DOFade(0f, 0.2f).SetDelay(0.45f);
                prop.shadow.DOFade(0f, 0.2f).SetDelay(0.45f);
                SE.se.Play(Assets.assets.blockSE);
            }
            else
            {
                SE.se.Play(Assets.assets.deadSE);
                //アニメーション + SE & Game.game.Down()
                animator.Play("Dead");
                // Down stops the run and opens the continue prompt, while the block's collider
                // stays disabled.
                Game.game.Down();
            }
        }
        else if (other.tag == "water")
        {
            // The touched collider is turned off, and the prop is deleted when its grow tween
            // completes.
            other.enabled = false;

            //アイテムがそのまま画面に残りつづけないように
            prop.deleteSoon = true;
            prop.body.transform.DOScale(Vector3.one * 2f, 0.5f)
            .OnComplete(() => prop.Delete());
            prop.body.DOFade(0f, 0.4f);
            prop.shadow.DOFade(0f, 0.4f);

            SE.se.Play(Assets.assets.waterSE);
            GetWater();
        }
        else if (other.tag == "coin")
        {
            other.enabled = false;

            //アイテムがそのまま画面に残りつづけないように
            prop.animatorUtil.speed = 3f;
            prop.deleteSoon = true;
            prop.animatorUtil.Play("CoinRotate", () => prop.Delete());
            prop.body.DOFade(0f, 0.2f).SetDelay(0.45f);
            prop.shadow.DOFade(0f, 0.2f).SetDelay(0.45f);

            SE.se.Play(Assets.assets.coinSE);
            GetCoin();
        }
    }
}
