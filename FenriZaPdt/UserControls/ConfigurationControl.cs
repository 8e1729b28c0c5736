/*
 * Edits a ClientSettings object through text boxes for host, port, device id, device type, width
 * and height. AssignClientConnection stores the object and fills the boxes. The OK click copies
 * the boxes back, calls Save on the object and raises Completed. Until AssignClientConnection has
 * run, OK does nothing.
 */
using System;
using System.Windows.Forms;
using FenriZa.Pdt.Entities;



namespace FenriZa.Pdt.UserControls
{
    public partial class ConfigurationControl : UserControl
    {

        #region Private Members

        
        /// <summary>
        /// Stays null until AssignClientConnection runs; while it is null, the OK click is ignored.
        /// </summary>
        private ClientSettings m_ClientSettings = null;

        #endregion

        #region Constructors


        public ConfigurationControl()
        {
            InitializeComponent();
        }

       
        #endregion

        #region Public Events

        /// <summary>
        /// Raised after the OK click has written and saved the settings; it is not raised when no
        /// settings are assigned.
        /// </summary>
        public event EventHandler Completed;

        #endregion

        #region Public Properties

        /// <summary>
        /// Text of the red, centred label beneath the fields.
        /// </summary>
        public String Message
        {
            get
            {
                return m_MessageLabel.Text;
            }
            set
            {
                m_MessageLabel.Text = value;
            }
        }

        #endregion

        #region Public Methods

        public void AssignClientConnection(ClientSettings clientSettings)
        {
            if (clientSettings == null)
            {
                throw new ArgumentNullException("clientSettings");
            }

            m_ClientSettings = clientSettings;

            m_HostName.Text =m_ClientSettings.HostName;
             
            m_Port.Text = m_ClientSettings.Port.ToString();

            m_DeviceId.Text = m_ClientSettings.DeviceId;

            m_DeviceType.Text = m_ClientSettings.DeviceType;

            m_Width.Text = m_ClientSettings.Width.ToString();

            m_Height.Text = m_ClientSettings.Height.ToString();

        }


        #endregion

        #region Private Methods

        private void OnOkButtonClick(object sender, System.EventArgs e)
        {
            if (m_ClientSettings != null)
            {
                m_ClientSettings.HostName = m_HostName.Text;
                try
                {
                    // An empty or non-numeric value such as "80a" fails to parse and is ignored,
                    // so the previous Port stays; Width and Height below work the same way.
                    m_ClientSettings.Port = int.Parse(m_Port.Text);
                }
                catch
                {
                }

                m_ClientSettings.DeviceId = m_DeviceId.Text;
                m_ClientSettings.DeviceType = m_DeviceType.Text;
                try
                {
                    m_ClientSettings.Width = int.Parse(m_Width.Text);
                }
                catch
                {
                }
                try
                {
                    m_ClientSettings.Height = int.Parse(m_Height.Text);
                }
                catch
                {
                }
                // Runs even when some numbers were rejected, so those fields are saved with their
                // old values.
                m_ClientSettings.Save();
                // Copied to a local so that a handler removed between the check and the call
                // cannot leave a null delegate.
                EventHandler completed = Completed;
                if (completed != null)
                {
                    completed(this, EventArgs.Empty);
                }
            }
        }

        #endregion
    }
}
