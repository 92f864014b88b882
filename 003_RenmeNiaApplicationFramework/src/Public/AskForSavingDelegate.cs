/*
 * Callback signature that receives an IElemWorkArea and an isCancelButton flag and returns bool.
 * Only the delegate is declared here, so what the result means is decided by the code that invokes
 * it.
 */
using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.API.srv.excellence;
using RenmeNia.Util.Public;
using System.Windows.Threading;
using RenmeNia.ApplicationFramework.Local;
using RenmeNia.API.srv;
using RenmeNia.API.icw2meta;
using RenmeNia.Windows.Controls;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.API.icw2pres;
using Microsoft.Win32;
using System.Web;
using RenmeNia.Util.Url;

namespace RenmeNia.ApplicationFramework.Public
{
    public delegate bool AskForSavingDelegate(IElemWorkArea window, bool isCancelButton);
}
