/*
 * Carries an exception as event data. The exception is given at construction and can be replaced
 * later through the settable property.
 */
using System;

namespace NationalInstruments.SignalExpress.Shared
{
    public class ExceptionEventArgs : EventArgs
    {
        private Exception m_Exception;

        public ExceptionEventArgs(Exception e)
        {
            this.m_Exception = e;
        }

        public Exception Exception
        {
            get
            {
                return this.m_Exception;
            }
            set
            {
                this.m_Exception = value;
            }
        }
    }
}
