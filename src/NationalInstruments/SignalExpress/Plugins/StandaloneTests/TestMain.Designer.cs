namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
    partial class TestMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.channelViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sharedVarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.designerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.myStepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameDlgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.channelViewToolStripMenuItem,
            this.sharedVarToolStripMenuItem,
            this.eventViewerToolStripMenuItem,
            this.viewersToolStripMenuItem,
            this.designerToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.myStepsToolStripMenuItem,
            this.rulesToolStripMenuItem,
            this.errorViewToolStripMenuItem,
            this.renameDlgToolStripMenuItem,
            this.testExcelToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 268);
            // 
            // channelViewToolStripMenuItem
            // 
            this.channelViewToolStripMenuItem.Name = "channelViewToolStripMenuItem";
            this.channelViewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.channelViewToolStripMenuItem.Text = "Channel View";
            this.channelViewToolStripMenuItem.Click += new System.EventHandler(this.channelViewToolStripMenuItem_Click);
            // 
            // sharedVarToolStripMenuItem
            // 
            this.sharedVarToolStripMenuItem.Name = "sharedVarToolStripMenuItem";
            this.sharedVarToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sharedVarToolStripMenuItem.Text = "Shared Var";
            this.sharedVarToolStripMenuItem.Click += new System.EventHandler(this.sharedVarToolStripMenuItem_Click);
            // 
            // eventViewerToolStripMenuItem
            // 
            this.eventViewerToolStripMenuItem.Name = "eventViewerToolStripMenuItem";
            this.eventViewerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.eventViewerToolStripMenuItem.Text = "Event Viewer";
            this.eventViewerToolStripMenuItem.Click += new System.EventHandler(this.eventViewerToolStripMenuItem_Click);
            // 
            // viewersToolStripMenuItem
            // 
            this.viewersToolStripMenuItem.Name = "viewersToolStripMenuItem";
            this.viewersToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.viewersToolStripMenuItem.Text = "Viewers";
            this.viewersToolStripMenuItem.Click += new System.EventHandler(this.viewersToolStripMenuItem_Click);
            // 
            // designerToolStripMenuItem
            // 
            this.designerToolStripMenuItem.Name = "designerToolStripMenuItem";
            this.designerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.designerToolStripMenuItem.Text = "Designer";
            this.designerToolStripMenuItem.Click += new System.EventHandler(this.designerToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // myStepsToolStripMenuItem
            // 
            this.myStepsToolStripMenuItem.Name = "myStepsToolStripMenuItem";
            this.myStepsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.myStepsToolStripMenuItem.Text = "My Steps";
            this.myStepsToolStripMenuItem.Click += new System.EventHandler(this.myStepsToolStripMenuItem_Click);
            // 
            // rulesToolStripMenuItem
            // 
            this.rulesToolStripMenuItem.Name = "rulesToolStripMenuItem";
            this.rulesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.rulesToolStripMenuItem.Text = "Rules";
            this.rulesToolStripMenuItem.Click += new System.EventHandler(this.rulesToolStripMenuItem_Click);
            // 
            // errorViewToolStripMenuItem
            // 
            this.errorViewToolStripMenuItem.Name = "errorViewToolStripMenuItem";
            this.errorViewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.errorViewToolStripMenuItem.Text = "Error View";
            this.errorViewToolStripMenuItem.Click += new System.EventHandler(this.errorViewToolStripMenuItem_Click);
            // 
            // renameDlgToolStripMenuItem
            // 
            this.renameDlgToolStripMenuItem.Name = "renameDlgToolStripMenuItem";
            this.renameDlgToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.renameDlgToolStripMenuItem.Text = "Rename Dlg";
            this.renameDlgToolStripMenuItem.Click += new System.EventHandler(this.renameDlgToolStripMenuItem_Click);
            // 
            // testExcelToolStripMenuItem
            // 
            this.testExcelToolStripMenuItem.Name = "testExcelToolStripMenuItem";
            this.testExcelToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.testExcelToolStripMenuItem.Text = "Test Excel";
            this.testExcelToolStripMenuItem.Click += new System.EventHandler(this.testExcelToolStripMenuItem_Click);
            // 
            // TestMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "TestMain";
            this.Text = "TestMain";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem channelViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sharedVarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eventViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem designerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem myStepsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameDlgToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testExcelToolStripMenuItem;
    }
}
