/*
 * Runs the game without an engine front end. Scenes registers builders that put the menu and play
 * scenes together from GameObjects and components. Program reads console commands, turns each one
 * into a menu call or a pointer change, runs frames and prints the state that results. Scene loads
 * are deferred, so each recognised command is followed by frames that let a pending load finish
 * and let the new scene's Awake and Start run. Print shows the menu view while a ScrollMenu
 * instance exists, and the play view otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, as the engine would do it: builds the level menu and the play scene as their
/// scene files would, runs the frames and hands on the player's pointer and presses.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Builders are keyed by the same names that LoadScene takes. Registering again overwrites the
    /// entries, so Load can call this every time.
    /// </summary>
    public static void Register () {
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["PlayScene"] = BuildPlay;
    }

    public static void Load (string sceneName) {
        Register ();
        SceneManager.LoadScene (sceneName);
        // LoadScene only marks the scene as pending. At the end of frame 1 the old roots are
        // destroyed and the builder runs. Frame 2 then gives the new objects their Awake, Start
        // and first Update.
        PlayerLoop.Run (2);
    }

    // Enough frames for the menu's snap and the tweens to end.
    public static void Run () {
        // At the stub's fixed 0.02 s per frame, 60 frames are 1.2 seconds of game time.
        PlayerLoop.Run (60);
    }

    public static void Pointer (float x, float y, bool pressed) {
        Input.mousePosition = new Vector3 (x, y, 0);
        // SetButton derives the down and up edges from the previous held state. EndFrame clears
        // them after the first frame, so only that frame of the 60 sees the edge.
        Input.SetButton (pressed);
        Run ();
    }

    // The bomb button's pointer-down: the pointer goes down on the button, which takes a bomb.
    public static void PressBomb () {
        var at = BombButton.instance.transform.position;
        // The pointer goes down first so that the frames inside Pointer update
        // InputSystem.curPosition. OnBomb then places the preview there, at the button's own
        // position, since the camera maps screen to world 1:1.
        Pointer (at.x, at.y, true);
        BombButton.instance.OnBomb ();
        Run ();
    }

    static GameObject New (string name, Transform parent = null, float x = 0, float y = 0) {
        var go = new GameObject (name);
        // The parent is set before the position, so x and y are world coordinates. The position
        // setter subtracts the parent's position.
        go.transform.parent = parent;
        go.transform.position = new Vector3 (x, y, 0);
        return go;
    }

    static void BuildSound () {
        var go = New ("Sound");
        go.AddComponent<AudioSource> ();
        var sound = go.AddComponent<SoundManager> ();
        // PlayOneShot logs the clip's name, so these names are what appears on the console when a
        // sound plays.
        sound.button = new AudioClip { name = "sound button" };
        sound.stone = new AudioClip { name = "sound stone" };
        sound.bomb = new AudioClip { name = "sound bomb" };
    }

    static void BuildMenu () {
        var scroll = New ("Scroll");
        scroll.AddComponent<ScrollRect> ();
        var menu = scroll.AddComponent<ScrollMenu> ();
        menu.buttonLeft = New ("Left").AddComponent<Button> ();
        menu.buttonRight = New ("Right").AddComponent<Button> ();
        menu.menuContainer = New ("Sheets", scroll.transform);
        menu.menuContainer.AddComponent<LevelsScreens> ();
        // 5 sheets of 24 buttons give 120 level buttons, as many as pack 0 has. Depth-first child
        // order makes GetComponentsInChildren return them as levels 1 to 120.
        for (int s = 0; s < 5; s++) {
            var sheet = New ("Sheet", menu.menuContainer.transform);
            for (int i = 0; i < 24; i++) {
                var button = New ("Level", sheet.transform);
                button.AddComponent<Image> ();
                button.AddComponent<Button> ();
                var level = button.AddComponent<LevelsUI> ();
                level.levelText = New ("Text", button.transform);
                level.levelText.AddComponent<TMP_Text> ();
                level.doneIco = New ("Done", button.transform);
            }
        }
        // One dot per sheet, in sheet order.
        menu.mpoints = New ("Points").AddComponent<MenuPoints> ();
        for (int s = 0; s < 5; s++) {
            var dot = New ("Dot", menu.mpoints.transform);
            dot.AddComponent<Image> ();
            dot.AddComponent<PointMenu> ();
        }
        BuildSound ();
    }

    static void BuildPlay () {
        New ("Camera").AddComponent<Camera> ();
        New ("Input").AddComponent<InputSystem> ();
        BuildSound ();
        New ("Recorder").AddComponent<HelpRecorder> ();
        New ("BombButton", null, -4, -3).AddComponent<BombButton> ().bombsCount = 3;

        // The prefab waits under an inactive holder, out of play.
        var prefabs = New ("Prefabs");
        // Being inactive keeps the prefab out of Live. It therefore gets no Awake or Update and no
        // overlap hits. A copy made by Instantiate is a root whose own active flag is true, so the
        // copy does take part.
        prefabs.SetActive (false);
        var bomb = New ("Bomb", prefabs.transform);
        bomb.AddComponent<Bomb> ();
        var touch = bomb.AddComponent<TouchObject> ();
        touch.type = TouchObject.TouchObjectType.bomb;
        bomb.AddComponent<SpriteRenderer> ();
        bomb.AddComponent<CircleCollider2D> ();
        touch.effect = New ("Effect", bomb.transform);
        touch.effect.SetActive (false);

        var mover = New ("BombMover");
        mover.AddComponent<SpriteRenderer> ();
        mover.AddComponent<CircleCollider2D> ();
        mover.AddComponent<BombMover> ().bombPrefab = bomb;

        // The arguments are id, x, y, width and height. Block 1 is 2 wide and 1 high at the
        // origin.
        Block (1, 0, 0, 2, 1);
        Block (2, 3, 0, 1, 2);
        Block (3, -3, 1, 1, 1);
        var border = New ("Border", null, 0, -5);
        border.tag = "Border";
        // A floor 12 units wide at y = -5, found through its Border tag.
        border.AddComponent<BoxCollider2D> ().size = new Vector2 (12, 1);
    }

    static void Block (int id, float x, float y, float width, float height) {
        var go = New ("Block" + id, null, x, y);
        go.tag = "LevelShape";
        go.AddComponent<SpriteRenderer> ().size = new Vector2 (width, height);
        // The edge radius grows the overlap box on each side. Block 1's half size becomes 1.1 by
        // 0.6.
        go.AddComponent<BoxCollider2D> ().edgeRadius = 0.1f;
        go.AddComponent<Rigidbody2D> ();
        go.AddComponent<AutoMass> ();
        go.AddComponent<AutoSizeCollider> ();
        go.AddComponent<TouchObject> ();
        // The id is how recorded help steps refer to this block.
        go.AddComponent<Recordable> ().id = id;
    }
}

public static class Program {
    public static void Main () {
        Scenes.Load ("Menu");
        Print ();
        // Reads until end of input, when ReadLine gives null.
        for (string line; (line = Console.ReadLine ()) != null;) {
            // Empty words are dropped, so repeated spaces do no harm. A blank line gives no words,
            // FirstOrDefault gives null, and the default case prints the help.
            var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            // The invariant culture makes "0.5" parse the same in every locale. A missing argument
            // throws IndexOutOfRangeException.
            float Number (int i) => float.Parse (word[i], CultureInfo.InvariantCulture);
            var menu = ScrollMenu.instance;
            switch (word.FirstOrDefault ()) {
                case "left": menu.OnButtonLeft (); break;
                case "right": menu.OnButtonRight (); break;
                // dot N counts from 0, while level N below counts from 1.
                case "dot": menu.mpoints.GetComponentsInChildren<PointMenu> ()[(int) Number (1)].OnClick (); break;
                case "drag":
                    // The horizontal position is set between drag start and drag end, as a user's
                    // drag would set it.
                    menu.OnDrag (true);
                    menu.GetComponent<ScrollRect> ().horizontalNormalizedPosition = Number (1);
                    menu.OnDrag (false);
                    break;
                case "level": menu.menuContainer.transform.GetComponentsInChildren<LevelsUI> ()[(int) Number (1) - 1].OnLevel (); break;
                case "bomb": Scenes.PressBomb (); break;
                // Both only hold the button down. The first such frame after a release gives a
                // down edge, and later ones give moves.
                case "down": case "move": Scenes.Pointer (Number (1), Number (2), true); break;
                case "up":
                    // Pressing before releasing makes an up edge even when the button was not
                    // held. In that case a down also happens at the same point first.
                    Scenes.Pointer (Number (1), Number (2), true);
                    Scenes.Pointer (Number (1), Number (2), false);
                    break;
                // continue skips the extra frames and the print for an unknown command.
                default: Console.WriteLine ("commands: left, right, dot N, drag X, level N, bomb, down X Y, move X Y, up X Y"); continue;
            }
            Scenes.Run ();
            Print ();
        }
    }

    static void Print () {
        var menu = ScrollMenu.instance;
        if (menu != null) {
            var points = menu.mpoints;
            // The sheet is the scroll position over the per-sheet step, rounded with Math.Round's
            // banker's rounding. With a step of 0.25 and a position of 0.6, 2.4 rounds to sheet 2,
            // and 2.5 would round to 2 as well.
            int sheet = (int) Math.Round (menu.GetComponent<ScrollRect> ().horizontalNormalizedPosition / menu.menuStep);
            // The points object has no Image of its own, so only the dots are read. A star marks a
            // dot whose colour equals activeColor.
            var dots = points.GetComponentsInChildren<Image> ().Select (dot => dot.color == points.activeColor ? '*' : '.');
            Console.WriteLine ($"sheet {sheet} [{string.Concat (dots)}] left {On (menu.buttonLeft)} right {On (menu.buttonRight)}");
            // Skipping 24 per sheet picks the 24 buttons of the sheet in view.
            var levels = menu.menuContainer.transform.GetComponentsInChildren<LevelsUI> ().Skip (24 * sheet).Take (24);
            // A shown done icon wins. Otherwise a shown number means open, and neither means
            // closed.
            Console.WriteLine (string.Join (", ", levels.Select (level => level.levelNumber + (level.doneIco.activeInHierarchy ? " done"
                : level.levelText.activeInHierarchy ? " open" : " closed"))));
            return;
        }
        var mover = BombMover.instance;
        // The preview prints as red exactly when its sprite colour equals the mover's errorColor.
        var color = mover.GetComponent<SpriteRenderer> ().color == mover.errorColor ? "red" : "white";
        Console.WriteLine ($"level {GameManager.curLevelsPack.curLocalLevel.val}: bombs {BombButton.instance.bombsCount}, preview {(Vector2) mover.transform.position} {color}");
        // Effect objects carry no TouchObject, so they are added by name. Inactive ones, such as
        // the prefab's, are left out.
        foreach (var go in PlayerLoop.objects.Where (o => o.activeInHierarchy && (o.GetComponent<TouchObject> () != null || o.name == "Effect"))) {
            var body = go.GetComponent<Rigidbody2D> ();
            // Mass is printed only for objects with a Rigidbody2D, such as the blocks.
            Console.WriteLine ($"  {go.name} {(Vector2) go.transform.position}" + (body != null ? $" mass {body.mass}" : ""));
        }
        foreach (var step in HelpRecorder.instance.steps) {
            Console.WriteLine ($"  step {step.type} {step.id} {step.value}");
        }
    }

    static string On (Selectable button) => button.interactable ? "on" : "off";
}
