/*
 * Tests level progress in LevelsPackManager and the default of BoolPrefs. Each test clears
 * PlayerPrefs first, so saved state does not carry over from another test. A fresh manager is
 * created to check that values written through come back from PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelProgressTests {
    /// <summary>
    /// Reads access for levels 1 to count, which are 1-based local numbers.
    /// </summary>
    static LevelAccessType[] Access (LevelsPackManager pack, int count) => Enumerable.Range (1, count).Select (pack.GetLevelAccess).ToArray ();

    const LevelAccessType open = LevelAccessType.open, close = LevelAccessType.close, done = LevelAccessType.done;

    [Fact]
    public void FinishedLevelIsDoneKeepsBestStarsOpensNextAndIsReadBack () {
        PlayerPrefs.DeleteAll ();
        GameManager.OnPack (0);
        var pack = GameManager.curLevelsPack;
        // Pack 0 opens its first 4 levels at start, so level 5 is closed.
        Assert.Equal (new[] { open, open, open, open, close }, Access (pack, 5));

        pack.curLocalLevel.val = 1;
        // LevelDone takes the stars earned on the current level and returns the level to play
        // next, here 2 after level 1.
        Assert.Equal (2, pack.LevelDone (2));
        pack.curLocalLevel.val = 1;
        // The second finish with fewer stars must leave the best, 2, in place.
        pack.LevelDone (1);

        // A new manager reads everything back from PlayerPrefs. Level 5 is now open and level 6
        // still closed.
        GameManager.OnPack (0);
        var readBack = GameManager.curLevelsPack;
        Assert.Equal (new[] { done, open, open, open, open, close }, Access (readBack, 6));
        Assert.Equal (2, readBack.GetLevelStars (1));
    }

    [Fact]
    public void PackRulesInAShiftedPack () {
        PlayerPrefs.DeleteAll ();
        // The arguments are 3 levels, 1 open at start, a number shift of 24 and last level 3.
        var pack = new LevelsPackManager ("shifted", 3, 1, 24, 3);
        Assert.Equal (new[] { open, close, close }, Access (pack, 3));

        // Best time, with -1 as no recorded time.
        Assert.Equal (-1f, pack.GetLevelTime (1));
        pack.SetLevelTime (1, 30);
        pack.SetLevelTime (1, 40);
        // The lower of the two times is kept.
        Assert.Equal (30f, pack.GetLevelTime (1));

        // 1-based, as the getters.
        pack.SetLevelAccess (3, open);
        Assert.Equal (new[] { open, close, open }, Access (pack, 3));

        // The last level stays the next one and has none after it.
        pack.curLocalLevel.val = 3;
        Assert.False (pack.HaveNextLevel ());
        Assert.Equal (3, pack.LevelDone (2));
        Assert.Equal (3, pack.LevelDone (1));

        // Local level 1 is global 24, the number it is stored under; the last opened level is local.
        pack.curLocalLevel.val = 1;
        pack.lastOpenedLevel.val = 1;
        Assert.Equal ((24, 1, true), (pack.curGlobalLevel, pack.GetLastOpenedLevel (), pack.HaveNextLevel ()));
        Assert.Equal (2, pack.LevelDone (3));
        Assert.Equal (new[] { done, open, done }, Access (pack, 3));
        // Stars 2 + 3 give 5 over two completed levels, so the pack is not yet done.
        Assert.Equal ((5, 2, false), (pack.StarsCount (), pack.CompletedLevels (), pack.isPackDone ()));
        pack.LevelDone (1);
        // One more star gives 6, with all three levels completed, so the pack is done.
        Assert.Equal ((6, 3, true), (pack.StarsCount (), pack.CompletedLevels (), pack.isPackDone ()));
    }

    [Fact]
    public void BoolPrefsIsOnUntilWrittenAndWritesThrough () {
        PlayerPrefs.DeleteAll ();
        // An unwritten flag reads as true.
        Assert.True (new BoolPrefs ("sound").val);
        new BoolPrefs ("sound").val = false;
        Assert.False (new BoolPrefs ("sound").val);
    }
}
