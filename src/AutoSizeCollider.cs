/*
 * Sizes the BoxCollider2D to the sprite's size minus the collider's edge radius on each side, so
 * the rounded edge stays within the sprite; UpdateCollider applies the same formula on demand.
 */
using UnityEngine;
using UniRx;

[ExecuteInEditMode]
public class AutoSizeCollider : MonoBehaviour {
    private BoxCollider2D boxCollider;
    private SpriteRenderer spriteRenderer;

    private Vector2ReactiveProperty size = new Vector2ReactiveProperty ();

    void Awake () {
        boxCollider = GetComponent<BoxCollider2D> ();
        spriteRenderer = GetComponent<SpriteRenderer> ();
    }

    void Start () {
        size.Value = spriteRenderer.size;
        size.Subscribe (v => {
            // E.g. a 4 by 2 sprite with edge radius 0.25 gives a 3.5 by 1.5 box.
            boxCollider.size = v - new Vector2 (boxCollider.edgeRadius * 2, boxCollider.edgeRadius * 2);
        });
    }

    public void UpdateCollider () {
        boxCollider.size = spriteRenderer.size - new Vector2 (boxCollider.edgeRadius * 2, boxCollider.edgeRadius * 2);
    }

    void Update () {

    }
}
