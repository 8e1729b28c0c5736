/*
 * Lazily builds one shared SubscriptionEntity. The first call loads client settings, gives a
 * missing device id or type a default, saves the settings, and caches the result. Later calls
 * return the cached object until Clear resets it.
 */
using FenriZa.Pdt.Entities;
using System;

namespace FenriZa.Pdt.Operations
{
    public static class SubscriptionInformationOperations
    {
        /// <summary>
        /// Null means not built yet, so the next call reloads the settings.
        /// </summary>
        private static SubscriptionEntity s_SubscriptionInformation = null;

        public static SubscriptionEntity GetSubscriptionInformation()
        {
            if (s_SubscriptionInformation == null)
            {
                ClientSettings clientSettings = new ClientSettings();
                clientSettings.Load();

                if (string.IsNullOrEmpty(clientSettings.DeviceId))
                {
                    clientSettings.DeviceId = "DeviceId1";

                }

                if (string.IsNullOrEmpty(clientSettings.DeviceType))
                {
                    clientSettings.DeviceType = "PDT";

                }

                // Licence code and version are fixed strings and are not read from settings.
                s_SubscriptionInformation = new SubscriptionEntity()
                {
                    DeviceId = clientSettings.DeviceId
                    ,
                    DeviceType = clientSettings.DeviceType
                    ,
                    LicenceCode = "LicenceCode"
                    ,
                    Version = "Version"
                };

                // Save runs after the defaults are filled, so it is given the defaulted id and
                // type.
                clientSettings.Save();

            }

            return s_SubscriptionInformation;
        }

        /// <summary>
        /// The next GetSubscriptionInformation call then reloads settings and builds a new entity.
        /// </summary>
        public static void Clear()
        {
            s_SubscriptionInformation = null;
        }
    }

}
