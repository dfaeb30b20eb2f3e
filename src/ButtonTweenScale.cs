/*
 * Gives a button a quick press pulse: StarUp scales it from its starting size up to pressed and
 * back, each half taking interval / 2 seconds (0.05 s with the defaults). A call while a pulse is
 * running is ignored. Init can run from either Awake or StarUp, but it captures the starting scale
 * only once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ボタンをパコパコ拡縮するクラス
/// </summary>
public class ButtonTweenScale : BaseObject
{
    [SerializeField] private Vector2 pressed = Vector2.one * 1.03f;
    [SerializeField] private float interval = 0.1f;    
    
    private Vector2 initscale;
    private bool isinit;
    private bool tweenstart;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        Init();
    }

    private void Init()
    {
        if(isinit)
        {
            return;
        }

        base.Awake();

        // The cast keeps only x and y of the starting scale.
        initscale = (Vector2)LocalScale;
        isinit = true;
    }

    /// <summary>
    /// アニメーション実行
    /// </summary>
    public void StarUp()
    {
        if(tweenstart)
        {
            return;
        }

        Init();

        tweenstart = true;

        StartCoroutine(ITween());
    }

    private IEnumerator ITween()
    {

        ///拡大

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float half = interval / 2f;

        while (diff <= half)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // Lerp clamps t to 1, so the last frame of each half lands exactly on pressed or
            // initscale even when diff has run past half.
            Vector2 scale = Vector2.Lerp(initscale, pressed, diff / half);
            LocalScale = scale;
            yield return null;
        }

        ///縮小

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= half)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            Vector2 scale = Vector2.Lerp(pressed, initscale, diff / half);
            LocalScale = scale;
            yield return null;
        }

        ///元に戻る

        tweenstart = false;
    }
}
