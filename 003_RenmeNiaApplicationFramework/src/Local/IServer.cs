/*
 * Contract for a model file backend. It exposes the current file name and ExcellenceModel, can
 * create a model from a template, open one with a role name, save in place or under another name,
 * and close it. It also reports unsaved changes and whether a process is active.
 */
using System;
using System.Windows;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ContentManager.Messages;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Public;
using RenmeNia.API.icw2meta;
using RenmeNia.Util;
using RenmeNia.Util.Url;
using RenmeNia.API.icw2pres;

namespace RenmeNia.ApplicationFramework.Local
{
    public interface IServer
    {
        string FileName { get; }
        ExcellenceModel ExcellenceModel { get; }

        void New(string template);
        bool Open(string fileName, string roleName);
        void Save();
        bool SaveAs(string fileName);
        void SaveCurrentAs(string fileName);
        void Close();

        bool IsNotSaved { get; }
        bool IsProcessActive { get; }
    }
}
