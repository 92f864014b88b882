/*
 * Resolves hyperlinks to document attachments by the UUID in their internal URL. Each instance
 * keeps two records: a table of resolved attachments and a list of UUIDs known to resolve to
 * something else. Every public getter goes through GetAttachment, and the image and display-name
 * getters add a catch that turns any exception into null. Cached calls reuse a table entry, while
 * non-cached calls resolve again and overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using RenmeNia.Util.Document;
using RenmeNia.Util.FrameworkWrapper;
using System.Windows.Documents;
using System.Windows.Controls;
using RenmeNia.Util.Url;

namespace RenmeNia.Util.Document {
  public class AttachmentCache {
    private readonly Dictionary<string, MEAttachment> AttachmentTable
        = new Dictionary<string, MEAttachment>();
    /// <summary>
    /// UUIDs whose element was not an attachment. Nothing removes entries, so such a UUID returns
    /// null from then on, even for non-cached calls, because this list is checked before the cache
    /// flag.
    /// </summary>
    private readonly List<string> NonAttachmentList = new List<string>();

    public MEAttachment GetCachedAttachment(Hyperlink hlink) {
      return GetAttachment(hlink, true);
    }

    public MEAttachment GetNonCachedAttachment(Hyperlink hlink) {
      return GetAttachment(hlink, false);
    }

    private MEAttachment GetAttachment(Hyperlink hlink, bool useCache) {
      InnoUrl inoUrl = hlink.GetInternInnoUrl();
      if (inoUrl == null) {
        return null;
      }
      string uuid = inoUrl.Uuid;
      if (NonAttachmentList.Contains(uuid)) {
        return null;
      }
      if (useCache && AttachmentTable.ContainsKey(uuid)) {
        return AttachmentTable[uuid];
      }
      MEAttachment attachment = inoUrl.DetectSelectionElement(FrameworkAccess.InoModel) as MEAttachment;
      if (attachment == null) {
        NonAttachmentList.Add(uuid);
        return null;
      }
      // Reached on a non-cached call for a UUID that is already cached; removing first keeps Add
      // from throwing on the duplicate key.
      if (AttachmentTable.ContainsKey(uuid)) {
        AttachmentTable.Remove(uuid);
      }
      AttachmentTable.Add(uuid, attachment);
      return attachment;
    }

    /// <summary>
    /// Drops only the table entry, so the next cached lookup resolves the element again; the
    /// non-attachment list is left as it is.
    /// </summary>
    public void RemoveAttachment(Hyperlink hlink) {
      InnoUrl inoUrl = hlink.GetInternInnoUrl();
      if (inoUrl == null) {
        return;
      }
      string uuid = inoUrl.Uuid;
      if (AttachmentTable.ContainsKey(uuid)) {
        AttachmentTable.Remove(uuid);
      }
    }

    public Image GetCachedImage(Hyperlink hlink) {
      return GetImage(hlink, true);
    }

    public Image GetNonCachedImage(Hyperlink hlink) {
      return GetImage(hlink, false);
    }

    private Image GetImage(Hyperlink hlink, bool useCache) {
      try {
        var attachment = GetAttachment(hlink, useCache);
        return attachment?.GetImage();
      } catch {
        return null;
      }
    }
    public string GetCachedDisplayName(Hyperlink hlink) {
      return GetDisplayName(hlink, true);
    }
    public string GetNonCachedDisplayName(Hyperlink hlink) {
      return GetDisplayName(hlink, false);
    }
    private string GetDisplayName(Hyperlink hlink, bool useCache) {
      try {
        var attachment = GetAttachment(hlink, useCache);
        return attachment?.DisplayName;
      } catch {
        return null;
      }
    }
  }
}
