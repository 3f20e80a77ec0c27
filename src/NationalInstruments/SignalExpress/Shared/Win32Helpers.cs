using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// The keyboard focus of the program's windows.
    /// </summary>
    public static class Win32Helpers
    {
        /// <summary>
        /// The window handle of the focused control of the active form, or zero.
        /// </summary>
        public static IntPtr GetFocus()
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                control = ((ContainerControl)control).ActiveControl;
            return control == null ? IntPtr.Zero : control.Handle;
        }

        /// <summary>
        /// Gives the focus to the control of the handle; false when it is not a control of this
        /// program or cannot take the focus.
        /// </summary>
        public static bool SetFocus(HandleRef handle)
        {
            Control control = Control.FromHandle(handle.Handle);
            return control != null && control.Focus();
        }
    }
}
