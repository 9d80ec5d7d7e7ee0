/// <summary>
/// The six slime kinds; each one's model is loaded as its name followed by "Model". Catching the
/// Danger one ends the game.
/// </summary>
public enum СoncreteSlime
{
    Blue,
    Green,
    Pink,
    Purple,
    Yellow,
    Danger
}
