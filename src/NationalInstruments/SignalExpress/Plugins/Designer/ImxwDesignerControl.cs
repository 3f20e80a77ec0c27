using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Contract for a designer control that edits a task. Init is called right after construction
    /// and mxwFinalize before the control is destroyed.
    /// </summary>
    public interface ImxwDesignerControl
    {
        /// <summary>
        /// Initializes the designer control with a reference to the task and
        /// a designer manager.                
        /// It is called immediately after the constructor executes.
        /// </summary>
        /// <param name="task">mxwTask</param>
        /// <param name="mgr">ImxwDesignerManager</param>
        void Init(mxwTask task, ImxwDesignerManager mgr);

        /// <summary>
        /// Tells the designer control it is about to be destroyed.
        /// </summary>
        void mxwFinalize();

        /// <summary>
        /// Called when the component changes.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">ComponentChangedEventArgs for the component change.</param>
        void ComponentChanged(object sender, ComponentChangedEventArgs args);

        /// <summary>
        /// Data type guids for the data type the binding collection is to work with.
        /// </summary>
        Guid DataType { get; }

        /// <summary>
        /// List of parameters that have been selected to be bound.
        /// </summary>
        mxwProgrammaticParameterBindingCollection BoundParameters { get; }
    }


    /// <summary>
    /// Host-side services that a designer control reaches through the manager passed to Init.
    /// </summary>
    public interface ImxwDesignerManager
    {
        /// <summary>
        /// Determines whether the designer control is being used in design mode.
        /// </summary>
        bool IsInDesignMode();
    }
}
