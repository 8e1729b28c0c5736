/*
 * Carries a device's type, id, licence code and version as plain strings.
 * SubscriptionInformationOperations fills it from client settings and fixed values.
 */
using System;

namespace FenriZa.Pdt.Entities
{
    public class SubscriptionEntity
    {
        private string m_DeviceType;
        private string m_DeviceId;
        private string m_LicenceCode;
        private string m_Version;

        public string DeviceType { get => m_DeviceType; set => m_DeviceType = value; }
        public string DeviceId { get => m_DeviceId; set => m_DeviceId = value; }
        public string LicenceCode { get => m_LicenceCode; set => m_LicenceCode = value; }
        public string Version { get => m_Version; set => m_Version = value; }

    }
}
