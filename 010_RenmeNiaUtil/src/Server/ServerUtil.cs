using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.impl;
using RenmeNia.API.srv;
using static RenmeNia.API.srv.LicenseServer;

namespace RenmeNia.Util.Server
{
    /// <summary>
    /// The window a model element opens in.
    /// </summary>
    public enum ElementEditorType
    {
        None,
        ElementWindow,
        Diagram,
        Properties,
        Text,
        Tree,
        Impact,
        Animation,
    }

    /// <summary>
    /// Registers an element type (with a stereotype, or 0 for any) as openable in an editor; the
    /// editor opens only while all its licences are valid.
    /// </summary>
    public class ElementInfo
    {
        public ElementInfo(Type type, int stereotypeId, ElementEditorType editor, List<License> licenses)
        {
            Type = type;
            StereotypeId = stereotypeId;
            Editor = editor;
            Licenses = licenses ?? new List<License>();
        }

        public Type Type { get; }
        public int StereotypeId { get; }
        public ElementEditorType Editor { get; }
        public List<License> Licenses { get; }
    }

    /// <summary>
    /// Names of the model's enumeration members (cached until the language changes) and the
    /// editors registered for element types.
    /// </summary>
    public static class ServerUtil
    {
        private static readonly List<ElementInfo> Infos = new List<ElementInfo>();
        private static readonly Dictionary<K_ENUM, Dictionary<int, string>> EnumNames = new Dictionary<K_ENUM, Dictionary<int, string>>();

        public static void AddInfo(ElementInfo info)
        {
            lock (Infos)
                Infos.Add(info);
        }

        /// <summary>
        /// The editor of the element: a registration for its type and stereotype comes before one
        /// for its type and any stereotype; None when there is none.
        /// </summary>
        public static ElementEditorType GetEditor(ELElement element)
        {
            return GetInfo(element)?.Editor ?? ElementEditorType.None;
        }

        public static bool OpenAble(ELElement element)
        {
            var info = GetInfo(element);
            return info != null && info.Editor != ElementEditorType.None
                && (info.Licenses.Count == 0 || LicenseManager.Instance.IsLicenseValid(info.Licenses));
        }

        private static ElementInfo GetInfo(ELElement element)
        {
            if (element == null)
                return null;
            int stereoId = (element as MMStereotypeAble)?.Stereotype?.ClientId ?? 0;
            lock (Infos)
            {
                var matches = Infos.Where(i => i.Type.IsInstanceOfType(element)).ToList();
                return matches.LastOrDefault(i => stereoId != 0 && i.StereotypeId == stereoId)
                    ?? matches.LastOrDefault(i => i.StereotypeId == 0);
            }
        }

        public static string GetEnumName(K_ENUM enumKind, int literal, SrvContext context)
        {
            Dictionary<int, string> names;
            lock (EnumNames)
            {
                if (!EnumNames.TryGetValue(enumKind, out names))
                {
                    names = new Dictionary<int, string>();
                    foreach (var member in MM2TypeEnumHelper.GetEnumMemberNames(context, new List<K_ENUM> { enumKind }, new List<int> { -1 })[0].SeqMember)
                        names[member.IMember] = member.StrMember;
                    EnumNames[enumKind] = names;
                }
            }
            return names.TryGetValue(literal, out var name) ? name : literal.ToString();
        }

        /// <summary> drops the cached names (InoServerUtil.ClearEnumCache calls it, e.g. after a language change) </summary>
        public static void ClearEnumCache_INTERNAL_USE_DONT_CALL()
        {
            lock (EnumNames)
                EnumNames.Clear();
        }

        public static string GetVattrNlsName(K_VATTR vattr, SrvContext context)
        {
            return GetEnumName(K_ENUM.K_VATTR, (int)vattr, context);
        }

        public static string GetOclNlsName(ELElement elem, SrvContext context)
        {
            return GetOclNlsName((K_VOCL)M2TypeHelper.GetVOclOf(elem.GetType()), context);
        }

        public static string GetOclNlsName(K_VOCL ocl, SrvContext context)
        {
            return GetEnumName(K_ENUM.K_VOCL, (int)ocl, context);
        }
    }
}
