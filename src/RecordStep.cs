/*
 * A serializable record of one input step: its kind, target id and vector value.
 */
using UnityEngine;

[System.Serializable]
public class RecordStep
{
    public enum RecordStepType
    {
        touch,
        destroy
    }

    public int id;
    public RecordStepType type;
    public Vector2 value;
}
