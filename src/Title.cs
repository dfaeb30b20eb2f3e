/*
 * Runs the title screen. Start plays the title audio, waits for a 0.25-second fade of the cover
 * sprite from opaque to clear, and then shows the ad package if it allows display. GoStage and
 * GoStageSelect play the button sound and fade the cover back in over one second before loading
 * st1 or StageSelect.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タイトルの管理
/// </summary>
public class Title : MonoBehaviour
{
    //ダブルタップ対策
    private bool ScreenFlg = false;

    //フェードアウトのための物体
    [SerializeField] private UISprite FeadOutBG;
	[SerializeField] private ActPackage actpackage;
    private InstallCheckPlugin ic;
    private string url;

    /// <summary>
    /// 初期化
    /// </summary>
    IEnumerator Start()
    {
        AudioController.Play("タイトル");

        yield return StartCoroutine(FeadOut());
		
		//広告の表示判定
		if(actpackage.EnableDisplay())
		{
			actpackage.Display();
		}
    }

    public void AnswerCheck()
    {
    }

    /// <summary>
    /// ステージ1へ
    /// </summary>
    public void GoStage()
    {
        //ボタン音
        AudioController.Play("ボタン");

        //Secene遷移
        StartCoroutine(FeadIn("st1"));
    }

    /// <summary>
    /// ステージセレクトへ
    /// </summary>
    public void GoStageSelect()
    {
        //ボタン音
        AudioController.Play("ボタン");

        //Secene遷移
        StartCoroutine(FeadIn("StageSelect"));
    }

    /// <summary>
    /// 徐々に画面が明るくなっていく
    /// </summary>
    /// <returns></returns>
    private IEnumerator FeadIn(string SeceneName)
    {
        //ダブルタップ防止
        if (ScreenFlg == true)
            yield break;

        // The guard sits inside the coroutine, so a second tap still plays the button sound but
        // starts no second fade. The flag is never reset in this scene.
        ScreenFlg = true;

        //フェードイン処理
        FeadOutBG.SetActive(true);

        //フェードインの計算
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 1;

        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, dif / interbal);

            FeadOutBG.SetColor(alpha);

            yield return null;
        }

        Application.LoadLevel(SeceneName);
    }

    /// <summary>
    /// 徐々に画面が暗くなっていく
    /// </summary>
    /// <returns></returns>
    private IEnumerator FeadOut()
    {
        //フェードアウトの計算
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.25f;

        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, dif / interbal);

            FeadOutBG.SetColor(alpha);

            yield return null;
        }

        // The sprite is deactivated once it is clear; FeadIn activates it again.
        FeadOutBG.SetActive(false);

        yield return null;
    }
}
