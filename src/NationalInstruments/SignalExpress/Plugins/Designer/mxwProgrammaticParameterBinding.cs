using System;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Shared;
#pragma warning disable 1591 // disable warnings on XML comments not present
namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// The base class for all programmatic parameter bindings, derived classes
    /// should derive from this class and update the bindings for their respective needs.
    /// 
    /// Notes:-
    /// Programmatic parameter bindings are a sort of links to bind say a control on a 
    /// block axis or on the Inspector to the parameters available on the tasks/blocks.
    /// If it is in the "UnBound" State the value is cached and as soon as we get a valid
    /// parameter it is immediately reflected on it. Once the link is established a changes
    /// on either a "Source" or on a "Target" are represented to its corresponding change.
    /// This object does not store any reference to the actual parameter, instead it stores
    /// a Guid. And finds the actual parameter by talking to the task.
    /// 
    /// Scaling
    /// Scaling is only supported on numeric types. i.e If we want a scale for a Boolean, 
    /// we will have to derive a class BooleanScale and override the ScaleValue in case 
    /// of a linear scale as LinearScale takes only doubles. In case of say a step scale,
    /// which takes an int we can support for numeric.
    /// (It is not yet descided how to provide abstract scaling support considering the current 
    /// Task/Blocks framework)
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(mxwDefaultTypeConverterT<mxwProgrammaticParameterBinding>))]
    public class mxwProgrammaticParameterBinding : ICloneable
    {
		/// <summary>
		/// Constructor.
		/// </summary>
        public mxwProgrammaticParameterBinding()
		{
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        public mxwProgrammaticParameterBinding(Guid id)
        {
            // Only the ID is stored. Parameter resolves it through the task on every read.
            ParameterID = id;                    
        }

        /// <summary>
        /// The task is hidden in the inspector. It is not intended to be changed by
        /// the user.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public long TaskUnknown
        {
            // Task, and everything built on it, looks up the task by this value. DoInit sets it
            // before any parameter access.
            get
            {
                return m_TaskUnknown;
            } 
            set
            {
                m_TaskUnknown = value;
            }
        }

        /// <summary>
        /// The ID of the parameter present on the task.
        /// This can also be considered as the target if the user wishes to change the
        /// value of the parameter at the runtime indirectly by the use of properties
        /// or its derivatives.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ParameterID
        {
            get
            {
                return m_ParameterID;
            } 
            set
            {
                m_ParameterID = value;
            }
        } 

        /// <summary>
        /// Provides a reference to the actual parameter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]        
        public mxwProgrammaticParameter Parameter
        {
            // Each read performs a fresh lookup in the task. It returns null when the ID is empty
            // or no longer present in the task.
            get
            {
                mxwProgrammaticParameter param = null;
                Task.TryGetPP(ParameterID, out param);
                return param;
            }
            set
            {
                // A null value is ignored and the current ID is kept.
                if(value != null)
                {
                    m_ParameterID = value.ID;
                }
            }
        }

        /// <summary>
        /// This represents display name string, to be displayed in the context menu
        /// or the inspector.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ParameterName
        {
            get
            {
                //Check if it is in the valid state.
                if (ParameterID != Guid.Empty && Parameter != null/*This situation is legitimate.*/) 
                {
                    return Parameter.Name;
                }
                return "Not Bound";
            }        
        }

        /// <summary>
        /// This provides the type of the parameter to the TypeConversion facility
        /// to use for indirect manipulation of the target parameter.
        /// </summary>s
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]        
        public virtual Type ParameterType
        {
            get
            {
                return typeof(mxwProgrammaticParameter);
            } 
        }

        /// <summary>
        /// This returns the corresponding task as known to derived classes.
        /// We dont expose it outside cause
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected mxwTask Task
        {
            get
            {
                // The assertion only reports a failure; a null task is still returned to the
                // caller.
                mxwTask task = TaskManager.Manager.GetTask(m_TaskUnknown);
                MessageSink.Sink.DebugAssert(task != null, this, "Task must be valid for ProgrammaticParameterBinding");
                
                return task;
            }
        }
    
        /// <summary>
        /// Initialize this binding with information from the given Task and owner.
        /// This is usually called to establish the link of the binding with the
        /// actual target by finding the parameter corresponding to the id stored in
        /// m_ParameterID in the given task. If the owner is provided it is also data bound
        /// to as well. See mxwProgrammaticParameter for more details on databinding and 
        /// connection status. 
        /// Note: You cannot provide the "Inspector" as an owner usually this is used for
        /// providing "Axis"es or say Controls
        /// </summary>
        public void Init(mxwTask task, object owner)
        {
            // Init binds the owner to the parameter's data, whereas InitWithoutBind only records
            // the owner.
            DoInit(task, owner, true, false);
        }

        /// <summary>
        /// This method also calls Init but the the difference is instead of data binding it
        /// does not do any binding but sets an "Inert" owner. The idea to provide the owner
        /// is to uniquely establish the link and one gets to use support functions like
        /// GetBindingsToOwner, etc. The other advantage is if a Task is reloaded and hence
        /// a new Program Option Dialog is created, the old dialog will get notified of the 
        /// receipt of the owner and could close itself. If the owner is not provided the task
        /// has no way of figuring of out if the a GUI which displays it has been reloaded and
        /// hence could continue to exist.
        /// </summary>
        public void InitWithoutBind(mxwTask task, object owner)
        {
            DoInit(task, owner, false, true);
        }

        /// <summary>
        /// Note assumption is that the task is always initialized by any of the above Init calls
        /// </summary>
        private void DoInit(mxwTask task, object owner, bool bind, bool setOwner)
        {
            // This must come first: Parameter resolves through Task, which reads TaskUnknown.
            TaskUnknown = task.Unknown;
            
            // With an empty ID, or an ID the task cannot resolve, only the task is recorded and no
            // owner is attached.
            if(ParameterID != Guid.Empty && Parameter != null)
            {
                Parameter.BindToData(owner, bind, setOwner);
                if (Parameter.BoundData != null)
                {
                    Parameter.BoundData.OIOwner = owner; //meant for PSP programmatic model to work, does not in any way affect the GUI rendering   
                }
            }            
        }

        /// <summary>
        /// This checks only for a non-empty ID. It stays true even after the parameter disappears
        /// from the task, while ParameterName then shows "Not Bound".
        /// </summary>
        public bool IsBound()
        {
            return ParameterID != Guid.Empty;
        }

        /// <summary>
        /// Typically used by the dialog which displays a way to bind a specific parameter for
        /// setting its value.
        /// </summary>
        public void SetBindingParameter(mxwProgrammaticParameter param)
        {
            // param must not be null; there is no null check here, unlike the Parameter setter.
            m_ParameterID = param.ID;            
        }
        
        /// <summary>
        /// Returns the display name of this binding, typically to be set in the displaying
        /// context menu or a list.
        /// </summary>
        public override string ToString()
        {
            return ParameterName;
        }

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
        public object Clone()
        {
            // Shallow copy. Reference fields are shared, so a cloned double binding uses the same
            // LinearScale object as the original.
            return MemberwiseClone();
        }

        #region Notification Methods To the Parameter
        /// <summary>
        /// This provides a way to tell the parameter that a change is about to be made
        /// either to the source on target corresponding to this binding. The derived 
        /// base classes should call this before any changes are made to either side.
        /// </summary>
        public virtual void BeginValueChange()
        {
            // When the parameter cannot be resolved, both notifications are skipped without any
            // error.
            if (Parameter != null)
            {
                Parameter.DoBeginValueChange();
            }
        }

        /// <summary>
        /// See BeginValueChange for more details.
        /// </summary>
        public virtual void EndValueChange()
        {
            if (Parameter != null)
            {
                Parameter.DoEndValueChange();
            }
        }
        /// <summary>
        /// This provides a mean to update the bound parameter to a new value. The derived
        /// classes should call this so that they may also provide their own interpretations
        /// and conversions before the value is submitted to the task.
        /// </summary>
        /// <param name="value"></param>
        public virtual void ValueChange(object value)
        {
            // A value sent while the parameter cannot be resolved is discarded.
            if (Parameter != null)
            {
                Parameter.Value = value;
            }
        }

        #endregion

        //TaskManager.Manager.GetTask is expensive as TaskManager serches thru entire Task tree for this 
        //cache guid to prevent repetative searching
        Guid m_ParameterID;

        //this value is used to find the task. We prefer manual serialization cause Unknown value
        // is constant for a file and it has some scalability problem in Express if we were to assume
        //Unknown is constant for entire session
        long m_TaskUnknown;
    }
}
#pragma warning restore 1591 // stop disable warnings on XML comments not present
