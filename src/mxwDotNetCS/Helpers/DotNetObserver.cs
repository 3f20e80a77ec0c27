using System.Collections;
using System.Threading;
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Shared
{

    public delegate void BatchPropertySpecEventHandler( object sender, List<PropertySpecEventArgs> batch );
    public delegate void ShowContextHelpEventHandler( object sender, PropertySpecEventArgs e );
    public delegate void PropertySpecEventHandler( object sender, PropertySpecEventArgs e );
    public class DotNetObserver
    {
        private long m_ToolPtr;
        private bool m_PropertyGridSendingChanges;
        private long m_NestedChangeCount;
        private List<PropertySpecEventArgs> m_BatchedSetValueArgs;
        private PropertySpecEventHandler SetValueEvent;
        private BatchPropertySpecEventHandler SetValuesEvent;
        private ShowContextHelpEventHandler ShowContextHelpEvent;
        private PropertySpecEventHandler CellDoubleClickEvent;
        private System.EventHandler VisibleColumnsChangedEvent;

        /// <summary>
        /// There is one observer per tool pointer, and it is kept for the life of the process. The
        /// lock stops two threads from creating duplicates.
        /// </summary>
        public static DotNetObserver GetObserver( long toolPtr )
        {
            DotNetObserver obs;

            //thread-safe lookup or creation of the observer for this tool
            lock( typeof( DotNetObserver ) )
            {
                obs = s_Observers[ toolPtr ] as DotNetObserver;

                if( obs == null )
                {
                    obs = new DotNetObserver( toolPtr );
                    s_Observers.Add( toolPtr, obs );
                }
            }

            return obs;
        }

        private static Hashtable s_Observers = new Hashtable();

        /// <summary>
        /// An observer of its own, not kept in the per-tool table.
        /// </summary>
        public DotNetObserver() : this( 0 )
        {
        }

        /// <summary>
        /// Raised when the property dialog of a view changes a setting.
        /// </summary>
        public event System.EventHandler ValueChanged;

        /// <summary>
        /// Raised with the object as sender when a plug-in creates an object the host may watch.
        /// </summary>
        public event System.EventHandler ObjectCreated;

        public void SendChangesEventForPropertyDialog()
        {
            if( ValueChanged != null )
                ValueChanged( this, System.EventArgs.Empty );
        }

        public void SendObjectCreated( object created )
        {
            if( ObjectCreated != null )
                ObjectCreated( created, System.EventArgs.Empty );
        }

        private DotNetObserver( long toolPtr )
        {
            m_ToolPtr = toolPtr;
            m_PropertyGridSendingChanges = false;
            m_NestedChangeCount = 0;
            m_BatchedSetValueArgs = new List<PropertySpecEventArgs>();
        }

        internal event PropertySpecEventHandler SetValue
        {
            // Synchronized accessors lock the instance, so subscribing from several threads cannot
            // lose a handler.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add{ SetValueEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove{ SetValueEvent -= value; }
        }

        public event BatchPropertySpecEventHandler SetValues
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add{ SetValuesEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove{ SetValuesEvent -= value; }	
        }

        public event ShowContextHelpEventHandler ShowContextHelp
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add{ ShowContextHelpEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove{ ShowContextHelpEvent -= value; }	
        }

        public event PropertySpecEventHandler CellDoubleClick
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add{ CellDoubleClickEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove{ CellDoubleClickEvent -= value; }	
        }

        public event System.EventHandler VisibleColumnsChanged
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add{ VisibleColumnsChangedEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove{ VisibleColumnsChangedEvent -= value; }	
        }

        /// <summary>
        /// Every set value is both raised at once and recorded for the batch sent when the
        /// outermost change block ends.
        /// </summary>
        internal void SendSetValueEvent( object sender, PropertySpecEventArgs e )
        {
            try
            {
                // Recorded even with no subscriber; the list is cleared only when a new outermost
                // change block begins.
                m_BatchedSetValueArgs.Add( e );
                if( SetValueEvent != null )
                    SetValueEvent( sender, e );
            }
            catch( System.Exception ex )
            {
            }
        }

        internal void SendCellDoubleClickEvent( object sender, PropertySpecEventArgs e )
        {
            try
            {
                if( CellDoubleClickEvent != null )
                    CellDoubleClickEvent( sender, e );
            }
            catch( System.Exception ex )
            {
            }
        }

        internal void SendVisibleColumnsChanged( object sender, System.EventArgs e )
        {
            try
            {
                if( VisibleColumnsChangedEvent != null )
                    VisibleColumnsChangedEvent( sender, e );
            }
            catch( System.Exception ex )
            {
            }
        }

        //Only clears the batched set values when the outermost begin changes starts
        internal void SendBeginChangesEvent( object sender )
        {
            // Begin and end calls must be paired; an extra end takes the count below zero, and
            // batching stops working.
            if( m_NestedChangeCount == 0 )
                m_BatchedSetValueArgs.Clear();

            m_NestedChangeCount++;
        }

        //Only sends end set values event when all nested begin changes are ended
        internal void SendEndChangesEvent( object sender )
        {
            m_NestedChangeCount--;

            // The batch goes out on a pool thread, so handlers run off the calling thread and
            // after this method returns.
            if( m_NestedChangeCount == 0 && SetValuesEvent != null ) 
            {
                // A copy of the list is passed, so a new begin or set value before or while the
                // worker runs does not touch what the handler sees.
                List<PropertySpecEventArgs> batch = new List<PropertySpecEventArgs>( m_BatchedSetValueArgs );
                ThreadPool.QueueUserWorkItem( delegate { DoSendBatchChangesEvent( batch ); } );
            }
        }

        internal void SendShowContextHelp( object sender, PropertySpecEventArgs e )
        {
            try
            {
                if( ShowContextHelpEvent != null )
                    ShowContextHelpEvent( sender, e );
            }
            catch( System.Exception ex )
            {
            }
        }

        private void DoSendBatchChangesEvent( List<PropertySpecEventArgs> batch )
        {
            try
            {
                // sender is always null for batch notifications.
                if( SetValuesEvent != null )
                    SetValuesEvent( null, batch );
            }
            catch( System.Exception ex )
            {
            }
        }

        //The property grid calls BeginChangesEvent every time the property is actually changed.
        //This isn't the behavior we want and so to workaround it, we only begin changes once until the grid ends its changes.
        internal void SendBeginChangesEventForPropertyGrid()
        {
            // The flag makes repeated grid begins count as one nesting level; the grid end resets
            // it and closes that level.
            if( m_PropertyGridSendingChanges == false )
            {
                m_PropertyGridSendingChanges = true;
                SendBeginChangesEvent( null );
            }
        }

        internal void SendEndChangesEventForPropertyGrid()
        {
            // Called once per grid end; only closes the level opened by a recorded grid begin.
            if( m_PropertyGridSendingChanges )
            {
                m_PropertyGridSendingChanges = false;
                SendEndChangesEvent( null );
            }
        }
    }
}
