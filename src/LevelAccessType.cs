/// <summary>
/// A level's saved access state, which LevelData stores as its integer value.
/// </summary>
public enum LevelAccessType {
    open,
    close,
    done
}
