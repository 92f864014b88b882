/*
 * Sets the process culture from the culture stored in RegistryManager. It also replaces built-in
 * UI strings of the Actipro Ribbon, Docking and Editors controls with German or English texts.
 * LocaleOpen sets the culture of the current thread and the default for later threads, and
 * installs a FrameworkElement Language default once per process. LocalizeActiProFramework chooses
 * a language from RegistryManager.IsLanguageGerman and runs the per-product methods the caller
 * asks for. Each of those passes a table of resource names and texts to LocalizeResource, which
 * feeds every row to that product's SR.SetCustomString. RenameTitleBarButtons separately gives a
 * window's caption buttons German tooltips.
 */
namespace RenmeNia.ApplicationFramework.Util
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    using RenmeNia.Util.RegistryManager;
    using RenmeNia.Util.Public;
    using RenmeNia.Util;
    
    public static class LocalizerBase
    {
        /// <summary>
        /// Makes the OverrideMetadata call in LocaleOpen run once; WPF throws if metadata for the
        /// same property and type is overridden a second time, so repeated LocaleOpen calls only
        /// reset the cultures.
        /// </summary>
        private static bool _languagePropertySet;
        
        public static void LocaleOpen()
        {
            // Sets both formatting and resource culture on the calling thread; the DefaultThread*
            // properties apply the same culture to threads that haven't set their own, such as
            // threads started later.
            Thread.CurrentThread.CurrentCulture   = RegistryManager.CultureInfo;
            Thread.CurrentThread.CurrentUICulture = RegistryManager.CultureInfo;
            CultureInfo.DefaultThreadCurrentCulture   = RegistryManager.CultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = RegistryManager.CultureInfo;

            if (!_languagePropertySet)
            {
                _languagePropertySet = true;
                // Reads CultureInfo.CurrentCulture just assigned above, so the default Language of
                // every FrameworkElement becomes the registry culture's IETF tag, e.g. "de-DE". A
                // culture seen in a later call doesn't reach this default, because the flag skips
                // this block.
                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            }
        }

        /// <summary>
        /// Each flag turns on one product. gFileText is the ribbon's application-button label for
        /// German and eFileText for English; only the one matching the current language is used,
        /// and only when rbn is true.
        /// </summary>
        public static void LocalizeActiProFramework(bool rbn, bool dck, bool edt, string gFileText, string eFileText)
        {
            // Every language other than German goes to the English branch.
            if (RegistryManager.IsLanguageGerman)
            {
                if (rbn) { LocalizeRibbonDe(gFileText); }
                if (dck) { LocalizeDockingDe(); }
                if (edt) { LocalizeEditorsDe(); }
            }

            else
            {
                if (rbn) { LocalizeRibbonEn(eFileText); }
                if (dck) { LocalizeDockingEn(); }
                if (edt) { LocalizeEditorsEn(); }
            }
        }

        /// <summary>
        /// The application-button label comes from the caller and its screen-tip header is passed
        /// as null; all other rows are fixed German texts.
        /// </summary>
        private static void LocalizeRibbonDe(string fileText)
        {
            // Two-column table: column 0 is the resource name, column 1 the replacement text;
            // LocalizeResource reads it row by row.
            LocalizeResource(new[,]
            {
                { "UIApplicationButtonLabelText"                    , fileText                                                                   },
                { "UIApplicationButtonScreenTipHeaderText"          , null                                                                       },
                { "UIColorPickerGalleryItemShadeDarkerToolTip"      , "Dunkler"                                                                  },
                { "UIColorPickerGalleryItemShadeLighterToolTip"     , "Heller"                                                                   },
                { "UICustomizeMenuItemMinimizeRibbonText"           , "Menüband minimieren"                                                      },
                { "UICustomizeMenuItemCustomizeQatText"             , "Symbolleiste für den Schnellzugriff anpassen..."                          },
                { "UICustomizeMenuItemAddToQatText"                 , "Zu Symbolleiste für den Schnellzugriff hinzufügen"                        },
                { "UIQuickAccessToolBarCustomizeButtonToolTip"      , "Symbolleiste für den Schnellzugriff anpassen"                             },
                { "UICustomizeQatMenuHeaderText"                    , "Symbolleiste für den Schnellzugriff anpassen"                             },
                { "UICustomizeMenuItemMoreCommandsText"             , "Weitere Befehle..."                                                       },
                { "UICustomizeMenuItemRemoveFromQatText"            , "Aus der Symbolleiste entfernen"                                           },
                { "UICustomizeMenuItemShowAboveRibbonText"          , "Über dem Menüband anzeigen"                                               },
                { "UICustomizeMenuItemShowBelowRibbonText"          , "Unter dem Menüband anzeigen"                                              },
                { "UICustomizeMenuItemShowQatAboveRibbonText"       , "Symbolleiste für den Schnellzugriff über dem Menüband anzeigen"           },
                { "UICustomizeMenuItemShowQatBelowRibbonText"       , "Symbolleiste für den Schnellzugriff unter dem Menüband anzeigen"          },
                { "UICustomizeQatApplicationMenuText"               , "Anwendungsmenü"                                                           },
                { "UICustomizeQatSeparatorText"                     , "<Separator>"                                                              },
                { "UICustomizeQatTabText"                           , "Register"                                                                 },
                { "UIPopupGalleryFilterAllText"                     , "Alle"                                                                     },
                { "UIQuickAccessToolBarCustomizeButtonToolTip"      , "Symbolleiste für den Schnellzugriff anpassen"                             },
                { "UIQuickAccessToolBarOverflowButtonToolTip"       , "Weitere Schaltflächen"                                                    },
                { "UIRecentDocumentListHeaderText"                  , "Zuletzt benutzte Dokumente"                                               },
                { "UIRecentDocumentPinButtonPinAutomationName"      , "An diese Liste anheften"                                                  },
                { "UIRecentDocumentPinButtonUnpinAutomationName"    , "Von dieser Liste lösen"                                                   },
                { "UIScreenTipPressF1ForMoreHelpText"               , "Drücken Sie F1, um die Hilfe anzuzeigen."                                 },
                { "UIScreenTipToggleMinimizationDownDescription"    , "Das Menüband immer im expandierten Zustand darstellen, auch nachdem Sie eine Schaltfläche betätigt haben." },
                { "UIScreenTipToggleMinimizationDownHeader"         , "Menüband expandieren (Strg+F1)"                                           },
                { "UIScreenTipToggleMinimizationUpDescription"      , "Nur die Registernamen auf dem Menüband anzeigen."                         },
                { "UIScreenTipToggleMinimizationUpHeader"           , "Menüband minimieren (Strg+F1)"                                            }
            }, typeof(ActiproSoftware.Products.Ribbon.SRName), ActiproSoftware.Products.Ribbon.SR.SetCustomString);
        }

        /// <summary>
        /// German texts for tab, tool-window, window-control and switcher UI of the docking
        /// product; tooltips keep their key hints, such as Shift+Esc and Alt+-.
        /// </summary>
        private static void LocalizeDockingDe()
        {
            LocalizeResource(new[,]
            {
                { "UIAdvancedTabControlScrollBackwardButtonToolTip" , "Rückwärts rollen"                                    },
                { "UIAdvancedTabControlScrollForwardButtonToolTip"  , "Vorwärts rollen"                                     },
                { "UIAdvancedTabItemCloseButtonToolTip"             , "Schließen"                                           },
                { "UIAdvancedTabItemKeepOpenButtonToolTip"          , "Offen halten"                                        },
                { "UIAdvancedTabItemToggleLayoutKindButtonToolTip"  , "Anheftstatus umschalten"                             },
                { "UICommandActivateNextDocumentText"               , "Nächstes Dokument"                                   },
                { "UICommandActivatePreviousDocumentText"           , "Vorheriges Dokument"                                 },
                { "UICommandActivatePrimaryDocumentText"            , "Primärdokument aktivieren"                           },
                { "UICommandCloseAllDocumentsText"                  , "Alle Dokumente schließen"                            },
                { "UICommandCloseAllInContainerText"                , "Registerkartengruppe schließen"                      },
                { "UICommandCloseOthersText"                        , "Andere schließen"                                    },
                { "UICommandClosePrimaryDocumentText"               , "Primärdokument schließen"                            },
                { "UICommandCloseWindowText"                        , "Schließen"                                           },
                { "UICommandFloatAllInContainerText"                , "Alle abdocken"                                       },
                { "UICommandKeepTabOpenText"                        , "Verankerung aufheben"                                },
                { "UICommandMakeDockedWindowText"                   , "Verankern"                                           },
                { "UICommandMakeDocumentWindowText"                 , "Als Registerkarte verankern"                         },
                { "UICommandMakeFloatingWindowText"                 , "Abdocken"                                            },
                { "UICommandMoveToNewHorizontalContainerText"       , "In neue horizontale Registerkartengruppe verschieben"},
                { "UICommandMoveToNewVerticalContainerText"         , "In neue vertikale Registerkartengruppe verschieben"  },
                { "UICommandMoveToNextContainerText"                , "In nächste Registerkartengruppe verschieben"         },
                { "UICommandMoveToPreviousContainerText"            , "In vorherige Registerkartengruppe verschieben"       },
                { "UICommandMoveToPrimaryMdiHostText"               , "In die Hauptdokumentengruppe verschieben"            },
                { "UICommandPinTabText"                             , "Registerkarte anheften"                              },
                { "UICommandToggleWindowAutoHideStateText"          , "Automatisch im Hintergrund"                          },
                { "UIStandardSwitcherDocumentsText"                 , "Aktive Dokumente"                                    },
                { "UIStandardSwitcherToolWindowsText"               , "Aktive Toolfenster"                                  },
                { "UIToolWindowContainerCloseButtonToolTip"         , "Schließen (Shift+Esc)"                               },
                { "UIToolWindowContainerMaximizeButtonToolTip"      , "Maximieren"                                          },
                { "UIToolWindowContainerMinimizeButtonToolTip"      , "Minimieren"                                          },
                { "UIToolWindowContainerOptionsButtonToolTip"       , "Optionen (Alt+-)"                                    },
                { "UIToolWindowContainerRestoreButtonToolTip"       , "Wiederherstellen"                                    },
                { "UIToolWindowContainerToggleAutoHideButtonToolTip", "Automatisch im Hintergrund"                          },
                { "UIWindowControlCloseButtonToolTip"               , "Schließen"                                           },
                { "UIWindowControlMaximizeButtonToolTip"            , "Maximieren"                                          },
                { "UIWindowControlMinimizeButtonToolTip"            , "Minimieren"                                          },
                { "UIWindowControlRestoreButtonToolTip"             , "Wiederherstellen"                                    }
            }, typeof(ActiproSoftware.Products.Docking.SRName), ActiproSoftware.Products.Docking.SR.SetCustomString);
        }

        private static void LocalizeEditorsDe()
        {
            // UICalendarTodayButtonText keeps the {0:d} format item; when that text is formatted,
            // d gives the short date pattern of the culture set by LocaleOpen.
            LocalizeResource(new[,]
            {
                { "UIPartEditBoxPlaceholderText", "n/a"            },
                { "UICalendarTodayButtonText"   , "Heute: {0:d}"   },
                { "UISpinnerDecrementButtonToolTip"   , "Verringern"  },
                { "UISpinnerIncrementButtonToolTip"   , "Erhöhen"  },
                { "UICalendarClearButtonText"   , "Löschen"  }
            }, typeof(ActiproSoftware.Products.Editors.SRName), ActiproSoftware.Products.Editors.SR.SetCustomString);
        }

        /// <summary>
        /// Only the application-button label and its screen-tip header are set for English; no
        /// other ribbon name is touched here.
        /// </summary>
        private static void LocalizeRibbonEn(string fileText)
        {
            LocalizeResource(new[,] {
                { "UIApplicationButtonScreenTipHeaderText", null },
                { "UIApplicationButtonLabelText"          , fileText }
            }, typeof(ActiproSoftware.Products.Ribbon.SRName), ActiproSoftware.Products.Ribbon.SR.SetCustomString);
        }

        private static void LocalizeDockingEn()
        {
            // Only the switcher's documents heading is set for English.
            LocalizeResource(new[,] {
                { "UIStandardSwitcherDocumentsText", "Active Documents" }
            }, typeof(ActiproSoftware.Products.Docking.SRName), ActiproSoftware.Products.Docking.SR.SetCustomString);
        }

        private static void LocalizeEditorsEn()
        {
            // Same placeholder text as the German table.
            LocalizeResource(new[,] {
                { "UIPartEditBoxPlaceholderText", "n/a" },
            }, typeof(ActiproSoftware.Products.Editors.SRName), ActiproSoftware.Products.Editors.SR.SetCustomString);
        }

        /// <summary>
        /// Calls setCustomString(name, value) once per table row, in row order; a name that appears
        /// in more than one row is set once for each of them.
        /// </summary>
        private static void LocalizeResource(string[,] tbl, Type checkNames, SetCustomString setCustomString)
        {
            // tbl.Length counts all cells, so halving it gives the row count of a two-column
            // table: 5 rows give Length 10, and i runs from 0 to 4.
            for (var i = 0; i < tbl.Length / 2; i++)
            {
                setCustomString(tbl[i,0], tbl[i,1]);
            }
        }

        /// <summary>
        /// Does nothing unless German is selected. Searches the whole visual tree under win for
        /// Button elements and sets the tooltips of those named minimizeButton, maximizeButton and
        /// closeButton. Since it walks the visual tree, only buttons that exist there when this
        /// runs are changed.
        /// </summary>
        public static void RenameTitleBarButtons(Window win)
        {
            if (RegistryManager.IsLanguageGerman)
            {
                // Any exception from the tree search or the tooltip assignment is logged and not
                // rethrown.
                try
                {
                    var list = ElementNavigator.TryFindVisualChildren<Button>(win, ElementNavigatorMode.FullDown);

                    var dic = new Dictionary<string, string>
                    {
                        { "minimizeButton", "Minimieren" },
                        { "maximizeButton", "Maximieren" },
                        { "closeButton"   , "Schließen" }
                    };
                    foreach (var btn in list)
                    {
                        // The dictionary uses the default ordinal comparer, so names must match
                        // exactly, including case; other buttons keep their tooltips.
                        if (dic.ContainsKey(btn.Name))
                        {
                            btn.ToolTip = dic[btn.Name];
                        }
                    }
                }
                catch (Exception e) { Logger.ExceptionOut(e); }
            }
        }
        /// <summary>
        /// Same shape as the Actipro SR.SetCustomString methods passed to LocalizeResource:
        /// resource name first, then replacement text.
        /// </summary>
        private delegate void SetCustomString(string name, string value);
    }
}
