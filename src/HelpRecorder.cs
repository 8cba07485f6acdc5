using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In the scene only while a level's help is recorded; keeps the input steps in order.
/// </summary>
public class HelpRecorder : Singleton<HelpRecorder>
{
    public List<RecordStep> steps = new List<RecordStep>();

    public void AddInputStep(RecordStep step)
    {
        // Objects with no Recordable give a null step, which is not kept.
        if (step != null)
            steps.Add(step);
    }
}
