/*
 * Subclasses the framework culture type, passing both constructors straight to the base, and hides
 * the static lookup by name.
 */
using System;
using System.Globalization;


public class CultureInfo : System.Globalization.CultureInfo
{
  public CultureInfo( Int32 inCulture ):
   base( inCulture )
  {
  }

  public CultureInfo( Int32 inCulture, Boolean inUseUserOverride):
   base( inCulture, inUseUserOverride )
  {
  }

  public static new System.Globalization.CultureInfo GetCultureInfo( string inName )
  {
   // The name is ignored, so every lookup gets the current thread's culture.
   return System.Globalization.CultureInfo.CurrentCulture;
  }
}
