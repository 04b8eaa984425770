/// <summary>
/// Two enums: five grid colour indices and two level-open states.
/// </summary>
public enum kGridColorIdx
{
    black = 0,
    white = 1,
    red = 2,
    yellow = 3,
    green = 4,
}

public enum kOpenLevel
{
    StartNotEnough = 0,
    CanUnLock = 1,
}
