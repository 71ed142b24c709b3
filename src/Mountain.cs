/// <summary>
/// The far mountain strips: they scroll, wrap and change skin as the sky does, on their own base
/// height and depth.
/// </summary>
public class Mountain : Sky
{
}
