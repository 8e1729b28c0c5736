using FenriZa.Pdt.Entities;
using System;

namespace FenriZa.Pdt.Operations
{
    /// <summary>
    /// Builds the subscription identity once and caches it until Clear is called.
    /// </summary>
    public static class SubscriptionInformationOperations
    {
        private static SubscriptionEntity s_SubscriptionInformation = null;

        public static SubscriptionEntity GetSubscriptionInformation()
        {
            if (s_SubscriptionInformation == null)
            {
                ClientSettings m_ClientSettings = new ClientSettings();
                m_ClientSettings.Load();

                // Empty settings fall back to fixed defaults, which are then saved so later loads
                // return them.
                if (string.IsNullOrEmpty(m_ClientSettings.DeviceId))
                {
                    m_ClientSettings.DeviceId = "DeviceId1";

                }

                if (string.IsNullOrEmpty(m_ClientSettings.DeviceType))
                {
                    m_ClientSettings.DeviceType = "PDT";

                }

                // LicenceCode and Version are fixed literals and do not come from settings.
                s_SubscriptionInformation = new SubscriptionEntity()
                {
                    DeviceId = m_ClientSettings.DeviceId
                    ,
                    DeviceType = m_ClientSettings.DeviceType
                    ,
                    LicenceCode = "LicenceCode"
                    ,
                    Version = "Version"
                };

                m_ClientSettings.Save();

            }

            return s_SubscriptionInformation;
        }

        /// <summary>
        /// The next GetSubscriptionInformation reloads the settings. The cache has no locking.
        /// </summary>
        public static void Clear()
        {
            s_SubscriptionInformation = null;
        }
    }

}
