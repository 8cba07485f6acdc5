/*
 * Indicator point whose click scrolls the menu to its sheet number.
 */
using UnityEngine;

public class PointMenu : MonoBehaviour {
    public int number;
    public void OnClick () {
        SoundManager.Button ();
        ScrollMenu.instance.SetPosition (number);
    }
}
