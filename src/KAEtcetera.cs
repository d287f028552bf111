/// <summary>
/// KAEtcetera.cs
/// move the glue into c# space.
/// android
/// </summary>
using UnityEngine;

/// <summary>
/// Holds no state: every method is static, and most pass their arguments unchanged to the
/// EtceteraAndroid method of the same name, returning its result where there is one. Any required
/// call order or lasting state therefore lives on the EtceteraAndroid side.
/// </summary>
public class KAEtcetera
{
	/// <summary>
	/// Passes all five arguments through unchanged and in the same order; no value, such as bgColor
	/// or scalingMode, is checked or converted here.
	/// </summary>
	public static void playMovie( string pathOrUrl, uint bgColor, bool showControls, EtceteraAndroid.ScalingMode scalingMode, bool closeOnTouch ) 									{ EtceteraAndroid.playMovie( pathOrUrl, bgColor, showControls, scalingMode, closeOnTouch ); }
	
	// PopupManager
	public static void showToast( string text, bool useShortDuration )															{ EtceteraAndroid.showToast( text, useShortDuration ); }
	/// <summary>
	/// One-button form; the overload below adds negativeButton, and the compiler picks between them
	/// by argument count.
	/// </summary>
	public static void showAlert( string title, string message, string positiveButton ) 										{ EtceteraAndroid.showAlert( title, message, positiveButton ); }
	public static void showAlert( string title, string message, string positiveButton, string negativeButton ) 					{ EtceteraAndroid.showAlert( title, message, positiveButton, negativeButton ); }
	/// <summary>
	/// Forwards promptHint and promptText as given, alongside the two button labels, with nothing
	/// validated here.
	/// </summary>
	public static void showAlertPrompt( string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton )	{ EtceteraAndroid.showAlertPrompt( title, message, promptHint, promptText, positiveButton, negativeButton ); }
	/// <summary>
	/// Same forwarding as the single-field prompt, with a hint and text pair for each of the two
	/// fields, kept in that order.
	/// </summary>
	public static void showAlertPromptWithTwoFields( string title, string message, string promptHintOne, string promptTextOne, string promptHintTwo, string promptTextTwo, string positiveButton, string negativeButton )								{ EtceteraAndroid.showAlertPromptWithTwoFields( title, message, promptHintOne, promptTextOne, promptHintTwo, promptTextTwo, positiveButton, negativeButton ); }
	public static void showProgressDialog( string title, string message )														{ EtceteraAndroid.showProgressDialog( title, message ); }
	/// <summary>
	/// Takes no arguments, so it carries no reference to a particular dialog opened by
	/// showProgressDialog.
	/// </summary>
	public static void hideProgressDialog() 																					{ EtceteraAndroid.hideProgressDialog(); }
	
	
	// WebView
	public static void showWebView( string dialogTitle, string url )															{ EtceteraAndroid.showWebView( url ); }
	
	
	// Mail
	public static void showEmailComposer( string toAddress, string subject, string text, bool isHTML )							{ EtceteraAndroid.showEmailComposer( toAddress, subject, text, isHTML ); }
	/// <summary>
	/// Differs from the overload above only by the extra attachmentFilePath, which is passed on
	/// without being checked.
	/// </summary>
	public static void showEmailComposer( string toAddress, string subject, string text, bool isHTML, string attachmentFilePath ) { EtceteraAndroid.showEmailComposer( toAddress, subject, text, isHTML, attachmentFilePath ); }
	
	
	// SMS
	public static void showSMSComposer( string text )																			{ EtceteraAndroid.showSMSComposer( text ); }
	
	
	// Image/Video Picker
	public static void promptToTakePhoto( string name )																			{ EtceteraAndroid.promptToTakePhoto( name ); }			
	/// <summary>
	/// Like promptToTakePhoto, passes only the name string and returns void, so no picked item
	/// comes back through this method.
	/// </summary>
	public static void promptForPictureFromAlbum( string name )																	{ EtceteraAndroid.promptForPictureFromAlbum( name ); }
	public static void promptToTakeVideo( string name )																			{ EtceteraAndroid.promptToTakeVideo( name ); }
	
	
	// ImageManager
	public static bool saveImageToGallery( string pathToPhoto, string title )													{ return EtceteraAndroid.saveImageToGallery( pathToPhoto, title ); }
	/// <summary>
	/// Returns void, unlike saveImageToGallery above, which hands back EtceteraAndroid's bool.
	/// </summary>
	public static void scaleImageAtPath( string pathToImage, float scale )														{ EtceteraAndroid.scaleImageAtPath( pathToImage, scale ); }
	
	
	// TTS
	public static void initTTS()																								{ EtceteraAndroid.initTTS(); }
	public static void teardownTTS()																							{ EtceteraAndroid.teardownTTS(); }
	public static void speak( string text )																						{ EtceteraAndroid.speak( text ); }
	/// <summary>
	/// Overload adding a TTSQueueMode; the one-argument speak above passes no mode, leaving that
	/// choice to EtceteraAndroid.
	/// </summary>
	public static void speak( string text, TTSQueueMode queueMode )																{ EtceteraAndroid.speak( text, queueMode ); }
	public static void stop()																									{ EtceteraAndroid.stop(); }
	/// <summary>
	/// durationInMs is a long and is forwarded as is, together with the queue mode.
	/// </summary>
	public static void playSilence( long durationInMs, TTSQueueMode queueMode )													{ EtceteraAndroid.playSilence( durationInMs, queueMode ); }
	public static void setPitch( float pitch )																					{ EtceteraAndroid.setPitch( pitch ); }
	public static void setSpeechRate( float rate )																				{ EtceteraAndroid.setSpeechRate( rate ); }
	
	
	// Rate this app
	public static void askForReview( int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string appPackageName, bool isAmazonAppStore = false )	{ EtceteraAndroid.askForReview( launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, isAmazonAppStore ); }	
	/// <summary>
	/// appPackageName is accepted but not forwarded, as in askForReview above; isAmazonAppStore
	/// defaults to false when omitted.
	/// </summary>
	public static void askForReviewNow( string title, string message, string appPackageName, bool isAmazonAppStore = false )	{ EtceteraAndroid.askForReviewNow( title, message, isAmazonAppStore ); }	
	public static void resetAskForReview()																						{ EtceteraAndroid.resetAskForReview(); }
	
	// Urban Airship push notifications
	public static void urbanAirshipEnablePush()																			{}
	public static void urbanAirshipDisablePush()																			{}
	public static void urbanAirshipActivityStarted()																		{}
	public static void urbanAirshipActivityStopped()																		{}
	public static string urbanAirshipGetAPID()																			{ return string.Empty; }
	
	/// <summary>
	/// Forwards only url to EtceteraAndroid.showWebView, the same call that showWebView makes;
	/// showControls and dialogTitle are not passed on.
	/// </summary>
	public static void showWebPage( string url, bool showControls, string dialogTitle )								    {EtceteraAndroid.showWebView(url);   }
	public static void showBezelActivityViewWithLabel( string label ) 													{ }
	public static void hideActivityView()																				{ }
}
