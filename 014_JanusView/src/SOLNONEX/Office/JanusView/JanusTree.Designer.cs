namespace SOLNONEX.Office.JanusView
{
    partial class JanusTree
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GridEX = new Janus.Windows.GridEX.GridEX();
            this.JanusMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.GetEditContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GetShowChangesContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createBuildingBlockTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).BeginInit();
            this.JanusMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridEX
            // 
            this.GridEX.AllowDrop = true;
            this.GridEX.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GridEX.AlternatingColors = true;
            this.GridEX.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.AllCellsAndHeader;
            this.GridEX.ContextMenuStrip = this.JanusMenuStrip;
            this.GridEX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridEX.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GridEX.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFocusCellFormatStyle;
            this.GridEX.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.GridEX.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.GridEX.Location = new System.Drawing.Point(0, 0);
            this.GridEX.Name = "GridEX";
            this.GridEX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.GridEX.SelectedFormatStyle.BackColor = System.Drawing.Color.DarkGray;
            this.GridEX.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.Silver;
            this.GridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.GridEX.SelectOnExpand = false;
            this.GridEX.Size = new System.Drawing.Size(792, 536);
            this.GridEX.TabIndex = 0;
            this.GridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GridEX.ColumnVisibleChanging += new Janus.Windows.GridEX.ColumnActionCancelEventHandler(this.gridEX1_ColumnVisibleChanging);
            this.GridEX.LoadingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridEX1_LoadingRow);
            // 
            // JanusMenuStrip
            // 
            this.JanusMenuStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.Row;
            this.JanusMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GetEditContextMenuItem,
            this.GetShowChangesContextMenuItem,
            this.createBuildingBlockTemplateToolStripMenuItem});
            this.JanusMenuStrip.Name = "contextMenuStrip1";
            this.JanusMenuStrip.Size = new System.Drawing.Size(238, 70);
            this.JanusMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.JanusMenuStrip_Opening);
            // 
            // GetEditContextMenuItem
            // 
            this.GetEditContextMenuItem.Name = "GetEditContextMenuItem";
            this.GetEditContextMenuItem.Size = new System.Drawing.Size(237, 22);
            this.GetEditContextMenuItem.Text = "Edit";
            this.GetEditContextMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // GetShowChangesContextMenuItem
            // 
            this.GetShowChangesContextMenuItem.Name = "GetShowChangesContextMenuItem";
            this.GetShowChangesContextMenuItem.Size = new System.Drawing.Size(237, 22);
            this.GetShowChangesContextMenuItem.Text = "Show incoming changes";
            this.GetShowChangesContextMenuItem.Click += new System.EventHandler(this.showIncomingChangesToolStripMenuItem_Click);
            // 
            // createBuildingBlockTemplateToolStripMenuItem
            // 
            this.createBuildingBlockTemplateToolStripMenuItem.Name = "createBuildingBlockTemplateToolStripMenuItem";
            this.createBuildingBlockTemplateToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.createBuildingBlockTemplateToolStripMenuItem.Text = "Create building block template";
            this.createBuildingBlockTemplateToolStripMenuItem.Click += new System.EventHandler(this.createBuildingBlockTemplateToolStripMenuItem_Click);
            // 
            // JanusTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GridEX);
            this.Name = "JanusTree";
            this.Size = new System.Drawing.Size(792, 536);
            ((System.ComponentModel.ISupportInitialize)(this.GridEX)).EndInit();
            this.JanusMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip JanusMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem createBuildingBlockTemplateToolStripMenuItem;
    }
}
