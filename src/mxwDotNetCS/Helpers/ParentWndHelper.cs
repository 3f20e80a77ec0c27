/*
 * Wraps a raw window handle as an IWin32Window so it can be passed where WinForms expects one,
 * such as a dialog owner.
 */
using System;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ParentWndHelper : IWin32Window 
    {
        public ParentWndHelper(IntPtr handle)
        {
            m_Handle = handle;
        }

        public IntPtr Handle
        {
	        get { return m_Handle;}
	        set { m_Handle = value;}
        }

        private IntPtr m_Handle;
    }
}
