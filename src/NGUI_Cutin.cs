/*
 * Plays the chapter title card when a scene starts. The label shows the chapter for the stage
 * number, fades in, holds, then fades out with the Collider sprite. Afterwards it calls InitEnd on
 * the input trigger, sends CutinAnimeEnd to the GameManager object, and destroys the card and its
 * collider.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Cutin : MonoBehaviour
{
    private int NowStage;
    [SerializeField]
    private GameObject Cutin;
    [SerializeField]
    private UILabel Label;
    [SerializeField]
    private UISprite Collider;
    private GameObject CutinCollider;
    private InputEventTrigger InputObj;

    private string[] StageName = new string[]{  "第一章", "第二章", "第三章", "第四章",
                                                "第五章", "第六章", "第七章", "第八章",
                                                "第九章", "第十章", "最終章" };

    private void Awake()
    {
        InputObj = GameObject.FindGameObjectWithTag("Input").GetComponent<InputEventTrigger>();
        CutinCollider = GameObject.FindGameObjectWithTag("CutinCollider");
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        AudioController.Play("章のはじまり");
        // Scene names starting with "st" give a 1-based stage number, so "st1" shows StageName[0]
        // and "st11" shows the last entry. Other scenes keep the label's existing text.
        if (Application.loadedLevelName.Substring(0, 2) == "st") {
            NowStage = int.Parse(Application.loadedLevelName.Substring(2));
            Label.text = StageName[NowStage - 1];
        }
        StartCoroutine(CutinAnimeStart());
    }

    IEnumerator CutinAnimeStart()
    {
        // Sequence: the sprite is set to full alpha, one frame passes, the label fades in for 0.5
        // s, holds for 1 s, then the label and sprite fade out for 0.5 s, about two seconds in
        // all.
        Collider.SetColor(1);
        yield return null;

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;
        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            Label.color = new Color(1, 1, 1, alpha);
            yield return null;
        }

        yield return new WaitForSeconds(interval * 2);

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            Label.color = new Color(1, 1, 1, alpha);
            Collider.SetColor(alpha);
            yield return null;
        }
        InputObj.InitEnd();
        // By default SendMessage requires a CutinAnimeEnd receiver on the GameManager object and
        // logs an error if none exists.
        GameObject.FindGameObjectWithTag("GameManager").SendMessage("CutinAnimeEnd");
        Destroy(Cutin.gameObject);
        Destroy(CutinCollider.gameObject);
    }
}
