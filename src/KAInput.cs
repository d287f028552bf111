/// <summary>
/// The game's input. pForceHide hides the on-screen input controls.
/// </summary>
public class KAInput
{
    private static bool mForceHide = false;

    public static bool pForceHide { get { return mForceHide; } set { mForceHide = value; } }
}
