namespace RenmeNia.Nls {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class NlsMenu {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NlsMenu() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenmeNia.Nls.NlsMenu", typeof(NlsMenu).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau ein- oder ausblenden ähnelt.
        /// </summary>
        public static string ActivateAttachmentPreview {
            get {
                return ResourceManager.GetString("ActivateAttachmentPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnen Sie den Bereich Vorschau.
        ///
        ///Systemmakros, die in der Vorschau ausgewertet werden, werden jetzt unterstützt.
        ///Die Definitionen HTML und Run pad werden nun ausgeblendet, wenn in den Vorschaukonfigurationsdefinitionen mehrere sichtbare Definitionen vorhanden sind ähnelt.
        /// </summary>
        public static string ActivateAttachmentPreviewTT {
            get {
                return ResourceManager.GetString("ActivateAttachmentPreviewTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lesezeichen ähnelt.
        /// </summary>
        public static string ActivateBookmarks {
            get {
                return ResourceManager.GetString("ActivateBookmarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lesezeichenfenster öffnen ähnelt.
        /// </summary>
        public static string ActivateBookmarksTT {
            get {
                return ResourceManager.GetString("ActivateBookmarksTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importprotokoll ähnelt.
        /// </summary>
        public static string ActivateDBImport {
            get {
                return ResourceManager.GetString("ActivateDBImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Importprotokoll Client (ImportProtocol.exe) starten ähnelt.
        /// </summary>
        public static string ActivateDBImportTT {
            get {
                return ResourceManager.GetString("ActivateDBImportTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gelöschte Elemente ähnelt.
        /// </summary>
        public static string ActivateDeletedElements {
            get {
                return ResourceManager.GetString("ActivateDeletedElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechselt in den Modus &quot;Gelöschteelemente anzeigen&quot; und zurück ähnelt.
        /// </summary>
        public static string ActivateDeletedElementsTT {
            get {
                return ResourceManager.GetString("ActivateDeletedElementsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängigkeiten ähnelt.
        /// </summary>
        public static string ActivateDependency {
            get {
                return ResourceManager.GetString("ActivateDependency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängigkeitsfenster öffnen ähnelt.
        /// </summary>
        public static string ActivateDependencyTT {
            get {
                return ResourceManager.GetString("ActivateDependencyTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Details ähnelt.
        /// </summary>
        public static string ActivateDetails {
            get {
                return ResourceManager.GetString("ActivateDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnet das Details-Fenster ähnelt.
        /// </summary>
        public static string ActivateDetailsTT {
            get {
                return ResourceManager.GetString("ActivateDetailsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diagrammübersicht ähnelt.
        /// </summary>
        public static string ActivateDiagramOverview {
            get {
                return ResourceManager.GetString("ActivateDiagramOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Diagrammübersicht-Fenster öffnen ähnelt.
        /// </summary>
        public static string ActivateDiagramOverviewTT {
            get {
                return ResourceManager.GetString("ActivateDiagramOverviewTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Schritte ähnelt.
        /// </summary>
        public static string ActivateFirstSteps {
            get {
                return ResourceManager.GetString("ActivateFirstSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Schritte anzeigen ähnelt.
        /// </summary>
        public static string ActivateFirstStepsTT {
            get {
                return ResourceManager.GetString("ActivateFirstStepsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Information ähnelt.
        /// </summary>
        public static string ActivateInfo {
            get {
                return ResourceManager.GetString("ActivateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Details ähnelt.
        /// </summary>
        public static string ActivateInfoTT {
            get {
                return ResourceManager.GetString("ActivateInfoTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Innovator client-Prozess öffnen ähnelt.
        /// </summary>
        public static string ActivateInnovator {
            get {
                return ResourceManager.GetString("ActivateInnovator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Innovator Insight (Intelligenzadapter) ähnelt.
        /// </summary>
        public static string ActivateInnovatorSubscription {
            get {
                return ResourceManager.GetString("ActivateInnovatorSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starten Sie die Anwendung &quot;Innovator Insight&quot; ähnelt.
        /// </summary>
        public static string ActivateInnovatorSubscriptionTT {
            get {
                return ResourceManager.GetString("ActivateInnovatorSubscriptionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starten Sie den Innovator-Client ähnelt.
        /// </summary>
        public static string ActivateInnovatorTT {
            get {
                return ResourceManager.GetString("ActivateInnovatorTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeigehierarchie ähnelt.
        /// </summary>
        public static string ActivateModelStructure {
            get {
                return ResourceManager.GetString("ActivateModelStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Den Anzeigehierarchie öffnen ähnelt.
        /// </summary>
        public static string ActivateModelStructureTT {
            get {
                return ResourceManager.GetString("ActivateModelStructureTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Navigation ähnelt.
        /// </summary>
        public static string ActivateModelTree {
            get {
                return ResourceManager.GetString("ActivateModelTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnen Sie den Navigationsbaum ähnelt.
        /// </summary>
        public static string ActivateModelTreeTT {
            get {
                return ResourceManager.GetString("ActivateModelTreeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eigenschaften ähnelt.
        /// </summary>
        public static string ActivateProperties {
            get {
                return ResourceManager.GetString("ActivateProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eigenschaften öffnen ähnelt.
        /// </summary>
        public static string ActivatePropertiesTT {
            get {
                return ResourceManager.GetString("ActivatePropertiesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergebnisbereich ähnelt.
        /// </summary>
        public static string ActivateResultRegion {
            get {
                return ResourceManager.GetString("ActivateResultRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restultregion anzeigen ähnelt.
        /// </summary>
        public static string ActivateResultRegionTT {
            get {
                return ResourceManager.GetString("ActivateResultRegionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aPriori Specification Viewer ähnelt.
        /// </summary>
        public static string ActivateSpecViewer {
            get {
                return ResourceManager.GetString("ActivateSpecViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aPriori Specification Viewer öffnen ähnelt.
        /// </summary>
        public static string ActivateSpecViewerTT {
            get {
                return ResourceManager.GetString("ActivateSpecViewerTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startseite ähnelt.
        /// </summary>
        public static string ActivateStartPage {
            get {
                return ResourceManager.GetString("ActivateStartPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startseite öffnen ähnelt.
        /// </summary>
        public static string ActivateStartPageTT {
            get {
                return ResourceManager.GetString("ActivateStartPageTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Korrekturen übersetzen ähnelt.
        /// </summary>
        public static string ActivateTranslationToolWindow {
            get {
                return ResourceManager.GetString("ActivateTranslationToolWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Korrekturen übersetzen öffnen ähnelt.
        /// </summary>
        public static string ActivateTranslationToolWindowTT {
            get {
                return ResourceManager.GetString("ActivateTranslationToolWindowTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überprüfung ähnelt.
        /// </summary>
        public static string ActivateVerifyToolWindow {
            get {
                return ResourceManager.GetString("ActivateVerifyToolWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überprüfen-Tool-Fenster öffnen ähnelt.
        /// </summary>
        public static string ActivateVerifyToolWindowTT {
            get {
                return ResourceManager.GetString("ActivateVerifyToolWindowTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängig machen von ähnelt.
        /// </summary>
        public static string AddDependency {
            get {
                return ResourceManager.GetString("AddDependency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine Abhängigkeit zum ausgewählten Element vom
        ///ausgewählten Startelement hinzufügen ähnelt.
        ///
        ///Diese Funktion ist nur verfügbar, wenn der Benutzer Berechtigungen zum Erstellen von Abhängigkeiten hat.
        ///Das Startelement muss im Modus &quot;Analyse&quot; ausgewählt sein, der in &quot;Abhängigkeitenfenster öffnen&quot; aktiviert
        ///werden kann.
        ///Sie müssen die Entität haben, von der Sie eine Abhängigkeit einrichten möchten, und die Entität, die abhängig werden
        ///soll (im Modus &quot;Analyse&quot; ein Ziel wählen).
        ///Klicken Sie dann auf diese Funktion. ähnelt.
        /// </summary>
        public static string AddDependencyTT {
            get {
                return ResourceManager.GetString("AddDependencyTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ansicht speichern ähnelt.
        /// </summary>
        public static string AddLayout {
            get {
                return ResourceManager.GetString("AddLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichert die in der präsentation zu definierende aktuelle Ansicht ähnelt.
        /// </summary>
        public static string AddLayoutTT {
            get {
                return ResourceManager.GetString("AddLayoutTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kombinierte Ansicht ähnelt.
        /// </summary>
        public static string AdjustCombinedView {
            get {
                return ResourceManager.GetString("AdjustCombinedView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kombinierte Ansicht ähnelt.
        /// </summary>
        public static string AdjustCombinedViewHeader {
            get {
                return ResourceManager.GetString("AdjustCombinedViewHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kombinierte Ansicht konfigurieren ähnelt.
        /// </summary>
        public static string AdjustCombinedViewTT {
            get {
                return ResourceManager.GetString("AdjustCombinedViewTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laden ähnelt.
        /// </summary>
        public static string Admin_LicenseRefreshBtnTT {
            get {
                return ResourceManager.GetString("Admin_LicenseRefreshBtnTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laden ähnelt.
        /// </summary>
        public static string Admin_VersionRefreshBtnTT {
            get {
                return ResourceManager.GetString("Admin_VersionRefreshBtnTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anmelden ähnelt.
        /// </summary>
        public static string AdminLogin {
            get {
                return ResourceManager.GetString("AdminLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anmelden ähnelt.
        /// </summary>
        public static string AdminLoginTT {
            get {
                return ResourceManager.GetString("AdminLoginTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abmelden ähnelt.
        /// </summary>
        public static string AdminLogout {
            get {
                return ResourceManager.GetString("AdminLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abmelden - Besitzt der Name die Berechtigung ähnelt.
        /// </summary>
        public static string AdminLogoutTT {
            get {
                return ResourceManager.GetString("AdminLogoutTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die admin ähnelt.
        /// </summary>
        public static string AdminTitle {
            get {
                return ResourceManager.GetString("AdminTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximieren zum Anzeigen &amp; Verwalten ähnelt.
        /// </summary>
        public static string AdminTitleHint {
            get {
                return ResourceManager.GetString("AdminTitleHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausblenden/Anzeigen ähnelt.
        /// </summary>
        public static string AdminToggleLogin {
            get {
                return ResourceManager.GetString("AdminToggleLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausblenden/Anzeigen - Besitzt der Name die Berechtigung ähnelt.
        /// </summary>
        public static string AdminToggleLoginTT {
            get {
                return ResourceManager.GetString("AdminToggleLoginTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu Endelementen hinzufügen ähnelt.
        /// </summary>
        public static string AnalysisAddToEndElements {
            get {
                return ResourceManager.GetString("AnalysisAddToEndElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dem Satz von Endelementen das aktuell ausgewählte Element hinzufügen ähnelt.
        /// </summary>
        public static string AnalysisAddToEndElementsTT {
            get {
                return ResourceManager.GetString("AnalysisAddToEndElementsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Kanten ähnelt.
        /// </summary>
        public static string AnalysisAllEdges {
            get {
                return ResourceManager.GetString("AnalysisAllEdges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knoten auch mit eingehenden Assoziationen berücksichtigen ähnelt.
        /// </summary>
        public static string AnalysisAllEdgesTT {
            get {
                return ResourceManager.GetString("AnalysisAllEdgesTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Richtung des kürzesten Pfades berücksichtigen ähnelt.
        /// </summary>
        public static string AnalysisConsiderShortestPathDirection {
            get {
                return ResourceManager.GetString("AnalysisConsiderShortestPathDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knoten auch entgegen der Richtung des kürzesten Pfads berücksichtigen ähnelt.
        /// </summary>
        public static string AnalysisConsiderShortestPathDirectionTT {
            get {
                return ResourceManager.GetString("AnalysisConsiderShortestPathDirectionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endelementsuche ähnelt.
        /// </summary>
        public static string AnalysisEndElementSearch {
            get {
                return ResourceManager.GetString("AnalysisEndElementSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knoten von Endelementen nicht mehr berücksichtigen ähnelt.
        /// </summary>
        public static string AnalysisEndElementSearchTT {
            get {
                return ResourceManager.GetString("AnalysisEndElementSearchTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängige Knoten anzeigen ähnelt.
        /// </summary>
        public static string AnalysisIsTraceDependentNodesActive {
            get {
                return ResourceManager.GetString("AnalysisIsTraceDependentNodesActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängige Knoten, d. h. Knoten die auch durch die allgemeinen Analysekriterien bestimmt werden, aber keinen Pfad zum Startelement aufweisen, anzeigen ähnelt.
        ///
        ///Falls relevante Knoten nicht im Graphen eingeschlossen sind, müssen entsprechende hinzufügende Kanten entweder durch Aktivieren der Checkbox &quot;Alle eingehenden Assoziationen für alle Knoten berücksichtigen&quot; oder durch manuelles Editieren im Analysemenü gesetzt werden. ähnelt.
        /// </summary>
        public static string AnalysisIsTraceDependentNodesActiveTT {
            get {
                return ResourceManager.GetString("AnalysisIsTraceDependentNodesActiveTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nur kürzesten Pfad anzeigen ähnelt.
        /// </summary>
        public static string AnalysisOnlyShortestPath {
            get {
                return ResourceManager.GetString("AnalysisOnlyShortestPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filterung der gefundenen Strukturpfade überspringen. Nur der kürzeste Pfad vom Startelement zu einem Zielelement wird hinzugefügt. Wenn diese Option aktiviert ist, sind Knoten ohne Pfad und abhängige Knoten verborgen ähnelt.
        /// </summary>
        public static string AnalysisOnlyShortestPathTT {
            get {
                return ResourceManager.GetString("AnalysisOnlyShortestPathTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inhalt konfigurieren ähnelt.
        /// </summary>
        public static string AnalysisOpenContentConfig {
            get {
                return ResourceManager.GetString("AnalysisOpenContentConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inhalt konfigurieren ähnelt.
        /// </summary>
        public static string AnalysisOpenContentConfigTT {
            get {
                return ResourceManager.GetString("AnalysisOpenContentConfigTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeige konfigurieren ähnelt.
        /// </summary>
        public static string AnalysisOpenDisplayConfig {
            get {
                return ResourceManager.GetString("AnalysisOpenDisplayConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeige konfigurieren ähnelt.
        /// </summary>
        public static string AnalysisOpenDisplayConfigTT {
            get {
                return ResourceManager.GetString("AnalysisOpenDisplayConfigTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamten Graphen aktualisieren ähnelt.
        /// </summary>
        public static string AnalysisRefreshGraph {
            get {
                return ResourceManager.GetString("AnalysisRefreshGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Den gesamten Graphen basierend auf den aktuellen Einstellungen aktualisieren. Dies beendet die aktuellen Analyse– und Animationsaktivitäten ähnelt.
        /// </summary>
        public static string AnalysisRefreshGraphTT {
            get {
                return ResourceManager.GetString("AnalysisRefreshGraphTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kürzesten Pfad entfernen ähnelt.
        /// </summary>
        public static string AnalysisRemoveShortestPath {
            get {
                return ResourceManager.GetString("AnalysisRemoveShortestPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Den aktuell eingeblendeten kürzesten Pfad entfernen ähnelt.
        /// </summary>
        public static string AnalysisRemoveShortestPathTT {
            get {
                return ResourceManager.GetString("AnalysisRemoveShortestPathTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ziel für den kürzesten Pfad auswählen ähnelt.
        /// </summary>
        public static string AnalysisSelectTargetForShortestPath {
            get {
                return ResourceManager.GetString("AnalysisSelectTargetForShortestPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgehend vom aktuell ausgewählten Element einen kürzesten Pfad der Abhängigkeit zum Startelement anzeigen ähnelt.
        ///
        ///Der kürzeste Pfad ist nur für Abhängigkeitspfade definiert. ähnelt.
        /// </summary>
        public static string AnalysisSelectTargetForShortestPathTT {
            get {
                return ResourceManager.GetString("AnalysisSelectTargetForShortestPathTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Als Endelemente setzen ähnelt.
        /// </summary>
        public static string AnalysisSetAsEndElements {
            get {
                return ResourceManager.GetString("AnalysisSetAsEndElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setzt die Endelemente auf das aktuell ausgewählte Element ähnelt.
        /// </summary>
        public static string AnalysisSetAsEndElementsTT {
            get {
                return ResourceManager.GetString("AnalysisSetAsEndElementsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geglättetes Layout ähnelt.
        /// </summary>
        public static string AnalysisShowSmooth {
            get {
                return ResourceManager.GetString("AnalysisShowSmooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animiertes Layout ähnelt.
        /// </summary>
        public static string AnalysisShowSmoothTT {
            get {
                return ResourceManager.GetString("AnalysisShowSmoothTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit ausgewähltem Element als Startelement ähnelt.
        /// </summary>
        public static string AnalysisStartWithSelectedObject {
            get {
                return ResourceManager.GetString("AnalysisStartWithSelectedObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das aktuell ausgewählte Element als Startelement setzen ähnelt.
        /// </summary>
        public static string AnalysisStartWithSelectedObjectTT {
            get {
                return ResourceManager.GetString("AnalysisStartWithSelectedObjectTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Graph automatisch aktualisieren&quot; umschalten ähnelt.
        /// </summary>
        public static string AnalysisToggleAutoRefresh {
            get {
                return ResourceManager.GetString("AnalysisToggleAutoRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Graph basierend auf aktuell ausgewählten Element automatisch aktualisieren ähnelt.
        /// </summary>
        public static string AnalysisToggleAutoRefreshTT {
            get {
                return ResourceManager.GetString("AnalysisToggleAutoRefreshTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animator ähnelt.
        /// </summary>
        public static string AnimatorOpen {
            get {
                return ResourceManager.GetString("AnimatorOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animator im Kontextmenu ähnelt.
        /// </summary>
        public static string AnimatorOpenContextMenu {
            get {
                return ResourceManager.GetString("AnimatorOpenContextMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animator ähnelt.
        /// </summary>
        public static string AnimatorOpenThis {
            get {
                return ResourceManager.GetString("AnimatorOpenThis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diesen Pfad im Strukturpfad-Animator öffnen ähnelt.
        /// </summary>
        public static string AnimatorOpenTT {
            get {
                return ResourceManager.GetString("AnimatorOpenTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vollbild ähnelt.
        /// </summary>
        public static string AnimFullScreen {
            get {
                return ResourceManager.GetString("AnimFullScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strukturpfade hinzufügen ähnelt.
        /// </summary>
        public static string AnimLoadPaths {
            get {
                return ResourceManager.GetString("AnimLoadPaths", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animationsmodus ähnelt.
        /// </summary>
        public static string AnimModeAnimation {
            get {
                return ResourceManager.GetString("AnimModeAnimation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechselt in den Modus &quot;Animation&quot; und zurück ähnelt.
        /// </summary>
        public static string AnimModeAnimationTT {
            get {
                return ResourceManager.GetString("AnimModeAnimationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitungsmodus ähnelt.
        /// </summary>
        public static string AnimModePathDefinition {
            get {
                return ResourceManager.GetString("AnimModePathDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechselt in den Modus &quot;Pfaddefinition&quot; und zurück ähnelt.
        /// </summary>
        public static string AnimModePathDefinitionTT {
            get {
                return ResourceManager.GetString("AnimModePathDefinitionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        public static string AnimNewPath {
            get {
                return ResourceManager.GetString("AnimNewPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschau ein- oder ausblenden ähnelt.
        /// </summary>
        public static string AnimOpenAttachmentPreview {
            get {
                return ResourceManager.GetString("AnimOpenAttachmentPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnen Sie den Bereich Vorschau.
        ///
        ///Systemmakros, die in der Vorschau ausgewertet werden, werden jetzt unterstützt.
        ///Die Definitionen HTML und Run pad werden nun ausgeblendet, wenn in den Vorschaukonfigurationsdefinitionen mehrere sichtbare Definitionen vorhanden sind ähnelt.
        /// </summary>
        public static string AnimOpenAttachmentPreviewTT {
            get {
                return ResourceManager.GetString("AnimOpenAttachmentPreviewTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pfad öffnen ähnelt.
        /// </summary>
        public static string AnimOpenPath {
            get {
                return ResourceManager.GetString("AnimOpenPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strukturpfad-Tree öffnen ähnelt.
        /// </summary>
        public static string AnimOpenPathTree {
            get {
                return ResourceManager.GetString("AnimOpenPathTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strukturpfad-Tree öffnen ähnelt.
        /// </summary>
        public static string AnimOpenPathTreeTT {
            get {
                return ResourceManager.GetString("AnimOpenPathTreeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pfad löschen ähnelt.
        /// </summary>
        public static string AnimPathDelete {
            get {
                return ResourceManager.GetString("AnimPathDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählten Strukturpfad löschen ähnelt.
        /// </summary>
        public static string AnimPathDeleteTT {
            get {
                return ResourceManager.GetString("AnimPathDeleteTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pause ähnelt.
        /// </summary>
        public static string AnimPause {
            get {
                return ResourceManager.GetString("AnimPause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animation unterbrechen ähnelt.
        /// </summary>
        public static string AnimPauseTT {
            get {
                return ResourceManager.GetString("AnimPauseTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abspielen ähnelt.
        /// </summary>
        public static string AnimPlay {
            get {
                return ResourceManager.GetString("AnimPlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelschritt abspielen ähnelt.
        /// </summary>
        public static string AnimPlayStep {
            get {
                return ResourceManager.GetString("AnimPlayStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die N Spiel-Ebenen nach vorne abspielen. Ein Spielschritt ist eine Abhängigkeit innerhalb eines Strukturpfades ähnelt.
        /// </summary>
        public static string AnimPlayStepTT {
            get {
                return ResourceManager.GetString("AnimPlayStepTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fortfahren ähnelt.
        /// </summary>
        public static string AnimPlayTT {
            get {
                return ResourceManager.GetString("AnimPlayTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animation zurücksetzen ähnelt.
        /// </summary>
        public static string AnimReset {
            get {
                return ResourceManager.GetString("AnimReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erste Ebene des Strukturpfades anzeigen ähnelt.
        /// </summary>
        public static string AnimResetTT {
            get {
                return ResourceManager.GetString("AnimResetTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animation starten ähnelt.
        /// </summary>
        public static string AnimRun {
            get {
                return ResourceManager.GetString("AnimRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spiel von vorn bis zum Ende des Strukturpfades ähnelt.
        /// </summary>
        public static string AnimRunTT {
            get {
                return ResourceManager.GetString("AnimRunTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktuellen Strukturpfad speichern ähnelt.
        /// </summary>
        public static string AnimSavePath {
            get {
                return ResourceManager.GetString("AnimSavePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Den aktuellen Strukturpfad als Strukturpfad Datei (*.propath) auf der Festplatte speichern ähnelt.
        /// </summary>
        public static string AnimSavePathTT {
            get {
                return ResourceManager.GetString("AnimSavePathTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschwindigkeit ähnelt.
        /// </summary>
        public static string AnimSpeed {
            get {
                return ResourceManager.GetString("AnimSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnell ähnelt.
        /// </summary>
        public static string AnimSpeedFast {
            get {
                return ResourceManager.GetString("AnimSpeedFast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittel ähnelt.
        /// </summary>
        public static string AnimSpeedMedium {
            get {
                return ResourceManager.GetString("AnimSpeedMedium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Langsam ähnelt.
        /// </summary>
        public static string AnimSpeedSlow {
            get {
                return ResourceManager.GetString("AnimSpeedSlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Animationsgeschwindigkeit festlegen ähnelt.
        /// </summary>
        public static string AnimSpeedTT {
            get {
                return ResourceManager.GetString("AnimSpeedTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Spiel-Schritt zurück ähnelt.
        /// </summary>
        public static string AnimStepBackward {
            get {
                return ResourceManager.GetString("AnimStepBackward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Spiel-Schritt auf dem Strukturpfad zurück ähnelt.
        /// </summary>
        public static string AnimStepBackwardTT {
            get {
                return ResourceManager.GetString("AnimStepBackwardTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Ebenenschritt vorwärts ähnelt.
        /// </summary>
        public static string AnimStepForward {
            get {
                return ResourceManager.GetString("AnimStepForward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine Ebene in der Strukturpfadhierarchie vorwärts ähnelt.
        /// </summary>
        public static string AnimStepForwardTT {
            get {
                return ResourceManager.GetString("AnimStepForwardTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzelschritt in ähnelt.
        /// </summary>
        public static string AnimStepInto {
            get {
                return ResourceManager.GetString("AnimStepInto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine Ebene vorwärts fahren oder von einem übergeordneten Knoten in den ersten Kindknoten wechseln ähnelt.
        /// </summary>
        public static string AnimStepIntoTT {
            get {
                return ResourceManager.GetString("AnimStepIntoTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überspringen ähnelt.
        /// </summary>
        public static string AnimStepOver {
            get {
                return ResourceManager.GetString("AnimStepOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf gleicher Ebene zum nächsten Knoten wechseln ähnelt.
        /// </summary>
        public static string AnimStepOverTT {
            get {
                return ResourceManager.GetString("AnimStepOverTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endlosschleife umschalten ähnelt.
        /// </summary>
        public static string AnimToggleLoop {
            get {
                return ResourceManager.GetString("AnimToggleLoop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umschalten zwischen Endlosschleife und Einzelspielmodus ähnelt.
        /// </summary>
        public static string AnimToggleLoopTT {
            get {
                return ResourceManager.GetString("AnimToggleLoopTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration bearbeiten ähnelt.
        /// </summary>
        public static string ApplConfEdit {
            get {
                return ResourceManager.GetString("ApplConfEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Application.Conf im Dialog Bearbeiten ähnelt.
        /// </summary>
        public static string ApplConfEditDialogTT {
            get {
                return ResourceManager.GetString("ApplConfEditDialogTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnet, zum Bearbeiten der applicaton.config im Dialog ähnelt.
        /// </summary>
        public static string ApplConfEditTT {
            get {
                return ResourceManager.GetString("ApplConfEditTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration anzeigen ähnelt.
        /// </summary>
        public static string ApplConfView {
            get {
                return ResourceManager.GetString("ApplConfView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeigt zusammengeführte application.config an ähnelt.
        /// </summary>
        public static string ApplConfViewTT {
            get {
                return ResourceManager.GetString("ApplConfViewTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anhang ähnelt.
        /// </summary>
        public static string Attachment {
            get {
                return ResourceManager.GetString("Attachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Als Knotenaktion ausführen ähnelt.
        /// </summary>
        public static string AttachmentDisplayAsNode {
            get {
                return ResourceManager.GetString("AttachmentDisplayAsNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anhang als Knotenaktion im Strukturpfad anzeigen ähnelt.
        /// </summary>
        public static string AttachmentDisplayAsNodeTT {
            get {
                return ResourceManager.GetString("AttachmentDisplayAsNodeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Als Bild anzeigen ähnelt.
        /// </summary>
        public static string AttachmentDisplayAsPicture {
            get {
                return ResourceManager.GetString("AttachmentDisplayAsPicture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anhang in Animatorbild anzeigen ähnelt.
        /// </summary>
        public static string AttachmentDisplayAsPictureTT {
            get {
                return ResourceManager.GetString("AttachmentDisplayAsPictureTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Datei exportieren ähnelt.
        /// </summary>
        public static string AttachmentExportToFile {
            get {
                return ResourceManager.GetString("AttachmentExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportiert den derzeit angezeigten Anhang (in der folgenden Reihenfolge): 
        ///- Als Datei an einem vom Client für diesen Anhangstyp konfigurierten Speicherort 
        ///- An den vom Benutzer angegebenen Speicherort, obwohl kein Ausführungssprogramm konfiguriert ist ähnelt.
        /// </summary>
        public static string AttachmentExportToFileTT {
            get {
                return ResourceManager.GetString("AttachmentExportToFileTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importieren... ähnelt.
        /// </summary>
        public static string AttachmentImport {
            get {
                return ResourceManager.GetString("AttachmentImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die importiert einen oder mehrere Anhänge aus beliebiger Datei(en) ähnelt.
        /// </summary>
        public static string AttachmentImportTT {
            get {
                return ResourceManager.GetString("AttachmentImportTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datei-Anhang ersetzen ähnelt.
        /// </summary>
        public static string AttachmentReplace {
            get {
                return ResourceManager.GetString("AttachmentReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reagiert zweimal: zunächst auf den &quot;Löschanhang&quot; und anschließend auf die &quot;Importdatei hinzufügen&quot;-Aktion. Kein Vorgang, wenn das ausgewählte Element Aktion &quot;ReadOnly&quot; ist ähnelt.
        /// </summary>
        public static string AttachmentReplaceTT {
            get {
                return ResourceManager.GetString("AttachmentReplaceTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeigt den ausgewählten Anhang an ähnelt.
        /// </summary>
        public static string AttachmentTT {
            get {
                return ResourceManager.GetString("AttachmentTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laden ähnelt.
        /// </summary>
        public static string Backstage_VersionRefreshBtnTT {
            get {
                return ResourceManager.GetString("Backstage_VersionRefreshBtnTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von Datei ersetzen ähnelt.
        /// </summary>
        public static string BackupReplace {
            get {
                return ResourceManager.GetString("BackupReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersetzen von ähnelt.
        /// </summary>
        public static string BackupReplaceTT {
            get {
                return ResourceManager.GetString("BackupReplaceTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lesezeichen ähnelt.
        /// </summary>
        public static string Bookmark {
            get {
                return ResourceManager.GetString("Bookmark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählten Ordner und Unterordner im Ergebnisbereich anzeigen ähnelt.
        /// </summary>
        public static string BookmarksFolderResultRegionRecursiveScreentip {
            get {
                return ResourceManager.GetString("BookmarksFolderResultRegionRecursiveScreentip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diesen Ordner im Ergebnisbereich anzeigen ähnelt.
        /// </summary>
        public static string BookmarksFolderResultRegionScreentip {
            get {
                return ResourceManager.GetString("BookmarksFolderResultRegionScreentip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entfernen ähnelt.
        /// </summary>
        public static string BookmarksRemove {
            get {
                return ResourceManager.GetString("BookmarksRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle löschen ähnelt.
        /// </summary>
        public static string BookmarksRemoveAll {
            get {
                return ResourceManager.GetString("BookmarksRemoveAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Lesezeichen und Ordner löschen ähnelt.
        /// </summary>
        public static string BookmarksRemoveAllTT {
            get {
                return ResourceManager.GetString("BookmarksRemoveAllTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lesezeichen löschen ähnelt.
        /// </summary>
        public static string BookmarksRemoveTT {
            get {
                return ResourceManager.GetString("BookmarksRemoveTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Lesezeichen ähnelt.
        /// </summary>
        public static string BookmarkTT {
            get {
                return ResourceManager.GetString("BookmarkTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeile hinzufügen ähnelt.
        /// </summary>
        public static string BoxExpAddRow {
            get {
                return ResourceManager.GetString("BoxExpAddRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logikausdruck erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateConditional {
            get {
                return ResourceManager.GetString("BoxExpCreateConditional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Logikausdruck erstellen, der zwei unterschiedliche Ausdrücke zusammenfasst; der erste unter einer expliziten Bedingung, der zweite im anderen Fall ähnelt.
        /// </summary>
        public static string BoxExpCreateConditionalTT {
            get {
                return ResourceManager.GetString("BoxExpCreateConditionalTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontextausdruck erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateContext {
            get {
                return ResourceManager.GetString("BoxExpCreateContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontextergebnis erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateContextResult {
            get {
                return ResourceManager.GetString("BoxExpCreateContextResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Ergebnis erstellen, das das Ergebnis einer Entscheidungstabelle behandelt ähnelt.
        /// </summary>
        public static string BoxExpCreateContextResultTT {
            get {
                return ResourceManager.GetString("BoxExpCreateContextResultTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Logikausdruck erstellen, bei dem der Wert einer Variablen in einem anderen Kontext verwendet wird, in dem sie als Variable im Kontext verwendet wird ähnelt.
        /// </summary>
        public static string BoxExpCreateContextTT {
            get {
                return ResourceManager.GetString("BoxExpCreateContextTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontextvariable erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateContextVariable {
            get {
                return ResourceManager.GetString("BoxExpCreateContextVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Knoten erstellen, das den Wert einer Kontext-Variablen behandelt ähnelt.
        /// </summary>
        public static string BoxExpCreateContextVariableTT {
            get {
                return ResourceManager.GetString("BoxExpCreateContextVariableTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entscheidungstabelle erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateDecisionTable {
            get {
                return ResourceManager.GetString("BoxExpCreateDecisionTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Logikausdruck erstellen, bei dem relationale Eingaben und relationale Ausgaben als Zusammengesetzte ausgewertet werden ähnelt.
        /// </summary>
        public static string BoxExpCreateDecisionTableTT {
            get {
                return ResourceManager.GetString("BoxExpCreateDecisionTableTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Function-Definition erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateFeelFunctionDefinition {
            get {
                return ResourceManager.GetString("BoxExpCreateFeelFunctionDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Knotenausdruck für eine Funktionsdefinition. Die Funktion wird in FEEL definiert ähnelt.
        /// </summary>
        public static string BoxExpCreateFeelFunctionDefinitionTT {
            get {
                return ResourceManager.GetString("BoxExpCreateFeelFunctionDefinitionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateFilter {
            get {
                return ResourceManager.GetString("BoxExpCreateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Listenfilter erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateFilterTT {
            get {
                return ResourceManager.GetString("BoxExpCreateFilterTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufruf erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateInvocation {
            get {
                return ResourceManager.GetString("BoxExpCreateInvocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufruf-Parameter erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateInvocationParameter {
            get {
                return ResourceManager.GetString("BoxExpCreateInvocationParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt eine Aufruf-Parameter-Definition für alle ausgewählten Aufruf-Ausdrücke. Die Häufigkeit der Definition wird in der Metadatendefinition für die integrierten Funktionen wie PMML- oder Java-Funktionsdefinition definiert. ähnelt.
        /// </summary>
        public static string BoxExpCreateInvocationParameterTT {
            get {
                return ResourceManager.GetString("BoxExpCreateInvocationParameterTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eine wiederverwendbare Funktion erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateInvocationTT {
            get {
                return ResourceManager.GetString("BoxExpCreateInvocationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jedes ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationEvery {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationEvery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Knotenausdruck, bei dem der Iterationsausdruck für jedes Listenelement ausgewertet wird ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationEveryTT {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationEveryTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die For ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationFor {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Knotenausdruck, der für eine Aufzählung ausgewertet wird, in der die Aufzählung aus &quot;For (variable) in Bereich&quot; besteht ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationForTT {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationForTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einige ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationSome {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationSome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Knotenausdruck, der einen Logikausdruck enthält, der die eine Listenelementfilterung ergibt ähnelt.
        /// </summary>
        public static string BoxExpCreateIterationSomeTT {
            get {
                return ResourceManager.GetString("BoxExpCreateIterationSomeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Java-Funktionsdefinition erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateJavaFunctionDefinition {
            get {
                return ResourceManager.GetString("BoxExpCreateJavaFunctionDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Knotenausdruck für eine Java-Funktionsdefinition ähnelt.
        /// </summary>
        public static string BoxExpCreateJavaFunctionDefinitionTT {
            get {
                return ResourceManager.GetString("BoxExpCreateJavaFunctionDefinitionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Liste erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateList {
            get {
                return ResourceManager.GetString("BoxExpCreateList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Listeneintrag erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateListEntry {
            get {
                return ResourceManager.GetString("BoxExpCreateListEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Listeneintrag erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateListEntryTT {
            get {
                return ResourceManager.GetString("BoxExpCreateListEntryTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Listenausdruck erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateListTT {
            get {
                return ResourceManager.GetString("BoxExpCreateListTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textausdruck erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateLiteralExpression {
            get {
                return ResourceManager.GetString("BoxExpCreateLiteralExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Textausdruck erstellen. Der Sprache im Textausdruck ist (FEEL) ähnelt.
        /// </summary>
        public static string BoxExpCreateLiteralExpressionTT {
            get {
                return ResourceManager.GetString("BoxExpCreateLiteralExpressionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PMML-Funktionsdefinition erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreatePmmlFunctionDefinition {
            get {
                return ResourceManager.GetString("BoxExpCreatePmmlFunctionDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt einen business-Ausdruck für eine PMML-Funktionsdefinition ähnelt.
        /// </summary>
        public static string BoxExpCreatePmmlFunctionDefinitionTT {
            get {
                return ResourceManager.GetString("BoxExpCreatePmmlFunctionDefinitionTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Relation erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelation {
            get {
                return ResourceManager.GetString("BoxExpCreateRelation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Relationale Spalte erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelationColumn {
            get {
                return ResourceManager.GetString("BoxExpCreateRelationColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen logischen Ausdruck für jede Spalte der Entscheidungstabelle erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelationColumnTT {
            get {
                return ResourceManager.GetString("BoxExpCreateRelationColumnTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Relationale Zeile erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelationRow {
            get {
                return ResourceManager.GetString("BoxExpCreateRelationRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen logischen Ausdruck für jede Zeile der Entscheidungstabelle erstellen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelationRowTT {
            get {
                return ResourceManager.GetString("BoxExpCreateRelationRowTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einen Ausdruck an eine Tabellenzelle einer Entscheidungstabelle anhängen ähnelt.
        /// </summary>
        public static string BoxExpCreateRelationTT {
            get {
                return ResourceManager.GetString("BoxExpCreateRelationTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausdruck bearbeiten ähnelt.
        /// </summary>
        public static string BoxExpEdit {
            get {
                return ResourceManager.GetString("BoxExpEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausdruck anzeigen ähnelt.
        /// </summary>
        public static string BoxExpEditTT {
            get {
                return ResourceManager.GetString("BoxExpEditTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zelle verbinden ähnelt.
        /// </summary>
        public static string BoxExpFillEmptyCells {
            get {
                return ResourceManager.GetString("BoxExpFillEmptyCells", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbindet alle leeren Tabellenzellen mit einem Logikausdruck. Das Verhalten im Fall dieser Aktion hängt von der Region ab. Fehlende Zeilen in der Anzeige des Creation Ruleset Information Portal sind automatisch eine spezielle Aktion „Alle Einträge anzeigen“ ähnelt.
        /// </summary>
        public static string BoxExpFillEmptyCellsTT {
            get {
                return ResourceManager.GetString("BoxExpFillEmptyCellsTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nächste Seite ähnelt.
        /// </summary>
        public static string BoxExpJumpNextPage {
            get {
                return ResourceManager.GetString("BoxExpJumpNextPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorherigen Seite ähnelt.
        /// </summary>
        public static string BoxExpJumpPrevPage {
            get {
                return ResourceManager.GetString("BoxExpJumpPrevPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeile verschieben ähnelt.
        /// </summary>
        public static string BoxExpMoveRule {
            get {
                return ResourceManager.GetString("BoxExpMoveRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschiebt die ausgewählte Zeile einer Entscheidungstabelle in der Kreuz- oder Spaltenregion an die angegebene Position ähnelt.
        /// </summary>
        public static string BoxExpMoveRuleTT {
            get {
                return ResourceManager.GetString("BoxExpMoveRuleTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spaltenausdruck ändern ähnelt.
        /// </summary>
        public static string BoxExpSetType {
            get {
                return ResourceManager.GetString("BoxExpSetType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ändert den Typausdruck einer Spalte in einer Entscheidungstabelle ähnelt.
        /// </summary>
        public static string BoxExpSetTypeTT {
            get {
                return ResourceManager.GetString("BoxExpSetTypeTT", resourceCulture);
            }
        }
        
        public static string CSTblFrom {
            get {
                return ResourceManager.GetString("CSTblFrom", resourceCulture);
            }
        }
        
        public static string CSTblFromTT {
            get {
                return ResourceManager.GetString("CSTblFromTT", resourceCulture);
            }
        }
        
        public static string CSTblTo {
            get {
                return ResourceManager.GetString("CSTblTo", resourceCulture);
            }
        }
        
        public static string CSTblToTT {
            get {
                return ResourceManager.GetString("CSTblToTT", resourceCulture);
            }
        }
        
        public static string ChangeSet_Value_Create {
            get {
                return ResourceManager.GetString("ChangeSet_Value_Create", resourceCulture);
            }
        }
        
        public static string ChangeSet_Value_Delete {
            get {
                return ResourceManager.GetString("ChangeSet_Value_Delete", resourceCulture);
            }
        }
        
        public static string ChangeSet_Value_Exists {
            get {
                return ResourceManager.GetString("ChangeSet_Value_Exists", resourceCulture);
            }
        }
        
        public static string ChangeSet_Value_ExistsNot {
            get {
                return ResourceManager.GetString("ChangeSet_Value_ExistsNot", resourceCulture);
            }
        }
        
        public static string ChangeSet_Value_Modify {
            get {
                return ResourceManager.GetString("ChangeSet_Value_Modify", resourceCulture);
            }
        }
        
        public static string RemoveThis {
            get {
                return ResourceManager.GetString("RemoveThis", resourceCulture);
            }
        }
        
        public static string RemoveUnpinned {
            get {
                return ResourceManager.GetString("RemoveUnpinned", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string RepShutdown {
            get {
                return ResourceManager.GetString("RepShutdown", resourceCulture);
            }
        }
        
        public static string ShowRecoveryData {
            get {
                return ResourceManager.GetString("ShowRecoveryData", resourceCulture);
            }
        }
        
        public static string Specification2 {
            get {
                return ResourceManager.GetString("Specification2", resourceCulture);
            }
        }
        
        public static string Specification2TT {
            get {
                return ResourceManager.GetString("Specification2TT", resourceCulture);
            }
        }
        
        public static string TabStart {
            get {
                return ResourceManager.GetString("TabStart", resourceCulture);
            }
        }
    }
}
