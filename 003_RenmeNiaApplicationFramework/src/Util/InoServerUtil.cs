/*
 * Looks up display names on the server for enum literals, attribute kinds and object classes, and
 * uses Ino.Site.Model as the context when the caller passes none. It also caches the yes/no texts.
 * That cache is built on the first read of YesString or NoString and lasts until ClearEnumCache
 * runs. ClearEnumCache also clears the server's enum cache, so the next read fetches the texts
 * again.
 */
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Public;
using icw = RenmeNia.API.icw2elem;
using icm = RenmeNia.API.icw2meta;

namespace RenmeNia.ApplicationFramework.Util
{
    public static class InoServerUtil
    {
      /// <summary>
      /// Maps true to the text of the member whose value is 1 and false to the text of the other
      /// member; null before the first read and after ClearEnumCache.
      /// </summary>
      private static Dictionary<bool, string> _yesNoDict;
        public static void ClearEnumCache() {
            RenmeNia.Util.Server.ServerUtil.ClearEnumCache_INTERNAL_USE_DONT_CALL(); 
            _yesNoDict = null;
        }

    public static string GetEnumName(K_ENUM enumKind, int literal, API.srv.SrvContext context = null)
        {
            if (context == null) { context = Ino.Site.Model;}
            return RenmeNia.Util.Server.ServerUtil.GetEnumName(enumKind, literal, context);
        }
    public static string GetEnumName(K_ENUM enumKind, Type t, string name , API.srv.SrvContext context = null)
        {
            try {
              if (context == null) { context = Ino.Site.Model;}
              // Enum.Parse is case-sensitive and also accepts a numeric string. An unknown name,
              // or an enum whose underlying type isn't int, throws; the catch logs it and returns
              // the name unchanged, so "Foo" comes back as "Foo".
              var literal = (int)Enum.Parse(t, name);
              return RenmeNia.Util.Server.ServerUtil.GetEnumName(enumKind, literal, context); 
            }
            catch(Exception e)
            {
              RenmeNia.Util.Public.Logger.ExceptionOut(e);
              return name;
            }
        }

        public static string GetVOCLEnumName(string name,  API.srv.SrvContext context = null)
        {         
            return GetEnumName(K_ENUM.ENUM_VOCL, typeof(K_VOCL), name, context);          
        }

        public static string GetVattrNlsName(K_VATTR vattr,  API.srv.SrvContext context = null)
        {
            if (context == null) { context = Ino.Site.Model;}
            return RenmeNia.Util.Server.ServerUtil.GetVattrNlsName(vattr, context);
        }

        private static Dictionary<bool, string>  YesNoDict
        {
            get
            {
                if (_yesNoDict == null)
                {
                    // Asks for the ENUM_YES_NO enum alone and reads only the first result list;
                    // this uses Ino.Model, not the Ino.Site.Model default used by the other
                    // methods.
                    var LstOut = icm.MM2TypeEnumHelper.GetEnumMemberNames(
                       Ino.Model

                       , new List<K_ENUM>() { K_ENUM.ENUM_YES_NO }
                       , new List<int> { -1 });
                    _yesNoDict = new Dictionary<bool, string>();
                    foreach (var member in LstOut[0].SeqMember) {
                       // Add throws on a repeated key, so the enum may have at most one member
                       // valued 1 and at most one other member.
                       _yesNoDict.Add(member.IMember == 1, member.StrMember);
                    }
                }
                return _yesNoDict;
            }
        }

        public static string YesString
        {
            get
            {
                // Throws KeyNotFoundException if the enum had no member valued 1.
                return YesNoDict[true];
            }
        }

        public static string NoString
        {
            get
            {
                return YesNoDict[false];
            }
        }

        public static string GetOclNlsName(icw.ELElement elem,  API.srv.SrvContext context = null)
        {
            if (context == null) { context = Ino.Site.Model;}
            return RenmeNia.Util.Server.ServerUtil.GetOclNlsName(elem, context);
           
        }

        public static string GetOclNlsName(icw.K_VOCL ocl,  API.srv.SrvContext context = null)
        {
            if (context == null) { context = Ino.Site.Model;}
            return RenmeNia.Util.Server.ServerUtil.GetOclNlsName(ocl, context);
        }

    }
}
