/*
 * Serializable data holding a RecordStep array and an integer startStep, both saved by Unity
 * serialization.
 */
using UnityEngine;

[System.Serializable]
public class HelpObject
{
    [SerializeField] public RecordStep[] steps;
    [SerializeField] public int startStep;
}
