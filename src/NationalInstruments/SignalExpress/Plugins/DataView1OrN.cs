using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Drawing = System.Drawing;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Represents a DataView that can have 1..N dataviews in a row or column.
    /// This class is not associated with a specific set of views.
    /// </summary>
    public partial class DataView1OrN : DataView
    {
        /// <summary>
        /// m_Views[0] serves as the template view. Its info supplies the orientation, its minimum
        /// size sets the cell size, and its CreateInfo is used.
        /// </summary>
        List<DataView> m_Views = new List<DataView>();
        System.Type m_ViewerType = null;
        Orientation m_Orientation = Orientation.Vertical;

        /// <summary>
        /// These lists hold one range per signal, in the order of Info.Signals.List. "Current" is
        /// what the views show, and "New" is what the next UpdateRanges applies.
        /// </summary>
        List<NationalInstruments.UI.Range> m_CurrentAutoScaleRanges = new List<NationalInstruments.UI.Range>();
        List<NationalInstruments.UI.Range> m_NewAutoScaleRanges = new List<NationalInstruments.UI.Range>();
        
        List<double> m_MaxRanges = new List<double>();
        List<double> m_MinRanges = new List<double>();

        /// <summary>
        /// Gap in pixels between neighbouring sub-views and at the edges.
        /// </summary>
        readonly int Border = 16;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public DataView1OrN()
        {
            InitializeComponent();
            m_HScrollbar.Scroll += new ScrollEventHandler(m_Scrollbar_Scroll);
            m_VScrollbar.Scroll += new ScrollEventHandler(m_Scrollbar_Scroll);
            // Starting at m_ForceVal makes the first autoscale pass do a full rebuild.
            m_Count = m_ForceVal;
        }

        /// <summary>
        /// Access to the orientation of the dataview
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return m_Orientation;
            }
        }

        /// <summary>
        /// Access to the orientation from the edit-time property
        /// </summary>
        public Orientation DataViewOrientation
        {
            get
            {
                // Orientation is taken from the template view's info when it is a
                // GroupableViewInfo. Otherwise it is Vertical.
                if (DataViewInst != null)
                {
                    GroupableViewInfo info = DataViewInst.Info as GroupableViewInfo;
                    if (info != null)
                        return info.Orientation;   
                }
                
                // default
                return Orientation.Vertical;
            }
        }
        
        /// <summary>
        /// Access to the ViewerType. This needs to be a subclass of the <see cref="DataView"/> class.
        /// </summary>
        public System.Type ViewerType
        {
            get
            {
                return m_ViewerType;
            }
            set
            {
                m_ViewerType = value;
                // The type must derive from DataView and have a public parameterless constructor.
                // Otherwise GetConstructor or the cast yields null and the next line throws.
                DataView view = m_ViewerType.GetConstructor(System.Type.EmptyTypes).Invoke(new object[0]) as DataView;
                // Info is replaced first, so InitializeDataView clones an info of the viewer's own
                // type into the view.
                this.Info = view.CreateInfo();
                InitializeDataView(view);
                AddView(view);
                this.UpdateLayout();
            }
        }

        void AddView(DataView view)
        {
            m_Views.Add(view);
            this.Controls.Add(view);
        }

        void view_DoubleClick(object sender, EventArgs e)
        {
            // This class's OnDoubleClick override is empty, so only sub-views'
            // DataView.DoubleClick events get through, via the base implementation called here.
            base.OnDoubleClick(sender, e);
        }
        
        void view_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
        }

        #region Dataview Overrides

        /// <summary>
        /// Overrides the doubleclick event. DataView1OrN handles
        /// these events explicitly through its subviews.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Overrides the eventhandler for mouse click on a dataview.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnMouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs args)
        {
            base.OnMouseClick(sender, args);
        }

        /// <summary>
        /// Returns the appropriate DataViewInfo's Createinfo() method if
        /// one of the DataView objects are around, otherwise it creates
        /// a default DataViewInfo object so that information can be
        /// serialized.
        /// </summary>
        /// <returns></returns>
        public override DataViewInfo CreateInfo()
        {
            // During the base constructor m_Views is empty and ViewerType is null, so this falls
            // through to a plain DataViewInfo.
            if (DataViewInst != null)
            {
                return DataViewInst.CreateInfo();
            }
            else
            {
                if (ViewerType != null)
                {
                    DataView temp = ViewerType.GetConstructor(System.Type.EmptyTypes).Invoke(new object[0]) as DataView;
                    // The throwaway view gets the task before CreateInfo in case its override
                    // depends on it.
                    temp.Task = this.Task;
                    return temp.CreateInfo();
                }
                else
                {
                    return new DataViewInfo();
                }
            }
        }

        /// <summary>
        /// Performs signal update operations on a new set of links
        /// </summary>
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            //Do the following here to save a time by avoiding DataChanged call
            //just after this method has been invoked.
            // Autoscale updates
            DoAutoScaleUpdate();
            //reconfigure the layout of the graphs visually based on new layout
            this.UpdateLayout();
            // Forcing the flag makes UpdateRanges copy the new ranges even when none were widened.
            m_UpdateRanges = true;
            UpdateRanges();
            // Update the layout visually again after alterations to existing graphs
            this.UpdateLayout();
        }

        /// <summary>
        /// Called when one of the infoproperties is changed for the dataview
        /// </summary>
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();

            // autoscale updates
            DoAutoScaleUpdate();

            //update state of the information to the views from the infoproperty directly
            foreach (DataView view in Views)
            {
                mxwData data = view.Info.FirstSignal;
                // Each sub-view gets its own clone of the container's info, re-pointed at the
                // signal it already showed.
                DataViewInfo info = (DataViewInfo)Info.Clone();
                info.SetData(data);
                view.Info = info;
            }

            //reconfigure the layout of the graphs visually based on new layout
            m_UpdateRanges = true;
            UpdateRanges();
            this.UpdateLayout();
        }

        /// <summary>
        /// Called when the datamember has been set to a new value
        /// Reconfigures the dataviews to the new dataset.
        /// </summary>
        protected override void DoDataChanged()
        {
            // Suppresses SizeView while views are fed new data, so a data update reassigns signals
            // without moving or resizing views.
            m_DisableResizeControls = true;
            base.DoDataChanged();
            DoAutoScaleUpdate();

            foreach (DataView view in Views)
            {
                view.DataChanged();
            }
            this.UpdateLayout();

            m_DisableResizeControls = false;
        }
        /// <summary>
        /// Returning the current position stops the container from scrolling when a child control
        /// receives focus.
        /// </summary>
        protected override Drawing.Point ScrollToControl(Control activeControl)
        {
            //remove dynamics of ScrollIntoView(Rectangle rect)
            return this.AutoScrollPosition;
        }
        #endregion
        void m_Scrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            m_DisableResizeControls = true;
            // this should make it more responsive
            UpdateLayout();
            m_DisableResizeControls = false;            
        }

        /// <summary>
        /// Depending on orientation, returns the correct scrollbar
        /// </summary>
        System.Windows.Forms.ScrollBar Scrollbar
        {
            get
            {
                // Horizontal orientation stacks views top to bottom (see SizeView), so the
                // vertical scrollbar pages through them.
                if (Orientation == Orientation.Horizontal)
                    return m_VScrollbar;
                else
                    return m_HScrollbar;
            }
        }
        /// <summary>
        /// Depending on orientation, returns the other scrollbar
        /// </summary>
        System.Windows.Forms.ScrollBar OtherScrollbar
        {
            get
            {
                if (Orientation != Orientation.Horizontal)
                    return m_VScrollbar;
                else
                    return m_HScrollbar;
            }
        }

        /// <summary>
        /// Handles the Autoscale by checking the state of the autoscale property, 
        /// called by DataChanged(),DoSignalsChanged(),DoInfoChanged() etc
        /// </summary>
        void DoAutoScaleUpdate()
        {
            bool doAutoScale = false;
            foreach (DataView view in Views)
            {
                NumericViewInfo info = view.Info as NumericViewInfo;
                if (info != null && info.AutoScale)
                {
                    doAutoScale = true;
                    break;
                }
            }

            if (doAutoScale)
            {
                // A full rebuild runs on the first pass and on every 121st pass after a reset,
                // discarding the current ranges so they can shrink. For example, m_Count goes from
                // 0 up to 120 over 120 calls, and the 121st call rebuilds. All other calls go to
                // UpdateMinMaxBounds, which can only widen ranges.
                if (!InitializeAutoscale())
                {
                    UpdateMinMaxBounds();
                }
            }
            //Update ranges here to save time by avoiding chart flicker
            //caused by repeated assignment of range.
            UpdateRanges();
        }

        bool m_UpdateRanges = false;
        int m_Count;
        const int m_ForceVal = 120;
        /// <summary>
        /// Applies the newly computed autoscale ranges to the autoscaling views.
        /// </summary>
        private void UpdateRanges()
        {
            // The new ranges are applied only when a rebuild, a widening, or a forced update set
            // the flag.
            if (m_UpdateRanges)
            {
                m_CurrentAutoScaleRanges.Clear();
                foreach (NationalInstruments.UI.Range range in m_NewAutoScaleRanges)
                {
                    m_CurrentAutoScaleRanges.Add(range);
                }
                if (m_CurrentAutoScaleRanges.Count > 0)
                {
                    foreach (DataView view in Views)
                    {
                        NumericViewInfo info = view.Info as NumericViewInfo;
                        if (info != null && info.AutoScale)
                        {
                            // The index is the position of this view's first signal in the
                            // container's list. A view with no signals, or one whose signal is not
                            // in the list, throws and is skipped.
                            try
                            {
                                // The ranges are per signal: take the one of the signal this view shows.
                                info.Range = m_CurrentAutoScaleRanges[Info.Signals.List.IndexOf(info.Signals.List[0])];
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // The flag is cleared even when there were no ranges to apply.
                m_UpdateRanges = false;
            }
        }
        private bool m_DisableResizeControls = false;

        /// <summary>
        /// This method gets called at runtime as part of autoscale to
        /// compute bounds, min, max, timespan and the like.
        /// </summary>
        /// <returns>True if configuration is successful. False otherwise</returns>
        private bool InitializeAutoscale()
        {
            // Force calls 
            // Compute data setup if the count is >= m_ForceVal 
            if (m_Count >= m_ForceVal)
            {
                try
                {
                    m_CurrentAutoScaleRanges.Clear();
                    ConfigureAutoScaleRanges();
                    m_Count = 0;
                    m_UpdateRanges = true;
                }
                catch (Exception)
                {
                    MessageSink.Sink.DebugFail(0, "NaN values?");
                }

                // Returns true whenever a rebuild was attempted, including when it threw. In that
                // case m_Count is not reset, so the next call tries again.
                return true;
            }

            m_Count++;
            return false;
        }
        /// <summary>
        /// Computes base metrics for autoscale such as min, max
        /// </summary>
        private void UpdateMinMaxBounds()
        {
            ConfigureAutoScaleRanges();
        }
        /// <summary>
        /// Updates the viewinfo object's autoscale fields as needed.
        /// </summary>
        private void ConfigureAutoScaleRanges()
        {
            //First emptying all prev min max values.
            m_MinRanges.Clear();
            m_MaxRanges.Clear();
            m_NewAutoScaleRanges.Clear();
            List<double> values = new List<double>();
            foreach (mxwData data in Info.Signals.List)
            {
                double newVal = Convert.ToDouble(data.Value);
                values.Add(newVal);
            }
            if (values.Count > 0)
            {
                double min = 0;
                double max = 1;
                int i = 0;
                foreach (double value in values)
                {
                    // Each signal's range comes from its own single value, so the initial 0 and 1
                    // are always overwritten.
                    min = max = value;
                    if (min == 0 && max == 0)
                    {
                        min = 0;
                        max = 1;
                    }
                    // NaN or infinite values fall back to 0 for min and 1 for max. After widening
                    // and rounding, such a value becomes 0..2.
                    if (Double.IsInfinity(min) || Double.IsNaN(min))
                    {
                        min = 0;
                    }
                    if (Double.IsInfinity(max) || Double.IsNaN(max))
                    {
                        max = 1;
                    }

                    min = GetNewMinBoundUnrounded(min);
                    max = GetNewMaxBoundUnrounded(max);

                    // Rounding the max uses the already rounded min, which widens the span. For
                    // example, 9 gives 7.2..10.8, the min rounds to 7, and the max rounds to 11.
                    min = GetNewMinBound(min, max);
                    max = GetNewMaxBound(min, max);

                    m_MinRanges.Add(min);
                    m_MaxRanges.Add(max);
                   
                    // Existing ranges only ever grow between rebuilds. For example, with current
                    // 4..6, a value of 7 gives 5..9, and the range is merged to 4..9.
                    if (m_CurrentAutoScaleRanges.Count > i)
                    {
                        if (m_MinRanges[i] < m_CurrentAutoScaleRanges[i].Minimum ||
                        m_MaxRanges[i] > m_CurrentAutoScaleRanges[i].Maximum)
                        {
                            m_NewAutoScaleRanges.Add(new NationalInstruments.UI.Range(
                                Math.Min(m_MinRanges[i], m_CurrentAutoScaleRanges[i].Minimum),
                                Math.Max(m_MaxRanges[i], m_CurrentAutoScaleRanges[i].Maximum)));
                            m_UpdateRanges = true;
                        }
                        else
                        {
                            // No change
                            m_NewAutoScaleRanges.Add(m_CurrentAutoScaleRanges[i]);
                        }
                    }
                    else
                    {
                        m_NewAutoScaleRanges.Add(new NationalInstruments.UI.Range(m_MinRanges[i], m_MaxRanges[i]));
                    }
                    i++;
                }
            }
            else
            {
                // With no signals, a single 0..10 range is produced.
                m_NewAutoScaleRanges.Add(new NationalInstruments.UI.Range(0, 10));   
            }
        }
        
        /// <summary>
        /// Computes the new bounds for the max value based on max and min.
        /// Private implementation code.
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        private double GetNewMaxBound(double min, double max)
        {
            // The step is the largest power of ten not exceeding the span, and max is snapped up
            // to a multiple of it. For example, 29.6..44.4 has span 14.8, so the step is 10 and
            // max becomes 50. Requires max > min, because a zero span makes Log10 return negative
            // infinity.
            double timeSpan = (max - min);
            timeSpan = Math.Log10(timeSpan);
            timeSpan = Math.Floor(timeSpan);
            timeSpan = Math.Pow(10, timeSpan);

            return (Math.Ceiling(max / timeSpan) * timeSpan);
        }


        /// <summary>
        /// Computes the new bounds for the min value based on max and min.
        /// Private implementation code.
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        private double GetNewMinBound(double min, double max)
        {
            // Same step as GetNewMaxBound, with min snapped down instead. For example, 29.6
            // becomes 20, and 4 with a step of 1 stays 4, so 5 ends up as 4..6.
            double timeSpan = (max - min);
            timeSpan = Math.Log10(timeSpan);
            timeSpan = Math.Floor(timeSpan);
            timeSpan = Math.Pow(10, timeSpan);
            return (Math.Floor(min / timeSpan) * timeSpan);
        }

        
        /// <summary>
        /// Computes the new bounds for the max value based on ONLY incoming value.
        /// Private implementation code.
        /// </summary>
        /// <param name="newVal"></param>
        /// <returns></returns>
        private double GetNewMaxBoundUnrounded(double newVal)
        {
            double newMaxBound = 0;
            if (newVal >= 0)
            {
                // Both factors move the top bound up by 20 percent of the value's magnitude: 5
                // becomes 6, and -5 becomes -4.
                newMaxBound = newVal * 1.2; // Raise the top bound up by 1.2
            }
            else
            {
                newMaxBound = newVal * 0.8; // Raise the top bound up by 0.8
            }
            return newMaxBound;
        }

        /// <summary>
        /// Computes the new bounds for the min value based on ONLY incoming value.
        /// Private implementation code.
        /// </summary>
        /// <param name="newVal"></param>
        /// <returns></returns>
        private double GetNewMinBoundUnrounded(double newVal)
        {
            double newMinBound = 0;

            if (newVal >= 0)
            {
                // Both factors move the bottom bound down by 20 percent of the value's magnitude:
                // 5 becomes 4, and -5 becomes -6.
                newMinBound = newVal * 0.8; // Lower the bottom bound down by 0.8
            }
            else
            {
                newMinBound = newVal * 1.2; // Lower the bottom bound down by 1.2
            }
            return newMinBound;
        }

        /// <summary>
        /// This method is called on DataChange and SignalChange events.
        /// This should layout the sub dataviews after matching them with available
        /// signals and set their info correctly.
        /// </summary>
        protected override void UpdateLayout()
        {
            base.UpdateLayout();
            // Nothing is laid out until a viewer type, an info, a template view and a non-zero
            // width exist.
            if (m_ViewerType == null || Info == null || DataViewInst == null || this.Size.Width == 0)
                return;
            // Nested calls while a layout is in progress return immediately.
            if (m_InUpdateLayout)
                return;
            
            m_InUpdateLayout = true;
            try
            {
                //compute new sizes of dataview
                Drawing.Size size = DataViewInst.MinimumSize + new Drawing.Size(Border, Border);
                // Cells are at least 20 pixels. For example, a template with MinimumSize 0x0 gives
                // 16x16, which is raised to 20x20.
                if (size.Width < 20)
                    size.Width = 20;
                if (size.Height < 20)
                    size.Height = 20;
                m_Orientation = DataViewOrientation;
                // The number of views that fit along the layout direction. For example, a width of
                // 256 with a 20 pixel cell gives 12.
                int newNum = this.Size.Width / size.Width;
                if (Orientation == Orientation.Horizontal)
                    newNum = this.Size.Height / size.Height;
                if (newNum >= NumSignals)
                {
                    Scrollbar.Visible = false;
                    // At least one view is kept even when there are no signals.
                    newNum = Math.Max(NumSignals, 1);
                }
                else
                {
                    Scrollbar.Visible = true;
                    // Scrollbar values are treated as percentages of the signal list. For example,
                    // 3 views over 12 signals gives a LargeChange of 25.
                    Scrollbar.LargeChange = (int)(100.0 * newNum / NumSignals);
                }
                OtherScrollbar.Visible = false;

                newNum = Math.Max(newNum, 1);

                //Add views
                for (int i = m_Views.Count; i < newNum; ++i)
                {
                    DataView temp = m_ViewerType.GetConstructor(System.Type.EmptyTypes).Invoke(new object[0]) as DataView;
                    InitializeDataView(temp);
                    AddView(temp);
                }

                //Remove views
                for (int i = m_Views.Count; i > newNum; --i)
                {
                    DataView temp = m_Views[i - 1];
                    m_Views.Remove(temp);
                    this.Controls.Remove(temp);
                }

                //Do layout
                UpdateViewsToScrollbar();

                DoFinalProcessing();
            }
            catch (Exception)
            {

           }

            // The catch swallows every exception, so the guard flag is always cleared here.
            m_InUpdateLayout = false;
        }

        /// <summary>
        /// Private initialization code for dataview
        /// </summary>
        /// <param name="view"></param>
        private void InitializeDataView(DataView view)
        {
            view.Task = Task;
            // Each view gets its own clone, so SetData on one view does not touch the container's
            // info or the other views.
            view.Info = (DataViewInfo)Info.Clone();
            view.MouseClick += new MouseEventHandler(view_MouseClick);
            view.DoubleClick += new EventHandler(view_DoubleClick);
        }

        bool m_InUpdateLayout = false;

        private int NumSignals
        {
            get
            {
                // Counts data points, not entries in the signal list. GetDataFromIndex maps a
                // point index to its signal and column.
                return Info.NumberOfDataPoints;
            }
        }

        private int NumGraphs
        {
            get
            {
                return m_Views.Count;
            }
        }

        void UpdateViewsToScrollbar()
        {
            // First visible index from the scroll percentage, clamped so the last page is full.
            // For example, with 12 points, 3 views and a Value of 90, 10 is clamped to 9.
            int i = (int)(NumSignals * Scrollbar.Value / 100.0);
            i = Math.Min(i, (NumSignals - NumGraphs));

            // The view count is capped at Math.Max(NumSignals, 1), so this happens when there are
            // no data points. The lone view is then cleared.
            if (i < 0)
            {
                if (DataViewInst != null)
                {
                    DataViewInst.Info.SetData((mxwData)null);
                    SizeView(DataViewInst);
                }
            }
            else
            {
                foreach (DataView view in Views)
                {
                    SizeView(view);
                    if (i >= NumSignals) break; //Possible if above math is wrong since there is space remaining
                    mxwData data;
                    int column;
                    Info.GetDataFromIndex(i++, out data, out column);

                    view.Info.SetData(data, column);
                }
            }
        }

        /// <summary>
        /// Calls FinalAlterations on the info object enclosed and all DataViews enclosed for changes before
        /// startig the controller.
        /// </summary>
        private void DoFinalProcessing()
        {
            // Calls FinalAlterations on the info object enclosed and all DataViews enclosed so the enclosed
            // DataViewInfos can make any changes to themselves before starting the controller.
            FinalAlterations();
            foreach (DataView view in Views)
            {
                view.FinalAlterations();
            }
        }

        void SizeView(DataView c)
        {
            if (m_DisableResizeControls)
                return;
            int index = m_Views.IndexOf(c);
            // Each view gets an equal share of the extent minus the border, and is offset by index
            // times its share. For example, width 256 with 4 views gives a share of 64, lefts at
            // 0, 64, 128 and 192, and widths of 32.
            int newSize = this.Width / NumGraphs;
            if (Orientation == Orientation.Horizontal)
                newSize = this.Height / NumGraphs;
            newSize -= Border;
            if (Orientation == Orientation.Vertical)
            {
                c.Left = index * (newSize + Border);
                c.Top = 0;
                c.Height = this.Height - 2 * Border;
                c.Width = newSize - Border;
            }
            else
            {
                c.Left = 0;
                c.Top = index * (newSize + Border);
                c.Width = this.Width - 2 * Border;
                c.Height = newSize - Border;
            }
        }
        private DataView[] Views
        {
            get
            {
                // Returns a copy, so foreach loops are unaffected when views are added or removed
                // meanwhile.
                return m_Views.ToArray();
            }
        }

        private DataView DataViewInst
        {
            get
            {
                if (m_Views.Count > 0)
                {
                    return (m_Views[0]);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
