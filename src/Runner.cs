/*
 * An empty marker; each runner prefab carries one beside its Animator.
 */
using UnityEngine;

public class Runner : MonoBehaviour
{
}
