/// <summary>
/// Tracks progress through one pack of levels: each level's access, stars and best time, plus the
/// current and last opened level, held in IntPrefs keyed by the pack name. Levels are addressed by
/// a one-based local number, and levelNumberShift maps local numbers to global ones. The
/// constructor loads every level and opens closed ones until enough are open. LevelDone marks the
/// current level done, moves on to the next one and tops up the open levels again.
/// </summary>
public class LevelsPackManager {
    public IntPrefs  curLocalLevel;
    public IntPrefs lastOpenedLevel;
    public int levelNumberShift;

    public int curGlobalLevel {
        get {
            // Local numbers start at 1, so local 1 with a shift of 10 gives global 10.
            return curLocalLevel.val - 1 + levelNumberShift;
        }
    }
    public int lastLevel;
    public int nextLevel;

    public string packsName = string.Empty;

    private LevelData[] levels;
    private int maxCountLevels;
    private int countOpenedLevels = 4;

    public LevelsPackManager (string packsName, int maxCountLevels, int countOpenedLevels, int levelNumberShift, int lastLevel) {
        this.countOpenedLevels = countOpenedLevels;
        this.packsName = packsName;
        this.maxCountLevels = maxCountLevels;
        this.levelNumberShift = levelNumberShift;
        // Stored already shifted; GetLastLevel and isPackDone subtract the shift again, e.g. 20
        // with shift 10 is stored as 30.
        this.lastLevel = lastLevel + levelNumberShift;
        // The keys include the pack name, so each pack keeps its own current and last opened level.
        curLocalLevel = new IntPrefs ("curLocalLevel" + packsName, 1);
        lastOpenedLevel = new IntPrefs ("lastOpenedLevel" + packsName, 1);
        levels = new LevelData[maxCountLevels];
        for (int i = 0; i < maxCountLevels; i++) {
            levels[i] = new LevelData ();
            // The level at index i has global number i plus shift, so local number n sits at index
            // n - 1.
            levels[i].number = i + levelNumberShift;
            levels[i].Load ();
        }
        UpdateOpenedLevels ();
    }

    /// <summary>
    /// Counts the open levels, and if there are fewer than countOpenedLevels, opens closed levels
    /// in array order until the shortfall is made up. Done levels count neither as open nor as
    /// closed. E.g. with 4 wanted and one level open, the first three closed levels are opened.
    /// </summary>
    private void UpdateOpenedLevels () {
        int actualOpened = 0;
        for (int i = 0; i < maxCountLevels; i++) {
            if (levels[i].access == LevelAccessType.open) {
                actualOpened++;
                continue;
            }
        }
        if (actualOpened < countOpenedLevels) {
            int countAdded = countOpenedLevels - actualOpened;
            for (int i = 0; i < maxCountLevels; i++) {
                if (countAdded > 0) {
                    if (levels[i].access == LevelAccessType.close) {
                        levels[i].access = LevelAccessType.open;
                        countAdded--;
                    }
                } else {
                    break;
                }
            }
        }
    }

    public bool isPackDone () {
        // Compares the count of done levels with the unshifted last level, e.g. 20 done against a
        // last level of 20.
        return CompletedLevels () >= lastLevel - levelNumberShift;
    }

    public int GetLevelStars (int shortNumber) {
        // shortNumber is one-based; 0 or a value above maxCountLevels throws
        // IndexOutOfRangeException.
        return levels[shortNumber - 1].stars;
    }

    public float GetLevelTime (int shortNumber) {
        return levels[shortNumber - 1].time;
    }

    public void SetLevelTime (int shortNumber, float value) {
        float tm = GetLevelTime (shortNumber);
        // Keeps the smaller time; a stored -1 is treated as no time yet, so the first value is
        // always saved.
        if (tm > value || tm == -1f) {
            levels[shortNumber - 1].time = value;
        }
    }

    public LevelAccessType GetLevelAccess (int shortNumber) {
        return levels[shortNumber - 1].access;
    }

    public int LevelDone (int stars) {

        levels[curLocalLevel.val - 1].access = LevelAccessType.done;
        // Stars only rise, so a replay with fewer stars keeps the best result.
        if (levels[curLocalLevel.val - 1].stars < stars) {
            levels[curLocalLevel.val - 1].stars = stars;
        }

        nextLevel = curLocalLevel.val + 1;
        // Caps at the pack's last level; lastLevel already contains the shift.
        if (nextLevel > lastLevel - levelNumberShift) {
            // On the last level nextLevel falls back to the current one, e.g. local 20 of 20 stays
            // 20.
            nextLevel = nextLevel - 1;
        }

        curLocalLevel.val = nextLevel;
        // Runs after the level is marked done, because a done level no longer counts as open and
        // another closed level may need opening.
        UpdateOpenedLevels ();

        return nextLevel;
    }

    public void SetLevelAccess (int shortNumber, LevelAccessType access) {
        levels[shortNumber - 1].access = access;
    }

    public bool HaveNextLevel () {
        // Compares against the array size, not against lastLevel.
        return curLocalLevel.val < maxCountLevels;
    }

    public void NextLevel () {
        // Clamps to maxCountLevels before passing the global number to GameController.
        curLocalLevel.val++;
        if (curLocalLevel.val > maxCountLevels) {
            curLocalLevel.val = maxCountLevels;
        }

        GameController.curLevel = curGlobalLevel;

    }

    public int CompletedLevels () {
        int done = 0;
        for (int i = 0; i < maxCountLevels; i++) {
            if (levels[i].access == LevelAccessType.done) {
                done++;
            }
        }
        return done;
    }

    public string ConpletedText () {
        return string.Empty;
    }

    public void SetCurLevel (int globalLevel) {
        // Inverse of curGlobalLevel, e.g. global 12 with shift 10 gives local 3.
        curLocalLevel.val = globalLevel - levelNumberShift + 1;
    }

    public int GetLastOpenedLevel () {
        return lastOpenedLevel.val;
    }

    public int GetLastLevel () {
        return lastLevel - levelNumberShift;
    }

    public int StarsCount () {
        int stars = 0;
        for (int i = 0; i < maxCountLevels; i++) {
            // Only done levels add their stars.
            if (levels[i].access == LevelAccessType.done) {
                stars += levels[i].stars;
            }
        }
        return stars;
    }

}
