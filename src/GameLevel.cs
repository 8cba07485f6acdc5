/*
 * Holds a level's data as a ScriptableObject asset: its static shapes, bomb count and help object.
 * Build fills the shape array with one entry for each scene object tagged LevelShape.
 */
using UnityEngine;

public class GameLevel : ScriptableObject {

    public StaticShape[] levelShapes;
    public int bombsCount;
    public HelpObject help;

    public GameLevel () {

    }

    private StaticShape ToShape (GameObject go) {
        StaticShape shape = new StaticShape ();
        return shape;
    }

    public void Build () {
        GameObject[] levelShapes = GameObject.FindGameObjectsWithTag ("LevelShape");
        // The array is reallocated, so each Build replaces the shapes from earlier builds.
        this.levelShapes = new StaticShape[levelShapes.Length];
        for (int i = 0; i < levelShapes.Length; i++) {
            this.levelShapes[i] = ToShape (levelShapes[i]);
        }
    }

}
