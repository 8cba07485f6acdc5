/*
 * Wraps a PlayerPrefs integer key as a cached bool; a missing key reads as true, and each
 * assignment writes through immediately.
 */
using UnityEngine;

public class BoolPrefs
{
    private bool _val;
    private string tag;

    public BoolPrefs(string tag)
    {
        this.tag = tag;
        _val = PlayerPrefs.GetInt(tag, 1) == 1;
    }

    public bool val
    {
        get { return _val; }
        set
        {
            _val = value;
            PlayerPrefs.SetInt(tag, value ? 1 : 0);
        }
    }
}
