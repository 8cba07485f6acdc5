/*
 * Shows one level button of the current pack. Setting levelNumber writes the number into the child
 * text. UpdateView styles the button from the pack's access state and tints the current level.
 * Clicking an accessible level stores it as both current and last opened, hands its global number
 * to GameController and loads the play scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsUI : MonoBehaviour {
    public static string eOnClickLockedLevel = "eOnClickLockedLevel";
    public static string eOnUpdateLevelIco = "eOnUpdateLevelIco";

    public GameObject doneIco;
    public GameObject levelText;
    public Color curLevelColor = Color.yellow;

    private int _levelNumber;

    public int levelNumber {
        get {
            return _levelNumber;
        }
        set {
            _levelNumber = value;
            GetComponentInChildren<TMP_Text> ().text = _levelNumber.ToString ();
        }
    }

    private void UpdateView () {
        var selectable = GetComponent<Selectable> ();
        GetComponentInChildren<TMP_Text> ().text = levelNumber.ToString ();
        // levelNumber is the one-based local number that LevelsPackManager expects.
        LevelAccessType access = GameManager.curLevelsPack.GetLevelAccess (levelNumber);

        // Only the current level's Image is recoloured here.
        if (levelNumber == GameManager.curLevelsPack.curLocalLevel.val) {
            GetComponent<Image> ().color = curLevelColor;
        }

        // Closed levels hide the number and block clicks; done levels show the done icon along
        // with the number; open levels show only the number.
        switch (access) {
            case LevelAccessType.open:
                doneIco.SetActive (false);
                levelText.SetActive (true);
                selectable.interactable = true;
                break;
            case LevelAccessType.close:
                levelText.SetActive (false);
                doneIco.SetActive (false);
                selectable.interactable = false;
                break;
            case LevelAccessType.done:
                doneIco.SetActive (true);
                selectable.interactable = true;
                levelText.SetActive (true);
                break;
        }

    }

    /// <summary>
    /// Redraws the button; the argument is ignored.
    /// </summary>
    void OnUpdate (object arg) {
        UpdateView ();
    }

    void Start () {
        UpdateView ();
    }

    public void OnLevel () {
        SoundManager.Button ();
        // Closed levels are refused here as well as being made non-interactable in UpdateView.
        if (GameManager.curLevelsPack.GetLevelAccess (levelNumber) != LevelAccessType.close) {
            GameManager.curLevelsPack.curLocalLevel.val = levelNumber;
            GameManager.curLevelsPack.lastOpenedLevel.val = levelNumber;
            // Must come after curLocalLevel is set, since curGlobalLevel is derived from it.
            GameController.curLevel = GameManager.curLevelsPack.curGlobalLevel;
            SceneManager.LoadScene ("PlayScene");
            SoundManager.Button ();
        }
    }

    void OnDestroy () {

    }
}
