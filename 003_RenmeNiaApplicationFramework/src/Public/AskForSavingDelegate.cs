using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.API.nls;
using RenmeNia.API.srv.file;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.HelpSystem;
using RenmeNia.ApplicationFramework.Documentation;
using RenmeNia.API.srv.excellence;
using RenmeNia.Util.Debugger;
using RenmeNia.Util.Public;
using System.Windows.Threading;
using RenmeNia.Windows.Controls.MsgBox;
using RenmeNia.Util.LegalTopics;
using RenmeNia.ApplicationFramework.Local;
using RenmeNia.API.srv;
using RenmeNia.API.icw2meta;
using RenmeNia.Windows.Controls;
using RenmeNia.ApplicationFramework.Print;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.API.icw2pres;
using RenmeNia.API.icw2api;
using RenmeNia.API.srv.res;
using Microsoft.Win32;
using System.Web;
using RenmeNia.API.srv.fromfile;
using RenmeNia.API.icw2idfr;
using RenmeNia.API.srv.file.export;
using RenmeNia.API.srv.res.restoreInformer;
using RenmeNia.Util.Url;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Receives the work area to ask about and whether a cancel button is offered. The bool result
    /// goes back to the caller that raised the question.
    /// </summary>
    public delegate bool AskForSavingDelegate(IElemWorkArea window, bool isCancelButton);
}
