/*
 * Makes an object react to a touch in one of two ways. A rect fades and shrinks over 0.2 seconds,
 * then destroys itself. A bomb detaches and shows its effect object, then destroys itself at once.
 * When a HelpRecorder instance exists, each touch is reported as a touch step followed by a
 * destroy step, keyed by the object's Recordable id.
 */
using UnityEngine;
using DG.Tweening;

public class TouchObject : MonoBehaviour
{
    public bool hideInLevel = false;

    public GameObject effect;

    public enum TouchObjectType
    {
        rect,
        bomb
    }

    public TouchObjectType type = TouchObjectType.rect;

    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Returns null when the object has no Recordable component, and that null is still passed to
    /// AddInputStep. The step's value is the given position.
    /// </summary>
    RecordStep TouchStep(Vector2 position)
    {
        RecordStep step = new RecordStep();
        Recordable r = GetComponent<Recordable>();
        if (r != null)
        {
            step.id = r.id;
            step.type = RecordStep.RecordStepType.touch;
            step.value = position;
            return step;
        }
        return null;
    }

    RecordStep DestroyStep()
    {
        RecordStep step = new RecordStep();
        Recordable r = GetComponent<Recordable>();
        if (r != null)
        {
            step.id = r.id;
            step.type = RecordStep.RecordStepType.destroy;
            return step;
        }
        return null;
    }

    public void OnTouch()
    {
        if (type == TouchObjectType.rect)
        {
            SoundManager.Stone();

            spriteRenderer.DOFade(0.2f, 0.2f);

            if (HelpRecorder.instance != null)
                HelpRecorder.instance.AddInputStep(TouchStep(transform.position));

            // The destroy step is recorded only in the tween's completion callback, so for a rect
            // it follows the touch step by 0.2 seconds.
            transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.2f).OnComplete(() =>
            {
                if (HelpRecorder.instance != null)
                    HelpRecorder.instance.AddInputStep(DestroyStep());

                Destroy(gameObject);
            });
        }
        else if (type == TouchObjectType.bomb)
        {
            SoundManager.Bomb();

            // Unparenting the effect keeps it from being destroyed along with this object below,
            // so the effect stays active in the scene.
            effect.transform.parent = null;
            effect.SetActive(true);
            if (HelpRecorder.instance != null)
            {
                HelpRecorder.instance.AddInputStep(TouchStep(transform.position));
                HelpRecorder.instance.AddInputStep(DestroyStep());
            }

            Destroy(gameObject);
        }
    }
}
