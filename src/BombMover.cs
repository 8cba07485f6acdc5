/*
 * Drives the bomb placement ghost. Show makes it follow the pointer, and each frame Update checks
 * whether its circle overlaps a level shape or border and tints it to match. On pointer release
 * the ghost either spawns the bomb prefab at that spot or eases back to the bomb button and
 * returns the bomb. Hide parks it at hidePosition and ends the release subscription.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;

public class BombMover : MonoBehaviour {

	public GameObject bombPrefab;

	private CircleCollider2D circleCollider;
	private SpriteRenderer spriteRenderer;
	private System.IDisposable inputDispose;
    public bool isPositionValid = false;

    /// <summary>
    /// Only the first BombMover to wake is stored here; later ones leave it unchanged.
    /// </summary>
    public static BombMover instance = null;
    private Vector2 hidePosition = new Vector2 (1000f, 1000f);

    private IObservable<Vector2> input;
    private bool isActive = false;
    public Color validColor = Color.white;
    public Color errorColor = Color.red;

	void Awake () {
        if (instance == null) instance = this;
		spriteRenderer = GetComponent<SpriteRenderer>();
		circleCollider = GetComponent<CircleCollider2D>();
		Hide();
	}

	public void Show(Vector2 point) {
        // isActive stops a second release subscription from being made while one is live.
        if(!isActive){
            // Only release events count, and only their position is passed on.
            input = InputSystem.eOnInput.Where(ied => ied.type == InputEventType.onUp).Select(ied => ied.position);
            inputDispose = input.Subscribe(position => {
                if(isPositionValid){
                    OnPutBomb(position);
                }else{
                    OnReturnBack();
                }
            });
            transform.position = point;
            isActive = true;
        }
	}

	public void Hide(){
        isActive = false;
        transform.position = hidePosition;
        if(inputDispose!=null)inputDispose.Dispose();
	}

	/// <summary>
	/// The spawned bomb keeps the prefab's own rotation.
	/// </summary>
	void OnPutBomb(Vector2 position){
        Instantiate(bombPrefab, position, bombPrefab.transform.rotation);
		Hide();
	}

    void OnReturnBack(){
        // Stops following the pointer and ends the release subscription, so a later release cannot
        // send it back twice; then tweens back to the bomb button, hides and returns the bomb.
        isActive = false;
        if(inputDispose!=null)inputDispose.Dispose();
        transform.DOMove(BombButton.instance.transform.position,0.5f).OnComplete(() => {
            Hide();
            BombButton.instance.ReturnBomb();
        });
    }

	/// <summary>
	/// Ends the release subscription so a disabled mover no longer reacts to input.
	/// </summary>
	void OnDisable(){
		if(inputDispose!=null)inputDispose.Dispose();
	}

	bool IsTouchable(GameObject go){
		return go.CompareTag("LevelShape") || go.CompareTag("Border");
	}

	bool CheckPosition(Vector2 position){
        // Any overlapping collider tagged LevelShape or Border makes the spot invalid; colliders
        // with other tags are ignored.
        Collider2D[] overlaps = Physics2D.OverlapCircleAll(position, circleCollider.radius);
		foreach(Collider2D col in overlaps){
			if(IsTouchable(col.gameObject)){
				return false;
			}
		}
		return true;
	}

    void SetColor(bool isValid){
        if(isValid){
            spriteRenderer.color = validColor;
        }else{
            spriteRenderer.color = errorColor;
        }
    }

	void Update () {
        if(isActive){
            // While active, the ghost sits on InputSystem's current pointer position and is
            // revalidated and recoloured every frame.
            gameObject.transform.position = InputSystem.instance.curPosition;
            isPositionValid = CheckPosition(gameObject.transform.position);
            SetColor(isPositionValid);
        }
	}
}
