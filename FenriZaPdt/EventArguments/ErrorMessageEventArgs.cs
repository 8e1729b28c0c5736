/*
 * Carries an error code and an error message as strings to event handlers. Both stay null unless
 * they are set.
 */
using System;

namespace FenriZa.Pdt.EventArguments
{
    public class ErrorMessageEventArgs : EventArgs
    {
        private string m_ErrorCode;
        private string m_ErrorMessage;

        public string ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }
    }
}
