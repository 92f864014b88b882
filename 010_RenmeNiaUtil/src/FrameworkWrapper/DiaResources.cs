/*
 * Declares the callback delegate types through which code here reaches FrameworkWrapper methods:
 * opening URLs, showing errors and text, reloading configuration, and refreshing menus and models.
 * Others handle exceptions, print diagrams as SVG, run documentation commands and create change
 * sets.
 */
namespace RenmeNia.Util.FrameworkWrapper
{
   using API.icw2dg;
   using API.icw2elem;
   using Public;

   /// <summary> callback delegates to call FrameworkWrapper methods </summary>
   public delegate System.Windows.FrameworkElement GetWorkAreaCallback( System.Windows.FrameworkElement control );
   public delegate void JumpToUrlCallback( string inohost, string url );
   public delegate void ErrorCallback( System.Windows.Window owner, string header, string text );
   public delegate void SetFindMenuCallback();
   public delegate void RefreshModelConfigurationCallback();
   public delegate void ReloadConfigFileCallback( string cfgType );
   public delegate void SendReadConfigFileCallback( string cfgType );
   public delegate void RefreshModelAddCallback( ElementSet elSet );
   public delegate void SendOptionChangedMessageCallback( OptionType option );
   public delegate bool IsBuiltinComponentCallback( object component );
   public delegate bool HandleExceptionCallback( System.Exception exc, string defaultText, string header );
   public delegate void RefreshDynMenuCallback();
   public delegate void RefreshUserAccountInfoCallback();
   public delegate void ShowTextCallback( string caption, string text, bool append, bool bringToFront );
   /// <summary>
   /// The locale is nullable, so a call may pass no locale at all.
   /// </summary>
   public delegate void PrintDiaSvgCallback( string diaUri, System.Nullable<K_LOCALE> locale, string outputFile );
   /// <summary>
   /// An implementation must assign the out parameter cancelCallback before returning, so every
   /// call hands an action back to the caller; askBoxResult is a nullable bool, so null is valid
   /// alongside true and false.
   /// </summary>
   public delegate void ExecuteDocuCommandCallback( DGCommand cmd, string label, ElementSet selection, string outputFilePath, System.Action<DocuProgressInfo> progressCallback, bool? askBoxResult, out System.Action cancelCallback );
   public delegate void CreateChangeSetCallback( string name, string note, string id, string link );
}
