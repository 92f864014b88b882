using System.Collections.Generic;
using Irony.Parsing;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util {
    /// <summary>
    /// Subclass with no members of its own.
    /// </summary>
    internal class Arg_XFindSqlIntelliSenseElementsDummy : ARG_XFindSqlIntelliSenseClassifier {
    }

    /// <summary>
    /// Klasse zur Klassifizierung der Args aus dem intellisense-File ("FindSqlIntellisense (Schema).xml") in ElementKlassen und Kategorien.
    /// Außerdem Hilfsklasse für selektierte ElementKlassen, angereichert um Metaclass/Stereotype/Profile-Datensätze (für assoziierte Tabellen)
    /// </summary>
    internal class FSQLClassifierArgs : List<ARG_XFindSqlIntelliSenseClassifier> {

        #region Funcs
        /// <summary>
        /// ElementCollection()-Methoden einschränken
        /// </summary>
        /// <param name="stereotype">Optional: Stereotype oder null</param>
       /// <param name="metaclass">Optional: Metaclass oder null</param>
        /// <param name="profile">Optional: Profile oder null</param>
        internal FSQLClassifierArgs CollectElements3(string stereotype, string metaclass, string profile) {
            // Returns null, not an empty list, when nothing matches.
            FSQLClassifierArgs ce = new FSQLClassifierArgs();

            // With only a metaclass given, each matching classifier is added along with its SeqSub
            // entries.
            if (stereotype == null && profile == null) {
                foreach (ARG_XFindSqlIntelliSenseClassifier cli in this) {
                    if (cli.IsName3(metaclass)) {
                        ce.Add(cli); // Metaclass hinzufügen
                        ce.AddRange(cli.SeqSub);  // Substituting Stereotypes bzw. Tagged Values assoziierter Tabellen hinzufügen
                    }
                }
            } else {
                // Metaclass/Stereotype/Profile einschränken
                foreach (ARG_XFindSqlIntelliSenseClassifier cli in this) {
                    ARG_XFindSqlIntelliSenseMetaClass mc = cli as ARG_XFindSqlIntelliSenseMetaClass;
                    if (mc != null) {
                        foreach (ARG_XFindSqlIntelliSenseStereotype stypexists in mc.SeqStereotype) {
                            // Each given part must match; a null part does not filter.
                            if (stereotype != null && !stypexists.IsName3(stereotype)) continue;
                            if (metaclass != null && !stypexists.Metaclass.IsName3(metaclass)) continue;
                            if (profile != null && !stypexists.Profile.IsName3(profile)) continue;
                            ce.Add(stypexists);
                        }
                    }
                }
            }

            return (ce.Count > 0) ? ce : null;
        }
        /// <summary>
        /// Im Fall, daß '[metaclass|stereotype|profile]:' folgt, soviele Metaclass-, Stereotype-, Stereotypes.Metaclass.Profile- Terminals überlesen wie nötig.
        /// </summary>
        /// <param name="tokens">'[metaclass|stereotype|profile]:' gefunden</param>
        /// <param name="i">index nach ':'</param>
        /// <returns>Neuer index</returns>
        internal int FilterViewTargets(TokenList tokens, int i, out FSQLClassifierArgs ret) {
            // Überlese Metaclasses/Stereotypes/Profiles -> Seiteneffekte ändern Vorschläge im Intellisense.
            string metaclass = null, stereotype = null, profile = null;
            // Without a ':' at i, i is returned unchanged and ret is this whole list.
            if (i < tokens.Count && tokens[i].IsKeyword(":")) {
                i++;
                // Metaclass, stereotype and profile terminals may come in any order; a repeated
                // kind overwrites the earlier value.
                while (true) {
                    if (i < tokens.Count && tokens[i].IsTerminal("Metaclass")) metaclass = tokens[i++].ValueString;
                    else if (i < tokens.Count && tokens[i].IsTerminal("Stereotype")) stereotype = tokens[i++].ValueString;
                    else if (i < tokens.Count && tokens[i].IsTerminal("Profile")) profile = tokens[i++].ValueString;
                    else break;
                }
            } 
            // ret may be null when filters were given but nothing matched.
            ret = (metaclass != null || stereotype != null || profile != null) ? CollectElements3(stereotype, metaclass, profile) : this;

            return i;
        }

        #endregion
    }
}
