/*
 * Checks a list of ELElement objects before deletion and returns bool; the isCanExecute flag is
 * passed through to the check.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.ContentManager;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IDeletionHandler
    {
        bool CheckDeletion(List<ELElement> elements, bool isCanExecute);
    }
}
