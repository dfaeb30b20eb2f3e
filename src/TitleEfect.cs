/*
 * Loops a film-strip animation in which three pairs of strips slide along y, with x taken from the
 * starting positions of the FilmC pair. It runs the same cycle as the StageSelect animation, but
 * vertically.
 */
using UnityEngine;
using System.Collections;

public class TitleEfect : MonoBehaviour
{
    [SerializeField]
    private GameObject[] FilmT;
    [SerializeField]
    private GameObject[] FilmC;
    [SerializeField]
    private GameObject[] FilmB;

    //フィルムアニメーション用　初期位置
    private Vector3[] pos = new Vector3[2];

    private int[] targetpos = { -640, -320, 0, 320, 640, 960 };

    private int[] targetcnt = { 3, 4, 1, 2, 5, 0 };
    

	public void Start()
    {
        pos[0] = FilmC[0].transform.localPosition;
        pos[1] = FilmC[1].transform.localPosition;

        StartCoroutine(Anime());
    }

    /// <summary>
    /// 上部、中央、下部のフィルムのアニメーション制御
    /// </summary>
    /// <returns></returns>
    private IEnumerator Anime()
    {
        //マスに目的地を設定
        for (int i = 0; i < targetcnt.Length;i++ )
        {
            // Each pass adds 1 to every entry and wraps 6 to 0, so {3,4,1,2,5,0} becomes
            // {4,5,2,3,0,1}.
            targetcnt[i] = targetcnt[i]+1;

            if (targetcnt[i] == targetcnt.Length){
                targetcnt[i] = 0;
            }
        }

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interbal = 5.0f;

        while (diff <= interbal)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            // Over 5 seconds FilmT moves from -640 to -320, FilmC from 0 to 320 and FilmB from 640
            // to 960, with Lerp clamping t at the end.
            var top = Mathf.Lerp(targetpos[0], targetpos[1], diff / interbal);
            var center = Mathf.Lerp(targetpos[2], targetpos[3], diff / interbal);
            var bottom = Mathf.Lerp(targetpos[4], targetpos[5], diff / interbal);

            FilmT[0].transform.localPosition = new Vector3(pos[0].x, top, 0);
            FilmT[1].transform.localPosition = new Vector3(pos[1].x, top, 0);

            FilmC[0].transform.localPosition = new Vector3(pos[0].x, center, 0);
            FilmC[1].transform.localPosition = new Vector3(pos[1].x, center, 0);

            FilmB[0].transform.localPosition = new Vector3(pos[0].x, bottom, 0);
            FilmB[1].transform.localPosition = new Vector3(pos[1].x, bottom, 0);

            yield return null;
        }
        // A fresh pass puts the strips back at their start positions every 5 seconds.
        StartCoroutine(Anime());
    }
}
