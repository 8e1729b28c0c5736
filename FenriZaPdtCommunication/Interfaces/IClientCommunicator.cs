/*
 * Contract to start, stop and send text using client settings.
 */
namespace FenriZa.Pdt.Communication.Interfaces
{
    public interface IClientCommunicator
    {
        IClientSettings ClientSettings { get; set; }
        void Start();
        void Stop();
        void Send(string data);
    }
}
