/*
 * An integer setting kept in PlayerPrefs under a tag, cached in memory after it is read.
 */
using UnityEngine;

public class IntPrefs
{
    private int _val;
    private string tag;

    public IntPrefs(string tag, int defaultValue)
    {
        this.tag = tag;
        // The value is read once here, so writes under the same tag made through another IntPrefs
        // are not seen later.
        _val = PlayerPrefs.GetInt(tag, defaultValue);
    }

    public int val
    {
        get { return _val; }
        set
        {
            _val = value;
            // Writes through immediately, as BoolPrefs does.
            PlayerPrefs.SetInt(tag, value);
        }
    }
}
