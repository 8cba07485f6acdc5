/*
 * Keeps the attached Rigidbody2D's mass equal to the sprite's width times height times density, in
 * edit mode as well as in play.
 */
using UnityEngine;
using UniRx;

[ExecuteInEditMode]
public class AutoMass : MonoBehaviour {
    private BoxCollider2D boxCollider;
    private SpriteRenderer spriteRenderer;
    private Rigidbody2D rigidBody;
    public float density = 1f;

    private Vector2ReactiveProperty size = new Vector2ReactiveProperty ();

    void Awake () {
        boxCollider = GetComponent<BoxCollider2D> ();
        spriteRenderer = GetComponent<SpriteRenderer> ();
        rigidBody = GetComponent<Rigidbody2D> ();
        size.Value = spriteRenderer.size;

        // Subscribing pushes the current size at once, so the mass is set in Awake; e.g. a 2 by 3
        // sprite with density 0.5 gets mass 3. Changing density alone does not recompute the mass.
        size.Subscribe (v => {
            rigidBody.mass = v.x * v.y * density;
        });
    }

    void Update () {
        // Picks up a sprite resize; the mass is recomputed only when the size changed.
        size.Value = spriteRenderer.size;
    }
}
