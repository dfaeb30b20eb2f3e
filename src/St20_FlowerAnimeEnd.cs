/*
 * Passes two calls through to the GM_St20 object, one for the end of the flower animation and one
 * for its loop.
 */
using UnityEngine;

public class St20_FlowerAnimeEnd : MonoBehaviour
{
    [SerializeField]
    private GM_St20 GM;

    /// <summary>
    /// アニメーション終了
    /// </summary>
    public void AnimationEnd()
    {
        GM.FlowerAnimaionEnd();
    }

    /// <summary>
    /// シーン終わりに呼ぶ
    /// </summary>
    public void AnimationLoop()
    {
        GM.FlowerAnimaionLoop();
    }
}
