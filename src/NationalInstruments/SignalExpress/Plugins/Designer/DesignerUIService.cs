/*
 * Provides the designer's IUIService by sending every dialog and message box to one owner form,
 * reporting no component editors or tool windows, and exposing a fixed style table with a dialog
 * font and a highlight color. Error reports always show one generic resource message rather than
 * the exception or message text.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Windows.Forms.Design;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
	/// <summary>
	/// This class is a fake service implementation for the IUIService required for the designer.
	/// </summary>
	public class DesignerUIService : IUIService
	{
		#region Class Fields
		Form m_MainForm;

		Hashtable m_Styles;

		#endregion

		#region Constructor

		public DesignerUIService(Form mainForm)
		{
			// With no form passed in, the form active at construction is captured once and is not
			// looked up again later.
			if (mainForm == null)
			{
				m_MainForm = Form.ActiveForm;
			}
			else
			{
				m_MainForm = mainForm;
			}
			// These keys are the style names the Windows Forms designer reads from
			// IUIService.Styles.
			m_Styles = new Hashtable();
			m_Styles.Add("DialogFont", new Font("Tahoma", 8.25F, FontStyle.Regular));
			m_Styles.Add("HighlightColor", Color.FromArgb(255, 251, 233));
		}
		#endregion

		#region IUIService Members

		public bool CanShowComponentEditor(object component)
		{
			return false;
		}

		public IWin32Window GetDialogOwnerWindow()
		{
			return m_MainForm;
		}

		public void SetUIDirty()
		{
			// Nothing to do here.
		}

		public bool ShowComponentEditor(object component, IWin32Window parent)
		{
			return false;
		}

		public DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(m_MainForm);
		}

		public void ShowError(Exception ex, string message)
		{
			// Neither ex nor message reaches the user; the same resource text is shown as in the
			// other ShowError overloads.
			MessageBox.Show(m_MainForm, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_UNSPECIFIED_ERROR, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR, 
				MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		public void ShowError(Exception ex)
		{
            // show nothing if it is "Argument out of range" error.
            if (ex is ArgumentOutOfRangeException)
            {
                return;
            }

			// Every other exception type gets the same generic error box.
			MessageBox.Show(m_MainForm, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_UNSPECIFIED_ERROR, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR, 
                MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

        public void ShowError(string message)
		{
			MessageBox.Show(m_MainForm, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_UNSPECIFIED_ERROR, NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR, 
				MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			// Only this overload adds an icon, Information, and returns which button the user
			// pressed.
			return MessageBox.Show(m_MainForm, message, caption, buttons, MessageBoxIcon.Information);
		}

		public void ShowMessage(string message, string caption)
		{
			MessageBox.Show(m_MainForm, message, caption);
		}

		public void ShowMessage(string message)
		{
			MessageBox.Show(m_MainForm, message);
		}

		public bool ShowToolWindow(Guid toolWindow)
		{
			return false;
		}

		public IDictionary Styles
		{
			get 
			{
				// The stored table itself is returned, so changes made by callers show up in later
				// style lookups.
				return m_Styles;
			}
		}

		#endregion
	}
}
