/*
 * Wraps an Animator to play a state and run a callback when its clip ends, optionally chaining
 * into a second state with its own callback. Only one pending chain exists per component, because
 * each Play stops the previous coroutine.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class AnimatorUtil : MonoBehaviour
{
    public Animator animator;

    Coroutine coroutine;

    public float speed
    {
        get
        {
            return animator.speed;
        }
        set
        {
            animator.speed = value;
        }
    }

    public void Play(string state, System.Action action = null, string nextState = "", System.Action nextAction = null)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        animator.Play(state);

        if (action != null || nextState != string.Empty)
        {
            // Update(0) applies the Play at once, so the state info describes the new clip. Its
            // length divided by speed gives the real wait: a 0.9 s clip at speed 3 waits 0.3 s.
            animator.Update(0);
            AnimatorStateInfo data = animator.GetCurrentAnimatorStateInfo(0);
            coroutine = StartCoroutine(PlayAfter(data.length / speed, action, nextState, nextAction));
        }
    }

    IEnumerator PlayAfter(float length, System.Action action, string nextState, System.Action nextAction)
    {
        yield return new WaitForSeconds(length);
        if (action != null)
        {
            action();
        }
        if (nextState != string.Empty)
        {
            animator.Play(nextState);
            if (nextAction != null)
            {
                animator.Update(0);
                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
                yield return new WaitForSeconds(info.length / speed);
                nextAction();
            }
        }
    }
}
