/*
 * Connection target and state: host, port, connecting and error flags, failure callback.
 */
namespace FenriZa.Pdt.Communication.Interfaces
{
    public interface IClientConnection
    {
        string HostName { get; set; }
        bool IsConnecting { get; set; }
        bool HasError { get; set; }
        void ErrorConnecting();
        int Port { get; set; }
    }
}
