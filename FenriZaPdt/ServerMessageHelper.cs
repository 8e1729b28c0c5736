/*
 * Builds message strings as the message name followed by each value, with each value prefixed by
 * the data separator.
 */
using System.Globalization;
using System.Text;

namespace FenriZa.Pdt
{
    public static class ServerMessageHelper
    {
        public static string BuildMessage(ServerMessages serverMessages, params object[] messageValues)
        {
            return BuildMessage(serverMessages.ToString(), messageValues);
        }

        private static string BuildMessage(string messageType, params object[] messageValues)
        {
            StringBuilder sb = new StringBuilder(messageType);
            foreach (object o in messageValues)
            {
                // Example: StartProcess with values 5 and null gives "StartProcess|5|", because
                // null formats as empty. With no values the result is the name alone.
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", Constants.DataSeparator, o);
            }
            return sb.ToString();
        }
    }
}
