/// <summary>
/// Which round a PinYinManager shows: the first, second or third layout of the syllables.
/// </summary>
public enum GameTimes
{
    First,
    Second,
    Third
}
