/*
 * Tests bombs, blocks and level building in the play scene. Input is driven through the Scenes
 * pointer helpers. The tests cover placing a bomb on a free spot and returning it from a blocked
 * one. They also check that a tapped block is destroyed and its steps recorded, that a tapped bomb
 * leaves its effect behind, and that colliders follow sprite size.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
    /// <summary>
    /// Only active objects with a Bomb component count, so a bomb that is hidden or not placed is
    /// left out.
    /// </summary>
    static GameObject[] Placed () => PlayerLoop.objects.Where (o => o.GetComponent<Bomb> () != null && o.activeInHierarchy).ToArray ();

    [Fact]
    public void BombIsPlacedOnAFreeSpotAndReturnsFromABlock () {
        Scenes.Load ("PlayScene");
        var mover = BombMover.instance;
        // Point (0,0) lies over Block1. Picking up the bomb drops the count to 2 and shows the
        // error color, and releasing there gives the bomb back.
        Scenes.PressBomb ();
        Scenes.Pointer (0, 0, true);
        Assert.Equal ((2, mover.errorColor), (BombButton.instance.bombsCount, mover.GetComponent<SpriteRenderer> ().color));
        Scenes.Pointer (0, 0, false);
        Assert.Equal (3, BombButton.instance.bombsCount);
        Assert.Empty (Placed ());

        Scenes.PressBomb ();
        Scenes.Pointer (0, 3, true);
        Assert.Equal (mover.validColor, mover.GetComponent<SpriteRenderer> ().color);
        Scenes.Pointer (0, 3, false);
        Assert.Equal (new Vector3 (0, 3, 0), Assert.Single (Placed ()).transform.position);
        Assert.Equal (2, BombButton.instance.bombsCount);
        // After placing, the mover no longer sits where the bomb was dropped.
        Assert.NotEqual (new Vector3 (0, 3, 0), mover.transform.position);
    }

    [Fact]
    public void TappedBlockShrinksAwayWithItsStepsAndTappedBombShowsItsEffect () {
        Scenes.Load ("PlayScene");
        Input.mousePosition = new Vector3 (0, 0, 0);
        Input.SetButton (true);
        // Holding the button for one frame before releasing makes this a tap on Block1 at the
        // origin.
        PlayerLoop.Run (1);
        var block = GameObject.FindGameObjectsWithTag ("LevelShape").Single (o => o.name == "Block1");
        Scenes.Pointer (0, 0, false);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True (block == null);
        var steps = HelpRecorder.instance.steps.Select (s => (s.id, s.type, s.value));
        Assert.Equal (new[] { (1, RecordStep.RecordStepType.touch, new Vector2 (0, 0)), (1, RecordStep.RecordStepType.destroy, default) }, steps);

        Scenes.PressBomb ();
        Scenes.Pointer (0, 3, false);
        var bomb = Assert.Single (Placed ());
        var effect = bomb.GetComponent<TouchObject> ().effect;
        Assert.False (effect.activeInHierarchy);
        // Pressing a placed bomb destroys it. Its effect becomes active and is detached to the
        // scene root at the bomb's spot.
        Scenes.Pointer (0, 3, true);
        Assert.True (bomb == null);
        Assert.Equal ((true, null, new Vector3 (0, 3, 0)), (effect.activeInHierarchy, effect.transform.parent, effect.transform.position));
    }

    [Fact]
    public void BlocksWeighTheirSizeAndCollidersFitTheSprite () {
        Scenes.Load ("PlayScene");
        var block = GameObject.FindGameObjectsWithTag ("LevelShape").Single (o => o.name == "Block1");
        Assert.Equal (2f, block.GetComponent<Rigidbody2D> ().mass);
        Assert.Equal (new Vector2 (1.8f, 0.8f), block.GetComponent<BoxCollider2D> ().size);
        block.GetComponent<SpriteRenderer> ().size = new Vector2 (3, 2);
        block.GetComponent<AutoSizeCollider> ().UpdateCollider ();
        // The collider stays 0.2 smaller than the sprite on each axis, so a 3 by 2 sprite gives
        // 2.8 by 1.8.
        Assert.Equal (new Vector2 (2.8f, 1.8f), block.GetComponent<BoxCollider2D> ().size);
    }

    [Fact]
    public void GameLevelBuildTakesEachLevelShape () {
        Scenes.Load ("PlayScene");
        var level = new GameLevel ();
        level.Build ();
        // Build gathers the play scene's three level shapes.
        Assert.Equal (3, level.levelShapes.Length);
    }
}
