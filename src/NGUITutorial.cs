/*
 * Pages through the tutorial images in BG with wrap-around arrow buttons, keeping only the current
 * page active, and hides the panel on close.
 */
using UnityEngine;

public class NGUITutorial : MonoBehaviour
{
    [SerializeField]
    private GameObject Tuto;
    [SerializeField]
    private GameObject[] BG;
    int BGCnt;

    [SerializeField]
    private GameObject RightBtn;
    [SerializeField]
    private GameObject LeftBtn;

    public void ArrowBtnPush(string name)
    {
        AudioController.Play("ボタン");
        // With three pages, "LeftBtn" on page 0 goes to page 2 and "RightBtn" on page 2 goes to
        // page 0. Any other name redraws the same page.
        if (name == "RightBtn") {
            BGCnt++;
            if (BGCnt == BG.Length)
                BGCnt = 0;
        }
        if (name == "LeftBtn") {
            BGCnt--;
            if (BGCnt == -1)
                BGCnt = BG.Length - 1;
        }

        for (int i = 0; i < BG.Length; i++) {
            BG[i].SetActive(false);
        }

        BG[BGCnt].SetActive(true);
    }

    public void Close()
    {
        AudioController.Play("ボタン");
        Tuto.SetActive(false);
    }
}
