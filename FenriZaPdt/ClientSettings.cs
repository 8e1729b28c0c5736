/*
 * Holds a client's host, port, device id, device type and screen size, and persists them as one
 * row of an in-memory DataTable read from and written to Config.xml in the current directory. Load
 * fills each property from row 0 and falls back to built-in defaults when the file is missing, the
 * table is empty or a column is null. The constructor leaves the table empty and Save writes only
 * when a row exists, so Save before any Load writes nothing.
 */
using System.Data;
using System.IO;
using FenriZa.Pdt.Communication.Interfaces;

namespace FenriZa.Pdt
{
    public class ClientSettings : IClientSettings
    {
        private string m_HostName;
        private int m_Port;
        private string m_DeviceId;
        private string m_DeviceType;
        private int m_Width;
        private int m_Height;

        /// <summary>
        /// The constructor fixes the schema. Only row 0 is read or changed, so any extra rows from
        /// the file are carried along but ignored.
        /// </summary>
        private DataTable m_ConfigTable;

        public ClientSettings()
        {
            m_ConfigTable = new DataTable("Config");
            m_ConfigTable.Columns.Add(new DataColumn("HostName", typeof(string)));
            m_ConfigTable.Columns.Add(new DataColumn("Port", typeof(int)));
            m_ConfigTable.Columns.Add(new DataColumn("DeviceId", typeof(string)));
            m_ConfigTable.Columns.Add(new DataColumn("DeviceType", typeof(string)));
            m_ConfigTable.Columns.Add(new DataColumn("Width", typeof(int)));
            m_ConfigTable.Columns.Add(new DataColumn("Height", typeof(int)));
        }

        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; }
        }

        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        public string DeviceId
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; }
        }

        public string DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public void Load()
        {
            string configFile = ".\\Config.xml";
            try
            {
                // Clearing first stops a second Load from appending the file's rows after those
                // already held.
                m_ConfigTable.Rows.Clear();

                if (File.Exists(configFile))
                {
                    // Any failure while reading is swallowed by the empty catch, and the default
                    // row below takes over if no row was read.
                    m_ConfigTable.ReadXml(configFile);
                }
            }
            catch { }

            if (m_ConfigTable.Rows.Count == 0)
            {
                // This row also gives Save something to write, so after a Load with no file the
                // first Save creates Config.xml with these or any changed values.
                m_ConfigTable.Rows.Add("127.0.0.1", 18181, "DeviceId1", "PDT", 480, 536);
            }

            // Each column is checked for DBNull on its own because Field<int> on a null value
            // throws, and a file may carry some columns and not others.
            if (m_ConfigTable.Rows[0].IsNull("HostName"))
            {
                HostName = "127.0.0.1";
            }
            else
            {
                HostName = m_ConfigTable.Rows[0].Field<string>("HostName");
            }

            if (m_ConfigTable.Rows[0].IsNull("Port"))
            {
                Port = 18181;
            }
            else
            {
                Port = m_ConfigTable.Rows[0].Field<int>("Port");
            }

            if (m_ConfigTable.Rows[0].IsNull("DeviceId"))
            {
                DeviceId = "DeviceId1";
            }
            else
            {
                DeviceId = m_ConfigTable.Rows[0].Field<string>("DeviceId");
            }

            if (m_ConfigTable.Rows[0].IsNull("DeviceType"))
            {
                DeviceType = "PDT";
            }
            else
            {
                DeviceType = m_ConfigTable.Rows[0].Field<string>("DeviceType");
            }

            if (m_ConfigTable.Rows[0].IsNull("Width"))
            {
                Width = 480;
            }
            else
            {
                Width = m_ConfigTable.Rows[0].Field<int>("Width");
            }

            if (m_ConfigTable.Rows[0].IsNull("Height"))
            {
                Height = 536;
            }
            else
            {
                Height = m_ConfigTable.Rows[0].Field<int>("Height");
            }
        }

        public void Save()
        {
            string configFile = ".\\Config.xml";
            if (m_ConfigTable.Rows.Count > 0)
            {
                m_ConfigTable.Rows[0]["HostName"] = HostName;
                m_ConfigTable.Rows[0]["Port"] = Port;
                m_ConfigTable.Rows[0]["DeviceId"] = DeviceId;
                m_ConfigTable.Rows[0]["DeviceType"] = DeviceType;
                m_ConfigTable.Rows[0]["Width"] = Width;
                m_ConfigTable.Rows[0]["Height"] = Height;

                // WriteXml overwrites the file with every row in the table, not only row 0.
                m_ConfigTable.WriteXml(configFile);
            }
        }
    }
}
