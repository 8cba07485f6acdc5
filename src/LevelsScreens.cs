/*
 * On Awake, and in edit mode too, numbers each LevelsUI below this object 1, 2, 3 and onward, in
 * the order GetComponentsInChildren returns them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelsScreens : MonoBehaviour {
    void Awake () {
        var levels = GetComponentsInChildren<LevelsUI> ();
        int i = 1;
        foreach (var level in levels) {
            level.levelNumber = i;
            i++;
        }
    }
}
