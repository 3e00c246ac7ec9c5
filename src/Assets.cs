/*
 * Holds sprites, sound clips and prefabs assigned in the inspector, reachable through the static
 * assets field after Awake.
 */
using UnityEngine;

public class Assets : MonoBehaviour
{
    public static Assets assets;

    public Sprite playButton, retryButton, seOnButton, seOffButton;

    public AudioClip buttonSE, turnSE, deadSE, waterSE, coinSE, blockSE, bigSE, presentCoinSE;

    public GameObject blockPrefab, waterPrefab, coinPrefab, shopItemPrefab;

    void Awake()
    {
        assets = this;
    }
}
