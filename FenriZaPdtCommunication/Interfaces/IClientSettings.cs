/*
 * Stored client configuration, covering endpoint, device identity and size, with Load and Save
 * methods.
 */
namespace FenriZa.Pdt.Communication.Interfaces
{
    public interface IClientSettings
    {
        string HostName { get; set; }
        int Port { get; set; }
        string DeviceId { get; set; }
        string DeviceType { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        void Load();
        void Save();
    }
}
