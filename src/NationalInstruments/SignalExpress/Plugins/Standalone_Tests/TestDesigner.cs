/*
 * A test form that hosts a visual designer with its property view and toolbox, all working on one
 * task taken from the TaskManager. OnLoad builds a "Create Signal" block on that task:
 * programmatic parameters, sub and grouped parameters, and two outputs. It then docks the designer
 * on the left and the property view and toolbox on the right. Each parameter's Bind event attaches
 * bound data and a ValueChanged handler. Numeric changes set m_Offset, which a 500 ms timer adds
 * to random values it writes into the RMS output. Toolbar clicks call into m_DesignerView, so they
 * rely on OnLoad having run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Designer;
using Infragistics.Win.UltraWinDock;

namespace NationalInstruments.SignalExpress.Plugins.Standalone_Tests
{
    public class TestDesigner : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Task number used by TaskManager.GetTask, Toolbox.Init and DesignerView.Init, so all
        /// three work against the same task.
        /// </summary>
        private const long m_TaskNum = 3;

        private Infragistics.Win.UltraWinDock.UltraDockManager m_DockMgr;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel TestDesigner_Fill_Panel;
        private Infragistics.Win.UltraWinDock.AutoHideControl _TestDesignerAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TestDesignerUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TestDesignerUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TestDesignerUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _TestDesignerUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TestDesigner_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_ToolbarMgr;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TestDesigner_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TestDesigner_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TestDesigner_Toolbars_Dock_Area_Bottom;
        private TextBox m_TextBox;
        private WindowDockingArea windowDockingArea1;
        private DockableWindow dockableWindow1;

        private EnumObject m_Object;
        private DesignerView m_DesignerView;
        private mxwPropertyGrid m_PropertyGrid;
        private PropertyView m_PropertyView;
        private Toolbox m_Toolbox;
        /// <summary>
        /// Bytes from the last Save click, handed back to Deserialize on Load; the snapshot lives
        /// only in memory and stays null until Save is clicked.
        /// </summary>
        private byte[] m_SavedBytes;
        private Timer m_Timer;
        private mxwTask m_Task;
        /// <summary>
        /// Last numeric value reported by a bound parameter; each timer tick adds it to a random
        /// value in [0, 1).
        /// </summary>
        private double m_Offset;

        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// The dock and toolbar managers were created with this.components, so disposing the
        /// container releases them along with the form.
        /// </summary>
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
        /// BeginInit/SuspendLayout calls bracket the property setup so the managers and docking
        /// areas apply their settings together at the matching EndInit/ResumeLayout calls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedTop, new System.Guid("0aa8ae4f-3c02-4461-894e-1f3630bed9fe"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("be05ae4f-a1b1-4d49-a260-60bda40fac45"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("0aa8ae4f-3c02-4461-894e-1f3630bed9fe"), -1);
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Design");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Build");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Design");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Load");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            this.m_TextBox = new System.Windows.Forms.TextBox();
            this.m_DockMgr = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._TestDesignerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TestDesignerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TestDesignerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TestDesignerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._TestDesignerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.TestDesigner_Fill_Panel = new System.Windows.Forms.Panel();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this._TestDesigner_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.m_ToolbarMgr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._TestDesigner_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TestDesigner_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TestDesigner_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).BeginInit();
            this.SuspendLayout();
            // 
            // m_TextBox
            // 
            this.m_TextBox.Location = new System.Drawing.Point(0, 18);
            this.m_TextBox.Multiline = true;
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.Size = new System.Drawing.Size(482, 77);
            this.m_TextBox.TabIndex = 0;
            dockableControlPane1.Control = this.m_TextBox;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(48, 97, 227, 194);
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockableControlPane1.Text = "textBox1";
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane1.Size = new System.Drawing.Size(482, 95);
            this.m_DockMgr.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.m_DockMgr.HostControl = this;
            // 
            // _TestDesignerUnpinnedTabAreaLeft
            // 
            this._TestDesignerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._TestDesignerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TestDesignerUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 21);
            this._TestDesignerUnpinnedTabAreaLeft.Name = "_TestDesignerUnpinnedTabAreaLeft";
            this._TestDesignerUnpinnedTabAreaLeft.Owner = this.m_DockMgr;
            this._TestDesignerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 388);
            this._TestDesignerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _TestDesignerUnpinnedTabAreaRight
            // 
            this._TestDesignerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._TestDesignerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TestDesignerUnpinnedTabAreaRight.Location = new System.Drawing.Point(482, 21);
            this._TestDesignerUnpinnedTabAreaRight.Name = "_TestDesignerUnpinnedTabAreaRight";
            this._TestDesignerUnpinnedTabAreaRight.Owner = this.m_DockMgr;
            this._TestDesignerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 388);
            this._TestDesignerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _TestDesignerUnpinnedTabAreaTop
            // 
            this._TestDesignerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._TestDesignerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TestDesignerUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 21);
            this._TestDesignerUnpinnedTabAreaTop.Name = "_TestDesignerUnpinnedTabAreaTop";
            this._TestDesignerUnpinnedTabAreaTop.Owner = this.m_DockMgr;
            this._TestDesignerUnpinnedTabAreaTop.Size = new System.Drawing.Size(482, 0);
            this._TestDesignerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _TestDesignerUnpinnedTabAreaBottom
            // 
            this._TestDesignerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._TestDesignerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TestDesignerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 409);
            this._TestDesignerUnpinnedTabAreaBottom.Name = "_TestDesignerUnpinnedTabAreaBottom";
            this._TestDesignerUnpinnedTabAreaBottom.Owner = this.m_DockMgr;
            this._TestDesignerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(482, 0);
            this._TestDesignerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _TestDesignerAutoHideControl
            // 
            this._TestDesignerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TestDesignerAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._TestDesignerAutoHideControl.Name = "_TestDesignerAutoHideControl";
            this._TestDesignerAutoHideControl.Owner = this.m_DockMgr;
            this._TestDesignerAutoHideControl.Size = new System.Drawing.Size(0, 0);
            this._TestDesignerAutoHideControl.TabIndex = 4;
            // 
            // TestDesigner_Fill_Panel
            // 
            this.TestDesigner_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.TestDesigner_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TestDesigner_Fill_Panel.Location = new System.Drawing.Point(0, 121);
            this.TestDesigner_Fill_Panel.Name = "TestDesigner_Fill_Panel";
            this.TestDesigner_Fill_Panel.Size = new System.Drawing.Size(482, 288);
            this.TestDesigner_Fill_Panel.TabIndex = 5;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Top;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea1.Location = new System.Drawing.Point(0, 21);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.m_DockMgr;
            this.windowDockingArea1.Size = new System.Drawing.Size(482, 100);
            this.windowDockingArea1.TabIndex = 10;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.m_TextBox);
            this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.m_DockMgr;
            this.dockableWindow1.Size = new System.Drawing.Size(482, 95);
            this.dockableWindow1.TabIndex = 15;
            // 
            // _TestDesigner_Toolbars_Dock_Area_Left
            // 
            this._TestDesigner_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TestDesigner_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._TestDesigner_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._TestDesigner_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TestDesigner_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 21);
            this._TestDesigner_Toolbars_Dock_Area_Left.Name = "_TestDesigner_Toolbars_Dock_Area_Left";
            this._TestDesigner_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 388);
            this._TestDesigner_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // m_ToolbarMgr
            // 
            this.m_ToolbarMgr.DesignerFlags = 1;
            this.m_ToolbarMgr.DockWithinContainer = this;
            this.m_ToolbarMgr.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2});
            ultraToolbar1.Text = "UltraToolbar1";
            this.m_ToolbarMgr.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            popupMenuTool3.SharedProps.Caption = "File";
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5});
            buttonTool6.SharedProps.Caption = "Code";
            buttonTool7.SharedProps.Caption = "Build";
            buttonTool8.SharedProps.Caption = "Run";
            buttonTool9.SharedProps.Caption = "Design";
            buttonTool10.SharedProps.Caption = "Save";
            buttonTool11.SharedProps.Caption = "Load";
            popupMenuTool4.SharedProps.Caption = "Edit";
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12,
            buttonTool13});
            buttonTool14.SharedProps.Caption = "Undo";
            buttonTool15.SharedProps.Caption = "Redo";
            this.m_ToolbarMgr.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool3,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            popupMenuTool4,
            buttonTool14,
            buttonTool15});
            this.m_ToolbarMgr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_ToolbarMgr_ToolClick);
            // 
            // _TestDesigner_Toolbars_Dock_Area_Right
            // 
            this._TestDesigner_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TestDesigner_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._TestDesigner_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._TestDesigner_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TestDesigner_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(482, 21);
            this._TestDesigner_Toolbars_Dock_Area_Right.Name = "_TestDesigner_Toolbars_Dock_Area_Right";
            this._TestDesigner_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 388);
            this._TestDesigner_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _TestDesigner_Toolbars_Dock_Area_Top
            // 
            this._TestDesigner_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TestDesigner_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._TestDesigner_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._TestDesigner_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TestDesigner_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._TestDesigner_Toolbars_Dock_Area_Top.Name = "_TestDesigner_Toolbars_Dock_Area_Top";
            this._TestDesigner_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(482, 21);
            this._TestDesigner_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _TestDesigner_Toolbars_Dock_Area_Bottom
            // 
            this._TestDesigner_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TestDesigner_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._TestDesigner_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._TestDesigner_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TestDesigner_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 409);
            this._TestDesigner_Toolbars_Dock_Area_Bottom.Name = "_TestDesigner_Toolbars_Dock_Area_Bottom";
            this._TestDesigner_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(482, 0);
            this._TestDesigner_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // TestDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 409);
            this.Controls.Add(this._TestDesignerAutoHideControl);
            this.Controls.Add(this.TestDesigner_Fill_Panel);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._TestDesignerUnpinnedTabAreaTop);
            this.Controls.Add(this._TestDesignerUnpinnedTabAreaBottom);
            this.Controls.Add(this._TestDesignerUnpinnedTabAreaLeft);
            this.Controls.Add(this._TestDesignerUnpinnedTabAreaRight);
            this.Controls.Add(this._TestDesigner_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._TestDesigner_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._TestDesigner_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._TestDesigner_Toolbars_Dock_Area_Bottom);
            this.Name = "TestDesigner";
            this.Text = "TestDesigner";
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.dockableWindow1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        public TestDesigner()
        {
            InitializeComponent();
            // These dock manager styles are applied after the generated setup, so they take effect
            // for the panes docked later in OnLoad.
            this.m_DockMgr.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.FillContainer;
            this.m_DockMgr.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2005;
            this.m_DockMgr.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.LayeredWindowWithIndicators;
        }

        #endregion Constructors

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.WindowState = FormWindowState.Maximized;

            m_Task = TaskManager.Manager.GetTask(m_TaskNum);

            m_PropertyGrid = new mxwPropertyGrid();
            m_PropertyGrid.Init(m_Task);

            // Registers the grid under the PropertyGrid type in the task's service container, so
            // code that asks the task for that service gets this instance.
            m_Task.ServiceContainer.AddService(typeof(PropertyGrid), m_PropertyGrid);

            m_PropertyView = new PropertyView();
            m_PropertyView.Init(m_Task.Unknown);

            // Add a new block with parameters.
            mxwBlock newBlock = m_Task.GetBlock(12, "Create Signal", new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"), Guid.NewGuid(), 12);

            // param2 first holds the Samples parameter and later is reassigned to the grouped
            // child parameter.
            mxwProgrammaticParameter param0, param1, param2;
            newBlock.TryCreatePP(13,
                "Amplitude",
                "_Amplitude",
                null,
                Helpers.g_LVDoubleType,
                Guid.NewGuid(),
                -1,
                out param0);

            // The Bind handler runs per parameter and creates data of the matching type for it.
            param0.Bind += new EventHandler(param_Bind);
            param0.CanUseInOI = true;

            newBlock.TryCreatePP(14,
                "Samples",
                "_Samples",
                null,
                Helpers.g_LVDoubleType,
                Guid.NewGuid(),
                -1,
                out param2);

            param2.Bind += new EventHandler(param_Bind);
            param2.CanUseInOI = true;

            mxwProgrammaticParameter p3;
            newBlock.TryCreatePP(15,
                "Enable",
                "_Enable",
                null,
                Helpers.g_LVBooleanType,
                Guid.NewGuid(),
                -1,
                out p3);

            p3.Bind += new EventHandler(param_Bind);
            p3.CanUseInOI = true;

            mxwProgrammaticParameter p4;
            newBlock.TryCreatePP(16,
                "Signal Type",
                "_SignalType",
                null,
                Helpers.g_LVEnumType,
                Guid.NewGuid(),
                -1,
                out p4);

            p4.Bind += new EventHandler(param_Bind);

            // StringVals lists the enum's choices, and Value selects one of them by its text.
            p4.StringVals = new string[5] { "Sine Wave", "Square Wave", "Triangle Wave", "Sawtooth Wave", "DC Signal" };
            p4.Value = "Triangle Wave";
            p4.CanUseInOI = true;

            // Only these four are added to the block's top-level Parameters; the channel
            // parameters below hang off param0 instead.
            newBlock.Parameters.Add(param0);
            newBlock.Parameters.Add(param2);
            newBlock.Parameters.Add(p3);
            newBlock.Parameters.Add(p4);

            // Add Sub Params and Grouped Params
            newBlock.TryCreatePP(16,
                "ch1_Amplitude",
                "ch1_Amplitude",
                null,
                Helpers.g_LVDoubleType,
                Guid.NewGuid(),
                -1,
                out param1);

            param1.Bind += new EventHandler(param_Bind);
            // ch1_Amplitude goes into param0's SubParameters, while the next one goes into its
            // GroupedParameters.
            param0.SubParameters.Add(param1);
            param0.CanUseInOI = true;

            newBlock.TryCreatePP(16,
                "ch1_child_Amplitude",
                "ch1_child_Amplitude",
                null,
                Helpers.g_LVDoubleType,
                Guid.NewGuid(),
                -1,
                out param2);

            param0.GroupedParameters.Add(param2);
            param2.Bind += new EventHandler(param_Bind);
            param0.CanUseInOI = true;

            // Create output data
            mxwData wave = newBlock.GetData(
                51,
                "sine wave",
                Helpers.g_LVWaveformType,
                new Guid("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE1}"),
                0);

            // This double-typed output later becomes the timer's Tag and receives the random
            // values.
            mxwData rms = newBlock.GetData(
                51,
                "RMS",
                Helpers.g_LVDoubleType,
                new Guid("{8AA0DDA0-29F0-4e07-B96C-069EC7A9CBE0}"),
                0);

            newBlock.Outputs.Add(wave);
            newBlock.Outputs.Add(rms);

            // The block is added to the task before the toolbox and designer view are initialized
            // with the same task number.
            m_Task.Blocks.Add(newBlock);

            // Fire up the designer and toolbox
            m_Toolbox = new Toolbox();
            m_Toolbox.Init(m_TaskNum);

            m_DesignerView = new DesignerView();
            m_DesignerView.Dock = DockStyle.Fill;
            m_DesignerView.TitleChanged += new EventHandler(m_DesignerView_TitleChanged);

            DockAreaPane dap1 = m_DockMgr.DockControls(new Control[] { m_DesignerView }, Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft,
                    Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup);

            // Size is a value type, so it is copied, its Width changed, and the copy assigned
            // back; writing dap1.Size.Width directly would not compile.
            Size s = dap1.Size;
            s.Width = 600;
            dap1.Size = s;

            // The property view and toolbox share one tab group docked on the right, sized to 250
            // pixels wide.
            DockAreaPane dap2 = m_DockMgr.DockControls(new Control[] { m_PropertyView, m_Toolbox },
                    Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup);

            s = dap2.Size;
            s.Width = 250;
            dap2.Size = s;

            m_DesignerView.Init(m_TaskNum);

            // Fires every 500 ms. The Tag carries the RMS data object to the tick handler.
            m_Timer = new Timer();
            m_Timer.Interval = 500;
            m_Timer.Start();
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Tag = rms;
        }

        /// <summary>
        /// Mirrors the designer view's title in the form caption.
        /// </summary>
        void m_DesignerView_TitleChanged(object sender, EventArgs e)
        {
            this.Text = m_DesignerView.Title;
        }

        /// <summary>
        /// Chooses the kind of bound data from the parameter's type: double, boolean or enum, each
        /// with its own name. A parameter of another type gets no bound data, but it still gets the
        /// ValueChanged subscription.
        /// </summary>
        private void param_Bind(object sender, EventArgs e)
        {
            mxwProgrammaticParameter newPP = sender as mxwProgrammaticParameter;

            if (newPP.Type == Helpers.g_LVDoubleType)
            {
                m_Task.GetBoundData(
                 75,
                 "Temp dbl Data",
                 Helpers.g_LVDoubleType,
                 Guid.NewGuid(),
                 0,
                 newPP);
            }
            else if (newPP.Type == Helpers.g_LVBooleanType)
            {
                m_Task.GetBoundData(
                    76,
                    "Temp bool Data",
                    Helpers.g_LVBooleanType,
                    Guid.NewGuid(),
                    0,
                    newPP);
            }
            else if (newPP.Type == Helpers.g_LVEnumType)
            {
                m_Task.GetBoundData(
                    77,
                    "temp enum data",
                    Helpers.g_LVEnumType,
                    Guid.NewGuid(),
                    0,
                    newPP);
            }
            newPP.ValueChanged += new EventHandler(newData_ValueChanged);
        }

        /// <summary>
        /// Only numeric senders change m_Offset; a boolean or other sender leaves it as it was.
        /// </summary>
        private void newData_ValueChanged(object sender, EventArgs e)
        {
            mxwNumericData pp = sender as mxwNumericData;
            mxwBooleanData bData = sender as mxwBooleanData;
            if (pp != null)
            {
                m_Offset = pp.NumericValue;
            }
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            mxwNumericData bData = m_Timer.Tag as mxwNumericData;
            Random rand = new Random();
            // NextDouble returns a value in [0, 1). With m_Offset at 2.5, each tick writes a value
            // between 2.5 and just under 3.5.
            bData.Value = rand.NextDouble()+m_Offset;
        }

        #endregion Protected Methods

        /// <summary>
        /// Dispatches on the tool key set in InitializeComponent. "Build" has no case of its own
        /// and falls to default, doing nothing.
        /// </summary>
        private void m_ToolbarMgr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // Generate the code
                case "Code":
                    {
                        // Takes the active design surface's CodeDom loader and shows the code it
                        // generates in the docked text box.
                        HostSurface surface = m_DesignerView.HostSurfaceMgr.ActiveDesignSurface as HostSurface;
                        m_TextBox.Text = (surface.Loader as CodeDomHostLoader).GetCode();
                        break;
                    }
                // Run the panel
                case "Run":
                    {
                        m_DesignerView.Run();
                        break;
                    }
                case "Design":
                    {
                        m_DesignerView.Design();
                        break;
                    }
                case "Save":
                    {
                        // Save and Load form an in-memory round trip through m_SavedBytes; nothing
                        // is written to disk.
                        m_SavedBytes = m_DesignerView.Serialize();
                        break;
                    }
                case "Load":
                    {
                        m_DesignerView.Deserialize(m_SavedBytes);
                        break;
                    }
                case "Undo":
                    {
                        m_DesignerView.Undo();
                        break;
                    }
                case "Redo":
                    {
                        m_DesignerView.Redo();
                        break;
                    }

                default:
                    {
                        break;
                    }
            };
        }
    }
}
