using UnityEngine;

/// <summary>
/// One level's saved state. Each value writes through to PlayerPrefs under a key holding the
/// level's number; a level never saved loads as closed, with 0 stars and time -1.
/// </summary>
public class LevelData
{
    public int number;
    private LevelAccessType _access;
    private int _stars;
    private float _time;

    public LevelAccessType access
    {
        get { return _access; }
        set
        {
            _access = value;
            PlayerPrefs.SetInt("levelAccess" + number, (int)value);
        }
    }

    public int stars
    {
        get { return _stars; }
        set
        {
            _stars = value;
            PlayerPrefs.SetInt("levelStars" + number, value);
        }
    }

    public float time
    {
        get { return _time; }
        set
        {
            _time = value;
            PlayerPrefs.SetFloat("levelTime" + number, value);
        }
    }

    public void Load()
    {
        _access = (LevelAccessType)PlayerPrefs.GetInt("levelAccess" + number, (int)LevelAccessType.close);
        _stars = PlayerPrefs.GetInt("levelStars" + number, 0);
        _time = PlayerPrefs.GetFloat("levelTime" + number, -1f);
    }
}
