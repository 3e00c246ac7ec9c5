/*
 * An item taken from the pool. Init re-arms it. Delete fades body and shadow over 0.3 s and then
 * calls Game.DeleteProp, or calls it at once when deleteSoon is set.
 */
using UnityEngine;
using DG.Tweening;

public class Prop : MonoBehaviour
{
    public AnimatorUtil animatorUtil;
    public SpriteRenderer body, shadow;
    public Collider collide;
    public bool deleteSoon;

    public void Init()
    {
        deleteSoon = false;
        collide.enabled = true;
    }

    public void Delete()
    {
        if (deleteSoon)
        {
            Game.game.DeleteProp(this);
            return;
        }
        body.DOFade(0f, 0.3f);
        shadow.DOFade(0f, 0.3f).OnComplete(() => Game.game.DeleteProp(this));
    }
}
