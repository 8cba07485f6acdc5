/*
 * Pages a horizontal ScrollRect between sheets of levels, snapping to sheet positions spaced
 * evenly over the normalized scroll range. Start takes the sheet count from the container's
 * children and jumps, without animation, to the sheet of the last opened level. Arrow buttons,
 * indicator points and drag release all go through GotoFixPosition. It eases toward the target
 * sheet, updates the arrows and indicator, and ends exactly on the target. Starting a drag, or
 * pressing an arrow or point, stops any ease in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollMenu : Singleton<ScrollMenu> {

    private ScrollRect scroll;
    public Button buttonLeft;
    public Button buttonRight;
    public GameObject menuContainer;

    public int countMenu = 5;
    public float menuStep = 0.0f;

    public int curMenu = 0;
    private int levelsPerSheet = 24;
    public float pos;

    public MenuPoints mpoints;

    void Awake () {
        // GameManager.OnPack(0) runs here, before Start reads GameManager.curLevelsPack.
        GameManager.OnPack (0);
    }

    void OnApplicationQuit () {
    }

    void Start () {
        scroll = GetComponent<ScrollRect> ();
        countMenu = menuContainer.transform.childCount;
        if (countMenu > 1) {
            // With 5 sheets menuStep is 0.25, so sheet k sits at normalized position 0.25 times k.
            menuStep = 1f / (countMenu - 1f);
        } else {
            // With one sheet or none, menuStep stays 0, which GetStepByPos treats as step 0.
            menuStep = 0;
        }
        scroll.horizontalNormalizedPosition = 0;
        UpdateButtons (0);
        ShowLastOpenedLevel ();
    }

    int GetSheetByLastLevel (int level) {
        // Integer division into sheets of 24, e.g. level 30 is on sheet 1 and level 24 on sheet 0.
        return (level - 1) / levelsPerSheet;
    }

    void ShowLastOpenedLevel () {
        var lastLevel = GameManager.curLevelsPack.GetLastOpenedLevel ();
        var curSheet = GetSheetByLastLevel (lastLevel);
        // false makes it jump straight to the sheet with no easing.
        StartCoroutine (GotoFixPosition (curSheet, false));
    }

    int GetStepByPos () {
        // Rounds the scroll position to the nearest sheet and clamps it to 0..countMenu-1. A single
        // sheet (menuStep 0) is always step 0.
        if (menuStep == 0) {
            return 0;
        }
        // E.g. with menuStep 0.25, position 0.6 truncates to step 2 and stays there because 0.6 is
        // not past 0.625, while position 0.7 rounds up to step 3.
        int stepResult = (int) (scroll.horizontalNormalizedPosition / menuStep);
        float curPosStep = (stepResult * menuStep);
        if (scroll.horizontalNormalizedPosition > (curPosStep + menuStep / 2f)) {
            if (stepResult < countMenu - 1) {
                stepResult = stepResult + 1;
            }
        } else if (scroll.horizontalNormalizedPosition < (curPosStep - menuStep / 2f)) {
            if (stepResult > 0)
                stepResult = stepResult - 1;
        }
        return stepResult;
    }

    void UpdateButtons (int step) {
        // Disables the left arrow on the first sheet and the right arrow on the last.
        if (step == 0) {
            buttonLeft.interactable = false;
            buttonRight.interactable = true;
        } else if (step == countMenu - 1) {
            buttonLeft.interactable = true;
            buttonRight.interactable = false;
        } else {
            buttonLeft.interactable = true;
            buttonRight.interactable = true;
        }
        if (mpoints != null) {
            mpoints.UpdateView (step);
        }
    }

    IEnumerator GotoFixPosition (int step, bool isMove = true) {
        Debug.Log ("GotoFixPosition");
        float fixPosition = (menuStep * step);
        UpdateButtons (step);
        if (isMove) {
            float dt = 0;
            while (dt < 1) {
                // Lerping from the current position with a growing t eases in, and the loop ends
                // once the summed deltaTime reaches 1, about one second.
                scroll.horizontalNormalizedPosition = Mathf.Lerp (scroll.horizontalNormalizedPosition, fixPosition, dt);
                dt += Time.deltaTime;
                yield return 0;
            }
        }
        // The final assignment lands exactly on the sheet, since the loop can stop short of it.
        scroll.horizontalNormalizedPosition = fixPosition;
    }

    public void SetPosition (int step) {
        StopAllCoroutines ();
        StartCoroutine (GotoFixPosition (step));
    }

    /// <summary>
    /// Starting a drag stops the ease so it does not pull against the pointer; release snaps to the
    /// nearest sheet.
    /// </summary>
    public void OnDrag (bool isDrag) {
        if (isDrag) {
            StopAllCoroutines ();
        } else {
            StartCoroutine (GotoFixPosition (GetStepByPos ()));
        }
    }

    public void OnButtonLeft () {
        // The current sheet is read from the scroll position, so a press during an ease counts
        // from the nearest sheet.
        int step = GetStepByPos ();
        if (step > 0) {
            step--;
            StopAllCoroutines ();
            StartCoroutine (GotoFixPosition (step));
            SoundManager.Button ();
        }
    }

    public void OnButtonRight () {
        int step = GetStepByPos ();
        if (step < countMenu - 1) {
            step++;
            StopAllCoroutines ();
            StartCoroutine (GotoFixPosition (step));
            SoundManager.Button ();
        }
    }
}
