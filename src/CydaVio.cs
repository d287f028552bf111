/*
 * Keeps static window state: screen size, read and written through the p-prefixed properties, and
 * a full-screen flag that isAppFullScreen returns. The cursor, pointer and resize methods have
 * empty bodies, and IsWWWConnected returns true.
 */
using System.Windows.Forms;

public class CydaVio
{
 public static bool _IsWinSizeChanged = false;
 /// <summary>
 /// Starts true, so isAppFullScreen reports full screen until something sets this false.
 /// </summary>
 public static bool _IsWinFullScreen = true;

 public static int _ScreenWidth;
 public static int _ScreenHeight;

 public static int pScreenWidth
 {
  get   { return _ScreenWidth; }
  set   { _ScreenWidth = value; }
 }

 public static int pScreenHeight
 {
  get   { return _ScreenHeight; }
  set   { _ScreenHeight = value; }
 }

 public static void RegisterWindowResizeCall()
 {
 
 }

 public static void HideSystemCursor()
 {
 }

 public static bool IsWWWConnected()
 {
  return true;
 }

 public static bool isAppFullScreen()
 {
  return _IsWinFullScreen;
 }

 public static void releasePointer()
 {
 }

 public static void capturePointer()
 {
 }
}
