public class GameManager {
    public static LevelsPackManager curLevelsPack;

    // Each pack: levels, levels open at start, level number shift, last level. Pack 0 is 5 sheets
    // of 24 levels.
    private static int[][] packs = {
        new int[] { 120, 4, 0, 120 }
    };

    public static void OnPack (int pack) {
        int[] p = packs[pack];
        curLevelsPack = new LevelsPackManager (pack.ToString (), p[0], p[1], p[2], p[3]);
    }
}
