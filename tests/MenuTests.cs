/*
 * Tests the level-select menu's button states and how its sheets scroll. OpenMenu clears saved
 * preferences, picks pack 0, sets the furthest opened level and marks a level done, then loads the
 * Menu scene. The menu builds itself from that progress. Scenes.Run is called after each action so
 * its effects show before the asserts run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
    /// <summary>
    /// The order matters here: progress must be set before the scene loads so the menu builds its
    /// buttons from these values.
    /// </summary>
    static ScrollMenu OpenMenu (int lastOpenedLevel) {
        PlayerPrefs.DeleteAll ();
        GameManager.OnPack (0);
        GameManager.curLevelsPack.lastOpenedLevel.val = lastOpenedLevel;
        GameManager.curLevelsPack.LevelDone (3);
        Scenes.Load ("Menu");
        return ScrollMenu.instance;
    }

    static float Position (ScrollMenu menu) => menu.GetComponent<ScrollRect> ().horizontalNormalizedPosition;

    [Fact]
    public void LevelButtonsShowTheirStateAndStartOpenLevels () {
        var levels = OpenMenu (1).menuContainer.transform.GetComponentsInChildren<LevelsUI> ();
        Assert.Equal (Enumerable.Range (1, 120), levels.Select (level => int.Parse (level.levelText.GetComponent<TMPro.TMP_Text> ().text)));
        // Labels a button "done" if its done icon is visible, otherwise "open" if its number is
        // visible, otherwise "closed". It adds " off" when the button can't be clicked.
        string State (int n) => (levels[n - 1].doneIco.activeInHierarchy ? "done" : levels[n - 1].levelText.activeInHierarchy ? "open" : "closed")
            + (levels[n - 1].GetComponent<Selectable> ().interactable ? "" : " off");
        Assert.Equal (new[] { "done", "open", "open", "closed off" }, new[] { 1, 2, 5, 6 }.Select (State));

        // Zeroing curLevel first means an unchanged value proves that clicking closed level 6
        // started nothing.
        GameController.curLevel = 0;
        levels[5].OnLevel ();
        Scenes.Run ();
        Assert.NotNull (ScrollMenu.instance);
        Assert.Equal (0, GameController.curLevel);

        // levels is zero-based, so index 4 is level 5. Starting it leaves the menu and sets both
        // local and opened level to 5, while curLevel becomes 4.
        levels[4].OnLevel ();
        Scenes.Run ();
        Assert.Null (ScrollMenu.instance);
        Assert.NotNull (InputSystem.instance);
        Assert.Equal ((5, 5, 4), (GameManager.curLevelsPack.curLocalLevel.val, GameManager.curLevelsPack.lastOpenedLevel.val, GameController.curLevel));
    }

    [Fact]
    public void SheetsOpenAtLastLevelStepAndSnap () {
        // There are 120 buttons and five dots, so 24 levels fit on each sheet. Level 25 falls on
        // sheet 1 of 0–4, which gives position 1/4 = 0.25.
        Assert.Equal (0f, Position (OpenMenu (24)));
        var menu = OpenMenu (25);
        Assert.Equal (0.25f, Position (menu));

        menu.OnButtonRight ();
        Scenes.Run ();
        Assert.Equal (0.5f, Position (menu));
        Assert.Equal (new[] { false, false, true, false, false }, menu.mpoints.transform.GetComponentsInChildren<Image> ().Select (dot => dot.color == menu.mpoints.activeColor));
        menu.OnButtonLeft ();
        Scenes.Run ();
        Assert.Equal (0.25f, Position (menu));

        // Jumping to the fifth dot reaches the last sheet, so only the left button stays enabled.
        menu.mpoints.transform.GetComponentsInChildren<PointMenu> ()[4].OnClick ();
        Scenes.Run ();
        Assert.Equal ((1f, true, false), (Position (menu), menu.buttonLeft.interactable, menu.buttonRight.interactable));

        // Releasing a drag at 0.1 snaps to the nearest sheet, 0, which disables the left button.
        menu.OnDrag (true);
        menu.GetComponent<ScrollRect> ().horizontalNormalizedPosition = 0.1f;
        menu.OnDrag (false);
        Scenes.Run ();
        Assert.Equal ((0f, false, true), (Position (menu), menu.buttonLeft.interactable, menu.buttonRight.interactable));
    }
}
