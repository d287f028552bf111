/// <summary>
/// This build's product settings.
/// </summary>
public class ProductConfig
{
    private static bool mFacebookApp = false;

    public static bool pFacebookApp { get { return mFacebookApp; } set { mFacebookApp = value; } }
}
