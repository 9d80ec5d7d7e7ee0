/// <summary>
/// The round's clock in seconds; static, so it has to be set back to 180 before a new round.
/// </summary>
public class Timer
{
    public static float timer = 180;
}
