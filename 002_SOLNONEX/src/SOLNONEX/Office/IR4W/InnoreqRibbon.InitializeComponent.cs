/*
 * Builds the German-labelled requirements tab for Word documents. Every control is created through
 * the ribbon Factory, and each group's layout is suspended while its items, labels, images and
 * enabled states are set. Click, text-change and dialog-launcher events are wired to this class's
 * handlers, then the tab is added and the layouts are resumed. The groups group1 and group2 also
 * start hidden, as do both labels in group1. A nested comparer orders table element nodes by where
 * their UUIDs appear in a given list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using RenmeNia.Windows;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.Editor;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.IR4W.Windows;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.TreeListView;
using RenmeNia.Util;
using SOLNONEX.Office.Shared.ApplicationLog;

namespace SOLNONEX.Office.IR4W
{
    public partial class InnoreqRibbon : RibbonBase
    {
        #region Properties

        /// <summary>
        /// Contains the ribbon button to login on the Aras Innovator Server
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonLogin;

        /// <summary>
        /// Contains the ribbon button to configure the AddIns settings
        /// </summary>
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonRibbonEinstellungen;

        /// <summary>
        /// Its label is a single space.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonLabel label3;

        /// <summary>
        /// Contains the gallery for the requirements templates
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGallery galleryBBT;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The tab starts hidden, and the insert buttons, template combo box and settings button
        /// start disabled, so other code must enable them before use.
        /// </summary>
        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher dialogLauncherBearbeiten = this.Factory.CreateRibbonDialogLauncher();
            Microsoft.Office.Tools.Ribbon.RibbonDialogLauncher dialogLauncherModell = this.Factory.CreateRibbonDialogLauncher();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnoreqRibbon));
            this.tabFeatures = this.Factory.CreateRibbonTab();
            this.groupEinfügen = this.Factory.CreateRibbonGroup();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.label3 = this.Factory.CreateRibbonLabel();
            this.groupBearbeiten = this.Factory.CreateRibbonGroup();
            this.separator3 = this.Factory.CreateRibbonSeparator();
            this.groupModell = this.Factory.CreateRibbonGroup();
            this.groupKonfigurieren = this.Factory.CreateRibbonGroup();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.label1 = this.Factory.CreateRibbonLabel();
            this.label2 = this.Factory.CreateRibbonLabel();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.comboBoxRibbonNewReqTemplate = this.Factory.CreateRibbonComboBox();
            this.buttonAsName = this.Factory.CreateRibbonToggleButton();
            this.buttonAsText = this.Factory.CreateRibbonToggleButton();
            this.buttonRibbonNewReqBrotherAfter = this.Factory.CreateRibbonButton();
            this.buttonRibbonNewReqBrotherBefore = this.Factory.CreateRibbonButton();
            this.buttonRibbonNewReqChild = this.Factory.CreateRibbonButton();
            this.comboBoxRibbonTemplate = this.Factory.CreateRibbonComboBox();
            this.buttonRibbonArrangeByTitle = this.Factory.CreateRibbonButton();
            this.buttonRibbonConvertOffline = this.Factory.CreateRibbonButton();
            this.buttonRibbonDeleteRequirement = this.Factory.CreateRibbonButton();
            this.buttonRibbonSynchronizeRequirements = this.Factory.CreateRibbonButton();
            this.buttonRibbonLogin = this.Factory.CreateRibbonButton();
            this.buttonAnchor = this.Factory.CreateRibbonButton();
            this.buttonRibbonRefreshStatus = this.Factory.CreateRibbonButton();
            this.buttonRibbonCreateTemplate = this.Factory.CreateRibbonButton();
            this.buttonRibbonEditTemplate = this.Factory.CreateRibbonButton();
            this.buttonRibbonEinstellungen = this.Factory.CreateRibbonButton();
            this.galleryBBT = this.Factory.CreateRibbonGallery();
            this.tabFeatures.SuspendLayout();
            this.groupEinfügen.SuspendLayout();
            this.groupBearbeiten.SuspendLayout();
            this.groupModell.SuspendLayout();
            this.groupKonfigurieren.SuspendLayout();
            this.group1.SuspendLayout();
            this.group2.SuspendLayout();
            // 
            // tabFeatures
            // 
            this.tabFeatures.Groups.Add(this.groupEinfügen);
            this.tabFeatures.Groups.Add(this.groupBearbeiten);
            this.tabFeatures.Groups.Add(this.groupModell);
            this.tabFeatures.Groups.Add(this.groupKonfigurieren);
            this.tabFeatures.Groups.Add(this.group1);
            this.tabFeatures.Groups.Add(this.group2);
            this.tabFeatures.Label = "Anforderungen";
            this.tabFeatures.Name = "tabFeatures";
            this.tabFeatures.Visible = false;
            // 
            // groupEinfügen
            // 
            this.groupEinfügen.Items.Add(this.comboBoxRibbonNewReqTemplate);
            this.groupEinfügen.Items.Add(this.buttonAsName);
            this.groupEinfügen.Items.Add(this.buttonAsText);
            this.groupEinfügen.Items.Add(this.separator2);
            this.groupEinfügen.Items.Add(this.buttonRibbonNewReqBrotherAfter);
            this.groupEinfügen.Items.Add(this.buttonRibbonNewReqBrotherBefore);
            this.groupEinfügen.Items.Add(this.buttonRibbonNewReqChild);
            this.groupEinfügen.Items.Add(this.label3);
            this.groupEinfügen.Label = "Einfügen";
            this.groupEinfügen.Name = "groupEinfügen";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // label3
            // 
            this.label3.Label = " ";
            this.label3.Name = "label3";
            // 
            // groupBearbeiten
            // 
            this.groupBearbeiten.DialogLauncher = dialogLauncherBearbeiten;
            this.groupBearbeiten.Items.Add(this.comboBoxRibbonTemplate);
            this.groupBearbeiten.Items.Add(this.buttonRibbonArrangeByTitle);
            this.groupBearbeiten.Items.Add(this.buttonRibbonConvertOffline);
            this.groupBearbeiten.Items.Add(this.separator3);
            this.groupBearbeiten.Items.Add(this.buttonRibbonDeleteRequirement);
            this.groupBearbeiten.Label = "Bearbeiten";
            this.groupBearbeiten.Name = "groupBearbeiten";
            this.groupBearbeiten.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.groupBearbeiten_DialogLauncherClick);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            // 
            // groupModell
            // 
            this.groupModell.DialogLauncher = dialogLauncherModell;
            this.groupModell.Items.Add(this.buttonRibbonSynchronizeRequirements);
            this.groupModell.Items.Add(this.buttonRibbonLogin);
            this.groupModell.Items.Add(this.buttonAnchor);
            this.groupModell.Items.Add(this.buttonRibbonRefreshStatus);
            this.groupModell.Label = "Modell";
            this.groupModell.Name = "groupModell";
            this.groupModell.DialogLauncherClick += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.groupModell_DialogLauncherClick);
            // 
            // groupKonfigurieren
            // 
            this.groupKonfigurieren.Items.Add(this.buttonRibbonCreateTemplate);
            this.groupKonfigurieren.Items.Add(this.buttonRibbonEditTemplate);
            this.groupKonfigurieren.Items.Add(this.buttonRibbonEinstellungen);
            this.groupKonfigurieren.Label = "Konfigurieren";
            this.groupKonfigurieren.Name = "groupKonfigurieren";
            // 
            // group1
            // 
            this.group1.Items.Add(this.label1);
            this.group1.Items.Add(this.label2);
            this.group1.Label = "group1";
            this.group1.Name = "group1";
            this.group1.Visible = false;
            // 
            // label1
            // 
            this.label1.Label = "Not dragging";
            this.label1.Name = "label1";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Label = "Not dragging";
            this.label2.Name = "label2";
            this.label2.Visible = false;
            // 
            // group2
            // 
            this.group2.Items.Add(this.galleryBBT);
            this.group2.Label = "Gallery";
            this.group2.Name = "group2";
            this.group2.Visible = false;
            // 
            // comboBoxRibbonNewReqTemplate
            // 
            this.comboBoxRibbonNewReqTemplate.Enabled = false;
            this.comboBoxRibbonNewReqTemplate.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Template;
            this.comboBoxRibbonNewReqTemplate.Label = "Verwende Schablone";
            this.comboBoxRibbonNewReqTemplate.Name = "comboBoxRibbonNewReqTemplate";
            this.comboBoxRibbonNewReqTemplate.ScreenTip = "Verwende Anforderungsschablone";
            this.comboBoxRibbonNewReqTemplate.ShowImage = true;
            this.comboBoxRibbonNewReqTemplate.ShowLabel = false;
            this.comboBoxRibbonNewReqTemplate.Text = "Verwende Schablone";
            this.comboBoxRibbonNewReqTemplate.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.comboBoxRibbonNewReqTemplate_TextChanged);
            // 
            // buttonAsName
            // 
            this.buttonAsName.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.InsertAsName;
            this.buttonAsName.Label = "Als Anforderungsname";
            this.buttonAsName.Name = "buttonAsName";
            this.buttonAsName.ShowImage = true;
            this.buttonAsName.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonAsName_Click);
            // 
            // buttonAsText
            // 
            this.buttonAsText.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.InsertAsText;
            this.buttonAsText.Label = "Als Anforderungstext";
            this.buttonAsText.Name = "buttonAsText";
            this.buttonAsText.ShowImage = true;
            this.buttonAsText.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonAsText_Click);
            // 
            // buttonRibbonNewReqBrotherAfter
            // 
            this.buttonRibbonNewReqBrotherAfter.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonRibbonNewReqBrotherAfter.Enabled = false;
            this.buttonRibbonNewReqBrotherAfter.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.InsertAfter32;
            this.buttonRibbonNewReqBrotherAfter.Label = "Danach";
            this.buttonRibbonNewReqBrotherAfter.Name = "buttonRibbonNewReqBrotherAfter";
            this.buttonRibbonNewReqBrotherAfter.ShowImage = true;
            this.buttonRibbonNewReqBrotherAfter.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonNewReqBrotherAfter_Click);
            // 
            // buttonRibbonNewReqBrotherBefore
            // 
            this.buttonRibbonNewReqBrotherBefore.Enabled = false;
            this.buttonRibbonNewReqBrotherBefore.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.InsertBefore;
            this.buttonRibbonNewReqBrotherBefore.Label = "Davor";
            this.buttonRibbonNewReqBrotherBefore.Name = "buttonRibbonNewReqBrotherBefore";
            this.buttonRibbonNewReqBrotherBefore.ShowImage = true;
            this.buttonRibbonNewReqBrotherBefore.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonNewReqBrotherBefore_Click);
            // 
            // buttonRibbonNewReqChild
            // 
            this.buttonRibbonNewReqChild.Enabled = false;
            this.buttonRibbonNewReqChild.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.InsertWithin;
            this.buttonRibbonNewReqChild.Label = "Darunter";
            this.buttonRibbonNewReqChild.Name = "buttonRibbonNewReqChild";
            this.buttonRibbonNewReqChild.ShowImage = true;
            this.buttonRibbonNewReqChild.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonNewReqChild_Click);
            // 
            // comboBoxRibbonTemplate
            // 
            this.comboBoxRibbonTemplate.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Template;
            this.comboBoxRibbonTemplate.Label = "Zugewiesene Schablone";
            this.comboBoxRibbonTemplate.Name = "comboBoxRibbonTemplate";
            this.comboBoxRibbonTemplate.ShowImage = true;
            this.comboBoxRibbonTemplate.SizeString = "Innovator for Word";
            this.comboBoxRibbonTemplate.Text = null;
            this.comboBoxRibbonTemplate.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.comboBoxRibbonTemplate_TextChanged);
            // 
            // buttonRibbonArrangeByTitle
            // 
            this.buttonRibbonArrangeByTitle.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.SortAdapt;
            this.buttonRibbonArrangeByTitle.Label = "Strukturgleichheit herstellen";
            this.buttonRibbonArrangeByTitle.Name = "buttonRibbonArrangeByTitle";
            this.buttonRibbonArrangeByTitle.ShowImage = true;
            this.buttonRibbonArrangeByTitle.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonArrangeByTitle_Click);
            // 
            // buttonRibbonConvertOffline
            // 
            this.buttonRibbonConvertOffline.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.BulkConvert;
            this.buttonRibbonConvertOffline.Label = "Offline-Anforderungen massenweise umwandeln";
            this.buttonRibbonConvertOffline.Name = "buttonRibbonConvertOffline";
            this.buttonRibbonConvertOffline.ShowImage = true;
            this.buttonRibbonConvertOffline.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonConvertOffline_Click);
            // 
            // buttonRibbonDeleteRequirement
            // 
            this.buttonRibbonDeleteRequirement.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonRibbonDeleteRequirement.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.RequirementDelete32;
            this.buttonRibbonDeleteRequirement.Label = "Anforderung löschen";
            this.buttonRibbonDeleteRequirement.Name = "buttonRibbonDeleteRequirement";
            this.buttonRibbonDeleteRequirement.ShowImage = true;
            this.buttonRibbonDeleteRequirement.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonDeleteRequirement_Click);
            // 
            // buttonRibbonSynchronizeRequirements
            // 
            this.buttonRibbonSynchronizeRequirements.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonRibbonSynchronizeRequirements.Image = ((System.Drawing.Image)(resources.GetObject("buttonRibbonSynchronizeRequirements.Image")));
            this.buttonRibbonSynchronizeRequirements.Label = "Synchronisieren";
            this.buttonRibbonSynchronizeRequirements.Name = "buttonRibbonSynchronizeRequirements";
            this.buttonRibbonSynchronizeRequirements.ShowImage = true;
            this.buttonRibbonSynchronizeRequirements.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonSynchronizeRequirements_Click);
            // 
            // buttonRibbonLogin
            // 
            this.buttonRibbonLogin.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Login16;
            this.buttonRibbonLogin.Label = "Verbinden";
            this.buttonRibbonLogin.Name = "buttonRibbonLogin";
            this.buttonRibbonLogin.ShowImage = true;
            this.buttonRibbonLogin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonLogin_Click);
            // 
            // buttonAnchor
            // 
            this.buttonAnchor.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Anchor1;
            this.buttonAnchor.Label = "Anker definieren";
            this.buttonAnchor.Name = "buttonAnchor";
            this.buttonAnchor.ShowImage = true;
            this.buttonAnchor.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonAnchor_Click);
            // 
            // buttonRibbonRefreshStatus
            // 
            this.buttonRibbonRefreshStatus.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Refresh;
            this.buttonRibbonRefreshStatus.Label = "Aktualisieren";
            this.buttonRibbonRefreshStatus.Name = "buttonRibbonRefreshStatus";
            this.buttonRibbonRefreshStatus.ShowImage = true;
            this.buttonRibbonRefreshStatus.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonRefreshStatus_Click);
            // 
            // buttonRibbonCreateTemplate
            // 
            this.buttonRibbonCreateTemplate.Enabled = false;
            this.buttonRibbonCreateTemplate.Image = SOLNONEX.Office.IR4W.Properties.Resources.TemplateNew;
            this.buttonRibbonCreateTemplate.Label = " Anforderungsschablone erstellen";
            this.buttonRibbonCreateTemplate.Name = "buttonRibbonCreateTemplate";
            this.buttonRibbonCreateTemplate.ShowImage = true;
            this.buttonRibbonCreateTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonCreateTemplate_Click);
            // 
            // buttonRibbonEditTemplate
            // 
            this.buttonRibbonEditTemplate.Enabled = false;
            this.buttonRibbonEditTemplate.Image = SOLNONEX.Office.IR4W.Properties.Resources.TemplateEdit;
            this.buttonRibbonEditTemplate.KeyTip = "Y";
            this.buttonRibbonEditTemplate.Label = " Anforderungsschablone bearbeiten";
            this.buttonRibbonEditTemplate.Name = "buttonRibbonEditTemplate";
            this.buttonRibbonEditTemplate.ShowImage = true;
            this.buttonRibbonEditTemplate.SuperTip = "Nicht implementiert";
            this.buttonRibbonEditTemplate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonEditTemplate_Click);
            // 
            // buttonRibbonEinstellungen
            // 
            this.buttonRibbonEinstellungen.Enabled = false;
            this.buttonRibbonEinstellungen.Image = global::SOLNONEX.Office.IR4W.Properties.Resources.Settings;
            this.buttonRibbonEinstellungen.Label = "Einstellungen ändern";
            this.buttonRibbonEinstellungen.Name = "buttonRibbonEinstellungen";
            this.buttonRibbonEinstellungen.ShowImage = true;
            this.buttonRibbonEinstellungen.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRibbonEinstellungen_Click);
            // 
            // galleryBBT
            // 
            this.galleryBBT.ColumnCount = 1;
            this.galleryBBT.Image = SOLNONEX.Office.IR4W.Properties.Resources.Template;
            this.galleryBBT.Label = "                    ";
            this.galleryBBT.Name = "galleryBBT";
            this.galleryBBT.RowCount = 4;
            this.galleryBBT.ShowImage = true;
            this.galleryBBT.ShowItemLabel = false;
            this.galleryBBT.ShowItemSelection = true;
            this.galleryBBT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.gallery1_Click);
            // 
            // InnoreqRibbon
            // 
            this.Name = "InnoreqRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tabFeatures);
            this.tabFeatures.ResumeLayout(false);
            this.tabFeatures.PerformLayout();
            this.groupEinfügen.ResumeLayout(false);
            this.groupEinfügen.PerformLayout();
            this.groupBearbeiten.ResumeLayout(false);
            this.groupBearbeiten.PerformLayout();
            this.groupModell.ResumeLayout(false);
            this.groupModell.PerformLayout();
            this.groupKonfigurieren.ResumeLayout(false);
            this.groupKonfigurieren.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
        }
        #endregion Component Designer generated code

        private partial class UuidOrderComparer : IComparer<ITableElementNode>
        {
            /// <summary>
            /// The list is kept by reference, not copied, so later changes to it change the
            /// ordering.
            /// </summary>
            public UuidOrderComparer(List<string> sorted)
            {
                // sortedL is the only state that Compare reads.
                sortedL = sorted;
            }

            /// <summary>
            /// Orders nodes by the position of their element UUID in the list given to the
            /// constructor. A UUID missing from the list has index -1, so it sorts before every
            /// listed one, and any two missing UUIDs compare as equal.
            /// </summary>
            public int Compare(ITableElementNode x, ITableElementNode Y)
            {
                // Each comparison runs List.IndexOf, a linear search, up to four times, so sorting
                // against a long UUID list costs that many scans per pair.
                if (sortedL.IndexOf(x.Element.UUID) == sortedL.IndexOf(Y.Element.UUID))
                {
                    // Both nodes share one position, which includes the case where both UUIDs are
                    // absent from the list.
                    return 0;
                }
                // With the list ["a","b"], if x has UUID "b" (index 1) and Y has "a" (index 0),
                // this returns 1 and x sorts after Y.
                if (sortedL.IndexOf(x.Element.UUID) > sortedL.IndexOf(Y.Element.UUID))
                {
                    return 1;
                }
                // Reached only when x's index is lower than Y's, including when x's UUID is
                // missing and has index -1.
                return -1;
            }
        }
    }
}
