using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Implements our own undo engine 
    /// </summary>
    public class UndoEngineImpl : UndoEngine
    {
        /// <summary>
        /// Occurs when [add action].
        /// </summary>
        public event EventHandler<TextEventArgs> AddAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoEngineImpl"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public UndoEngineImpl(IServiceProvider provider)
            : base(provider)
        {
        }

        #region Undo/Redo code

        /// <summary>
        /// Units are kept in recording order. Entries below currentPos are applied; entries from
        /// currentPos upward are undone and can be redone.
        /// </summary>
        private List<UndoUnit> m_UndoList = new List<UndoUnit>();
        /// <summary>
        /// Counts the applied units. Zero means nothing to undo; m_UndoList.Count means nothing to
        /// redo.
        /// </summary>
        private int currentPos = 0;

        /// <summary>
        /// Does the undo.
        /// </summary>
        public void DoUndo()
        {
            // If we're not at bottom of list yet, move down 1
            if (currentPos > 0)
            {
                // Example: with 3 units and currentPos 3, undo reverts index 2 and leaves
                // currentPos at 2.
                m_UndoList[currentPos - 1].Undo();
                currentPos--;
            }

            // The grid is refreshed even when there was nothing to undo.
            AfterUndoRedo();       
        }

        /// <summary>
        /// Does the redo.
        /// </summary>
        public void DoRedo()
        {
            if (currentPos < m_UndoList.Count)
            {
                // UndoUnit.Undo toggles: calling it on a unit that has been undone applies it
                // again, so redo uses the same call.
                m_UndoList[currentPos].Undo();
                currentPos++;
            }
                       
            AfterUndoRedo();          
        }

        /// <summary>
        /// After the undo/redo of the properties the refresh routine is called.
        /// </summary>
        private void AfterUndoRedo()
        {
            // Somehow PropietyGrid loses freshness of its properties:
            // Refresh() and Invalidate() commands do not help to keep it up to date.
            // Therefore the only way how to always update it is to use SelectedObjects setter:
            mxwPropertyGrid pg = GetService(typeof(PropertyGrid)) as mxwPropertyGrid;
            // Reassigning the same selection makes the grid rebuild its rows.
            if (pg != null)
                pg.SelectedObjects = pg.SelectedObjects;
        }

        /// <summary>
        /// Adds the undo unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        protected override void AddUndoUnit(UndoUnit unit)
        {
            // A new unit drops every undone unit above currentPos, so redo history is lost once a
            // new change is recorded. Example: 5 units with currentPos 2 removes indexes 2 to 4,
            // adds the new unit at index 2 and sets currentPos to 3.
            m_UndoList.RemoveRange(currentPos, m_UndoList.Count - currentPos);
            m_UndoList.Add(unit);
            currentPos = m_UndoList.Count;
            // Listeners receive the unit's name.
            AddAction?.Invoke(this, new TextEventArgs(unit.Name));
        }
        /// <summary>
        /// Creates the undo unit.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="primary">if set to <c>true</c> [primary].</param>
        /// <returns></returns>
        protected override UndoUnit CreateUndoUnit(string name, bool primary)
        {
            return base.CreateUndoUnit(name, primary);
        }

        /// <summary>
        /// Discards the undo unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        protected override void DiscardUndoUnit(UndoUnit unit)
        {
            // Keeps the list from holding a unit the base engine has discarded.
            m_UndoList.Remove(unit);
            base.DiscardUndoUnit(unit);
        }

        /// <summary>
        /// Called when [undoing].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnUndoing(EventArgs e)
        {
            base.OnUndoing(e);
        }

        /// <summary>
        /// Called when [undone].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnUndone(EventArgs e)
        {
            base.OnUndone(e);
        }

        #endregion
    }
    /// <summary>
    /// TextEventArgs - contains Text member
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        private string m_Text;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEventArgs"/> class.
        /// </summary>
        /// <param name="str">string.</param>
        public TextEventArgs(string str)
        {
            m_Text = str;
        }
    }
}
