/*
 * A rich text control that accepts drops and turns a dragged model element into a link URI.
 * GetUniformResourceIdentifier builds the URI from the first dragged element. It adds the work
 * area's document id as "contextSel" when the drag comes from a work area. It adds "rfrsh"="n"
 * when the element's repository and model name match the currently open model.
 */
using System;
using System.Windows;
using DocumentFormat.OpenXml;
using RenmeNia.API.icw2elem;
using RenmeNia.Util;
using RenmeNia.Util.ICC;
using RenmeNia.Util.Public;
using RenmeNia.Util.Url;
using RenmeNia.Windows.Controls.RichText;

namespace RenmeNia.ApplicationFramework.Controls;

public class WorkRichText : ExtRichText
{
    public WorkRichText(ExtRichTextOptions options, string? defText, bool isFontLocked, string? fontString,
        string cultureName)
        : base(options, defText, isFontLocked, fontString, cultureName)
    {
        AllowDrop = true;
    }

    public WorkRichText(ExtRichTextOptions options, string? defText, string cultureName)
        : base(options, defText, cultureName)
    {
        AllowDrop = true;
    }

    public override void Free()
    {
        base.Free();
    }

    protected override Uri? GetURI(DragDropInfo ddi)
    {
        return GetUniformResourceIdentifier(ddi);
    }

    public static Uri? GetUniformResourceIdentifier(DragDropInfo ddi)
    {
        InnoUrl containerUrl;

        if (ddi.DragSource is Public.IElemWorkArea area)
        {
            // Only the first dragged element is used, and the cast means a non-ELElement item
            // throws.
            containerUrl = new InnoUrl((ELElement)ddi.DragElements[0], false);
            var contextUrl = new InnoUrl(Public.WorkArea.GetDocumentIdentifier(area));
            containerUrl.AddParameter("contextSel", contextUrl.Uuid);
        }
        else
        {
            containerUrl = new InnoUrl((ELElement)ddi.DragElements[0], false);
        }

        var itemAppUrl = containerUrl.Rep;
        var itemModelName = containerUrl.ModelName;
        var currentModel = Public.Ino.Model;

        // The parameter is added only when both the server name and the model name match those of
        // the open model.
        if (currentModel.Server.Name == itemAppUrl && currentModel.Name == itemModelName)
        {
            containerUrl.AddParameter("rfrsh", "n");
        }

        return containerUrl.GetUri();
    }

    public static readonly DependencyProperty DummyProperty = DependencyProperty.UnsetValue as DependencyProperty;
}
