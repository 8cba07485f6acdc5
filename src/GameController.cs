public class GameController {
    // The global number of the level being played.
    public static int curLevel;
}
