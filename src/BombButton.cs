using UnityEngine;

public class BombButton : Singleton<BombButton> {

    public int bombsCount = 0;

    /// <summary>
    /// Pointer-down handler of the button: takes one bomb, if any is left, and shows the preview
    /// at the pointer.
    /// </summary>
    public void OnBomb() {
        if(bombsCount > 0){
            bombsCount--;
            BombMover.instance.Show(InputSystem.instance.curPosition);
        }
    }

    public void ReturnBomb() {
        bombsCount++;
    }
}
