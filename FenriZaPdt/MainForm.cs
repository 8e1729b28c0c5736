/*
 * Runs the device client's whole display as a screen-state machine. Server messages parsed by
 * ProcessMessages raise events here, and each handler sends the next protocol message through
 * ClientCommunicator and moves the form to a new ScreenState. ProcessShowScreen is the entry point
 * for changing state: it marshals to the UI thread and holds requests back while an error message
 * is showing. ShowScreen then hides every panel before showing the one for the state. Layout
 * messages become buttons, labels, text boxes and grids, placed by GridOperations and styled by
 * StyleOperations, while connection failures lead either to the configuration screen or to
 * timer-driven reconnect attempts.
 */
namespace FenriZa.Pdt
{
    #region Libraries

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Communication;
    using Communication.EventArguments;
    using ControlOperations;
    using EventArguments;
    using Operations;
    using UserControls;
    using Entities;

    #endregion

    public class MainForm : Form
    {
        #region Constantes

        /// <summary>
        /// Item type strings are matched exactly, case included, against
        /// ScreenLayoutEntity.ItemType in OnProcessMessagesScreenLayout. Any other value is skipped
        /// and produces no control.
        /// </summary>
        const string LayoutButton = "Button";
        const string LayoutLabel = "Label";
        const string LayoutTextBox = "TextBox";
        const string LayoutGrid = "Grid";
        #endregion
        #region Declarations

        private MainMenu mainMenu1;

        /// <summary>
        /// Owns the server connection: every outgoing message goes through its Send, and incoming
        /// data comes back through DataReceived.
        /// </summary>
        private readonly ClientCommunicator m_ClientCommunicator = new ClientCommunicator();

        /// <summary>
        /// Current screen, changed through ProcessShowScreen on the UI thread.
        /// OnErrorMessageControlCompleted and OnErrorConnecting also write it directly before
        /// calling ProcessShowScreen.
        /// </summary>
        private ScreenState m_ScreenState = ScreenState.None;

        /// <summary>
        /// Screen requested while an error message was showing, or else the screen the error
        /// covers; it is shown once the error is dismissed.
        /// </summary>
        private ScreenState m_NextScreenState = ScreenState.None;

        private ConnectingControl m_ConnectingControl;

        private ConfigurationControl m_ConfigurationControl;

        private WaitingControl m_WaitingControl;

        /// <summary>
        /// Shared panel for user screens. Its contents are cleared and refilled for each user
        /// layout, while each menu gets a control of its own.
        /// </summary>
        private ScreenLayoutControl m_ScreenLayoutControl;

        private ReconnectingControl m_ReconnectingControl;

        private System.Windows.Forms.Timer m_ReconnectingTimer;

        private ErrorMessageControl m_ErrorMessageControl;

        private readonly ProcessMessages m_ProcessMessages = new ProcessMessages();

        /// <summary>
        /// Menu screens are pushed as new controls; only the top one is shown, so a new menu
        /// releases the one it covers.
        /// </summary>
        private readonly Stack<ScreenLayoutControl> m_Menus = new Stack<ScreenLayoutControl>();

        /// <summary>
        /// Filled when the server asks for subscription information. The device, skin, heartbeat
        /// and confirm handlers read DeviceId from it, so they rely on that request having come
        /// first.
        /// </summary>
        private SubscriptionEntity m_SubscriptionInformation = null;

        private DeviceEntity m_DeviceInformation = null;

        /// <summary>
        /// Built from the form size and the device grid once device information arrives. Every Add
        /// method places controls through it, so a layout must not be processed before then.
        /// </summary>
        private GridOperations m_GridOperations = null;

        private readonly StyleOperations m_StyleOperations = new StyleOperations();

        /// <summary>
        /// Last button whose focus already sent a confirm, kept so that the same button regaining
        /// focus does not confirm twice.
        /// </summary>
        private Control m_LastControlFocused = null;

        /// <summary>
        /// Normal timer interval, saved while a Disconnect message imposes a one-off reconnect
        /// delay and restored on the next tick.
        /// </summary>
        private int m_PreviousInterval = 0;

        private readonly ClientSettings m_ClientSettings = new ClientSettings();

        private IContainer components = null;

        /// <summary>
        /// Delegate types used to marshal calls onto the UI thread with BeginInvoke and Invoke.
        /// </summary>
        private delegate void ParseData(string data);

        private delegate void CallShowScreen(ScreenState screenState);

        private enum ScreenState
        {
            None = 0,
            Connecting = 1,
            ErrorConnecting = 2,
            Waiting = 3,
            MenuScreen = 4,
            UserScreen = 5,
            Reconnecting = 6,
            ErrorMessage = 7,
            Disconnect = 8,
            InvalidSubscription = 9
        }

        #endregion

        #region Constructor

        public MainForm()
        {
            InitializeComponent();

            // Each ProcessMessages event maps one server message to a handler below. They fire
            // from ParseData, which OnDataReceived runs on the UI thread.
            m_ProcessMessages.RequestSubscriptionInformation += OnProcessMessagesRequestSubscriptionInformation;
            m_ProcessMessages.InvalidSubscriptionInformation += OnProcessMessagesInvalidSubscriptionInformation;
            m_ProcessMessages.ScreenLayout += OnProcessMessagesScreenLayout;
            m_ProcessMessages.DeviceInformation += OnProcessMessagesDeviceInformation;
            m_ProcessMessages.SkinInformation += OnProcessMessagesSkinInformation;
            m_ProcessMessages.Heartbeat += OnProcessMessagesHeartbeat;
            m_ProcessMessages.ErrorMessage += OnProcessMessageErrorMessage;
            m_ProcessMessages.Disconnect += OnProcessMessageDisconnect;

            // All panels fill the form and sit on top of each other, so visibility alone decides
            // which screen the user sees.
            m_ConfigurationControl.Dock = DockStyle.Fill;
            m_ConfigurationControl.Completed += OnConfigurationControlCompleted;
            m_ConnectingControl.Dock = DockStyle.Fill;
            m_WaitingControl.Dock = DockStyle.Fill;
            m_ScreenLayoutControl.Dock = DockStyle.Fill;
            m_ReconnectingControl.Dock = DockStyle.Fill;
            m_ErrorMessageControl.Dock = DockStyle.Fill;
            m_ErrorMessageControl.Completed += OnErrorMessageControlCompleted;

            // Setting up client connection callback
            ClientConnection connection = new ClientConnection();
            connection.OnErrorConnecting += OnErrorConnecting;
            
            // Settings load before the form size is taken from them and before the communicator
            // receives them. GridOperations later sizes cells from this width and height.
            m_ClientSettings.Load();
            
            this.Width = m_ClientSettings.Width;
            this.Height = m_ClientSettings.Height;
            
            // Initialize and assign client communicator
            m_ClientCommunicator.ClientConnection = connection;
            m_ClientCommunicator.DataReceived += OnDataReceived;
            m_ClientCommunicator.OnLostConnection += OnClientCommunicatorOnLostConnection;
            m_ClientCommunicator.ClientSettings = m_ClientSettings;

            // Styles load before any layout can arrive, since every Add method applies them
            // through AssignStyle.
            m_StyleOperations.Load();
        }

        /// <summary>
        /// A server-ordered disconnect delays the next reconnect by e.ReconnectTime, and
        /// OnReconnectingTimerTick restores the usual interval afterwards. With the designer's 1000
        /// ms and a ReconnectTime of 30000, the first attempt comes after 30 s and later retries
        /// come every second.
        /// </summary>
        private void OnProcessMessageDisconnect(object sender, DisconnectEventArgs e)
        {
            m_PreviousInterval = m_ReconnectingTimer.Interval;
            m_ReconnectingTimer.Interval = e.ReconnectTime;
            ProcessShowScreen(ScreenState.Disconnect);
        }

        private void OnProcessMessageErrorMessage(object sender, ErrorMessageEventArgs e)
        {
            // Dismissing the error shows the screen it covers, or the one still waiting under an
            // earlier error. The server has answered, so a connecting screen gives way to waiting.
            ScreenState nextScreenState = (m_ScreenState == ScreenState.ErrorMessage) ? m_NextScreenState : m_ScreenState;
            if (m_ScreenState == ScreenState.Connecting || m_ScreenState == ScreenState.Reconnecting || m_ScreenState == ScreenState.Disconnect)
            {
                nextScreenState = ScreenState.Waiting;
            }

            m_ErrorMessageControl.AssignError(e.ErrorCode, e.ErrorMessage);
            ProcessShowScreen(ScreenState.ErrorMessage);
            // This is set after ProcessShowScreen, which resets m_NextScreenState to None when it
            // switches screens. For example, an error over UserScreen leaves UserScreen pending; a
            // second error while the first still shows keeps UserScreen, because the state is then
            // ErrorMessage.
            m_NextScreenState = nextScreenState;
        }

        /// <summary>
        /// Replies to each heartbeat with a heartbeat message carrying the device id.
        /// </summary>
        private void OnProcessMessagesHeartbeat(object sender, EventArgs e)
        {
            m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.Heartbeat, m_SubscriptionInformation.DeviceId));
        }

        /// <summary>
        /// Received styles are stored first, and StartProcess is sent only afterwards, so layouts
        /// that follow can be styled with them.
        /// </summary>
        private void OnProcessMessagesSkinInformation(object sender, SkinInformationEventArgs e)
        {
            m_StyleOperations.Save(e.Styles);
            m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.StartProcess, m_SubscriptionInformation.DeviceId));
        }

        /// <summary>
        /// Grid dimensions and the form size fix the cell geometry for all later layouts. If the
        /// device needs skins, StartProcess waits until the skin information has been saved;
        /// otherwise it is sent at once.
        /// </summary>
        private void OnProcessMessagesDeviceInformation(object sender, DeviceInformationEventArgs e)
        {
            m_DeviceInformation = new DeviceEntity(e.SkinId)
            {
                GridColumns = e.GridColumns,
                GridRows = e.GridRows
            };

            m_GridOperations = new GridOperations(this.Width, this.Height, e.GridColumns, e.GridRows);

            if (m_DeviceInformation.RequestSkins)
            {
                m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.RequestSkinInformation, m_SubscriptionInformation.DeviceId));
            }
            else
            {
                m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.StartProcess, m_SubscriptionInformation.DeviceId));
            }
        }

        /// <summary>
        /// Builds a button from one layout item. Only Confirm buttons get behavior attached here,
        /// by sending a confirm as soon as they take focus; Refresh and Exit get none.
        /// </summary>
        private Button AddButton(ScreenLayoutEntity item)
        {
            Button result = new Button();

            m_GridOperations.AssignPosition(result, item.Column, item.Row, item.ColumnSpan, item.RowSpan);

            result.Text = item.Text;

            switch (item.ControlAction)
            {
                case ControlAction.Refresh:
                    break;
                case ControlAction.Confirm:
                    result.GotFocus += OnConfirmGotFocus;
                    break;
                case ControlAction.Exit:
                    break;
            }

            result.Name = item.Name;

            // Keep original screen layout for future use
            result.Tag = item;

            // A tab index of 999 keeps the control out of the tab order; any other value makes it
            // a tab stop.
            result.TabIndex = item.TabIndex;
            result.TabStop = (item.TabIndex != 999);

            m_StyleOperations.AssignStyle(result, item.StyleId);

            return result;
        }

        /// <summary>
        /// This fires on focus, not on click, so moving focus onto a Confirm button confirms the
        /// screen. The message carries the return variables collected by the button's parent
        /// ScreenLayoutControl, and a button outside one sends nothing. The waiting screen then
        /// shows until the server replies.
        /// </summary>
        private void OnConfirmGotFocus(object sender, EventArgs e)
        {
            // Each layout builds new buttons, so this check only skips repeated focus on the same
            // button instance.
            if (m_LastControlFocused != sender)
            {
                if (sender is Button)
                {
                    Button button = (Button)sender;

                    m_LastControlFocused = button;

                    ScreenLayoutEntity item = (ScreenLayoutEntity)button.Tag;

                    if (button.Parent is ScreenLayoutControl)
                    {
                        ScreenLayoutControl parent = (ScreenLayoutControl)button.Parent;

                        m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.ScreenLayoutConfirm
                            , m_SubscriptionInformation.DeviceId
                            , item.Name
                            , item.ProcessId
                            , parent.GetMessageData(item.ReturnVariables)));
                        
                        ProcessShowScreen(ScreenState.Waiting);
                    }
                }
            }
        }

        private Label AddLabel(ScreenLayoutEntity item)
        {
            Label result = new Label();

            m_GridOperations.AssignPosition(result, item.Column, item.Row, item.ColumnSpan, item.RowSpan);

            result.Text = item.Text;
            result.Name = item.Name;

            m_StyleOperations.AssignStyle(result, item.StyleId);

            return result;
        }

        private TextBox AddTextBox(ScreenLayoutEntity item)
        {
            TextBox result = new TextBox();

            m_GridOperations.AssignPosition(result, item.Column, item.Row, item.ColumnSpan, item.RowSpan);

            result.Text = item.Text;
            result.Name = item.Name;
            result.TabIndex = item.TabIndex;
            result.TabStop = (item.TabIndex != 999);
            // Multiline with word wrap lets long text wrap within the control's bounds instead of
            // scrolling on one line.
            result.Multiline = true;
            result.WordWrap = true;

            m_StyleOperations.AssignStyle(result, item.StyleId);

            return result;
        }

        /// <summary>
        /// Builds a read-only grid: the DataView forbids adding, editing and deleting rows.
        /// </summary>
        private DataGrid AddGrid(ScreenLayoutEntity item)
        {
            DataGrid result = new DataGrid();

            m_GridOperations.AssignPosition(result, item.Column, item.Row, item.ColumnSpan, item.RowSpan);

            result.Name = item.Name;
            result.TabIndex = item.TabIndex;
            result.TabStop = (item.TabIndex != 999);

            DataView dataView = new DataView(item.Table);

            dataView.AllowNew = false;
            dataView.AllowEdit = false;
            dataView.AllowDelete = false;

            result.DataSource = dataView;
            // Column headers show only when the layout supplies a header list.
            result.ColumnHeadersVisible = (item.ColumnHeaders != null);
            // Selecting the current row on every cell change highlights the whole row that holds
            // the current cell.
            result.CurrentCellChanged += OnDataGridCurrentCellChanged;

            // These are set by name through reflection, and a property the DataGrid type lacks is
            // skipped.
            PropertyOperations.SetProperty(result, "CaptionVisible", false);
            PropertyOperations.SetProperty(result, "FlatMode", true);
            PropertyOperations.SetProperty(result, "BorderStyle", BorderStyle.FixedSingle);

            // Column widths are computed from the grid width that AssignPosition has already set,
            // so positioning must happen before this call.
            AssignHeaders(result, item, m_StyleOperations.GetValue<bool>(item.StyleId, "HideRowSelector"));

            m_StyleOperations.AssignStyle(result, item.StyleId);

            return result;
        }

        private void OnDataGridCurrentCellChanged(object sender, EventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;

            if (dataGrid != null)
            {
                dataGrid.Select(dataGrid.CurrentRowIndex);
            }
        }

        /// <summary>
        /// Maps each table column to a text column, taking header text by index and splitting the
        /// usable width by the item's relative widths. Usable width is the grid width less 21
        /// pixels when the row selector is hidden, else less 56. For example, width 256, selector
        /// hidden and widths {1, 3} give a total of 4, a usable width of 235, and columns of 58 and
        /// 176 after truncation.
        /// </summary>
        private static void AssignHeaders(DataGrid dataGrid, ScreenLayoutEntity item, bool hideRowSelector)
        {
            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();

            int totalWidth = 0;

            // The sum covers every listed width, even entries past the last table column, and each
            // share is taken relative to that sum.
            if (item.ColumnWidths != null)
            {
                foreach (int width in item.ColumnWidths)
                {
                    totalWidth += width;
                }
            }

            int gridWidth = dataGrid.Width - (hideRowSelector ? 21 : 56);

            for (int i = 0; i < item.Table.Columns.Count; i++)
            {
                DataGridTextBoxColumn column = new DataGridTextBoxColumn();

                column.MappingName = item.Table.Columns[i].ColumnName;

                if (item.ColumnHeaders != null && i < item.ColumnHeaders.Count)
                {
                    column.HeaderText = item.ColumnHeaders[i];
                }

                if (item.ColumnWidths != null && i < item.ColumnWidths.Count)
                {
                    column.Width = (int)(gridWidth * (item.ColumnWidths[i] * 1.0 / totalWidth));
                }
                else
                {
                    // A column with no width entry gets the usable width divided by the total
                    // column count, so three columns over 235 pixels get 78 each.
                    column.Width = gridWidth / item.Table.Columns.Count;
                }

                dataGridTableStyle.GridColumnStyles.Add(column);
            }

            dataGrid.TableStyles.Add(dataGridTableStyle);
        }

        /// <summary>
        /// Turns a layout message into controls in item order, then shows them either as a user
        /// screen or as a menu. A screen type that is neither builds controls but shows nothing.
        /// </summary>
        private void OnProcessMessagesScreenLayout(object sender, ScreenLayoutEventArgs e)
        {
            List<Control> controls = new List<Control>();

            foreach (ScreenLayoutEntity item in e.Controls)
            {
                switch (item.ItemType)
                {
                    case LayoutButton:
                        controls.Add(AddButton(item));
                        break;

                    case LayoutLabel:
                        controls.Add(AddLabel(item));
                        break;

                    case LayoutTextBox:
                        controls.Add(AddTextBox(item));
                        break;

                    case LayoutGrid:
                        controls.Add(AddGrid(item));
                        break;
                }
            }

            // A user screen replaces the contents of the single shared control. A menu gets a new
            // control on the stack, in place of the menu before it.
            if (e.ScreenType == ScreenType.User)
            {
                m_ScreenLayoutControl.ClearControls();
                m_ScreenLayoutControl.AddControls(controls);

                ProcessShowScreen(ScreenState.UserScreen);
            }
            else if (e.ScreenType == ScreenType.Menu)
            {
                ScreenLayoutControl screenLayout = new ScreenLayoutControl();

                screenLayout.AddControls(controls);
                screenLayout.Dock = DockStyle.Fill;

                // Because the previous menu is disposed before the new one is pushed, the stack
                // never holds more than one control. The new menu is attached to the form later,
                // in ShowScreen.
                if (m_Menus.Count > 0)
                {
                    m_Menus.Pop().Dispose();
                }
                m_Menus.Push(screenLayout);

                ProcessShowScreen(ScreenState.MenuScreen);
            }
        }

        /// <summary>
        /// A lost connection starts the timed reconnect loop.
        /// </summary>
        private void OnClientCommunicatorOnLostConnection(object sender, EventArgs e)
        {
            ProcessShowScreen(ScreenState.Reconnecting);
        }

        private void OnProcessMessagesInvalidSubscriptionInformation(object sender, EventArgs e)
        {
            ProcessShowScreen(ScreenState.InvalidSubscription);
        }

        /// <summary>
        /// Reads the subscription details locally, sends them to the server and then waits for its
        /// answer. The stored entity supplies DeviceId for every later message.
        /// </summary>
        private void OnProcessMessagesRequestSubscriptionInformation(object sender, EventArgs e)
        {
            m_SubscriptionInformation = SubscriptionInformationOperations.GetSubscriptionInformation();

            m_ClientCommunicator.Send(ServerMessageHelper.BuildMessage(ServerMessages.SubscriptionInformation
                , m_SubscriptionInformation.DeviceType
                , m_SubscriptionInformation.DeviceId
                , m_SubscriptionInformation.LicenceCode
                , m_SubscriptionInformation.Version));

            ProcessShowScreen(ScreenState.Waiting);
        }

        /// <summary>
        /// Clearing the state first makes ProcessShowScreen switch screens instead of queueing,
        /// since it queues any request while the state is ErrorMessage.
        /// </summary>
        private void OnErrorMessageControlCompleted(object sender, EventArgs e)
        {
            m_ScreenState = ScreenState.None;
            ProcessShowScreen(m_NextScreenState);
        }

        /// <summary>
        /// Configuration finished, so the client connects again; ShowScreen starts the communicator
        /// for the Connecting state.
        /// </summary>
        private void OnConfigurationControlCompleted(object sender, EventArgs e)
        {
            ProcessShowScreen(ScreenState.Connecting);
        }

        /// <summary>
        /// Send data received through client connection and send it to ProcessMessages
        /// </summary>
        /// <param name="sender">Object that called the event</param>
        /// <param name="e">Event arguments with data received from the client connection</param>
        private void OnDataReceived(object sender, ClientDataReceivedEventArgs e)
        {
            // BeginInvoke returns without waiting, so the receiving thread is not blocked while
            // the UI thread parses the data and runs the handlers it triggers.
            BeginInvoke(new ParseData(m_ProcessMessages.ParseData), e.Data);
        }

        /// <summary>
        /// Event fired once there was an error connecting to the server
        /// </summary>
        /// <param name="sender">Who called this event</param>
        /// <param name="e">Empty event argument</param>
        private void OnErrorConnecting(object sender, EventArgs e)
        {
            // A reconnect attempt fails on the thread pool; the screen state is only used on the
            // UI thread.
            if (InvokeRequired)
            {
                // Re-enters on the UI thread with the same arguments and returns, so the rest runs
                // only there.
                Invoke(new EventHandler(OnErrorConnecting), sender, e);
                return;
            }

            // While reconnecting, or after a Disconnect, a failed connect keeps that state. Showing
            // it again restarts the timer, so attempts repeat until one succeeds. Any other failure
            // goes to the configuration screen.
            if (m_ScreenState != ScreenState.Reconnecting && m_ScreenState != ScreenState.Disconnect)
            {
                m_ScreenState = ScreenState.ErrorConnecting;
            }

            ProcessShowScreen(m_ScreenState);
        }

        /// <summary>
        /// Event fired once form is loaded
        /// </summary>
        /// <param name="sender">Who called this event</param>
        /// <param name="e">Empty event argument</param>
        private void OnMainFormLoad(object sender, EventArgs e)
        {
            // The first connection attempt begins once the form has loaded.
            ProcessShowScreen(ScreenState.Connecting);
        }

        /// <summary>
        /// Hide all controls
        /// </summary>
        private void HideAllControls()
        {
            // Every panel and menu is hidden, so only the screen that ShowScreen then chooses
            // remains visible.
            m_ConfigurationControl.Hide();
            m_ConnectingControl.Hide();
            m_WaitingControl.Hide();
            m_ScreenLayoutControl.Hide();
            m_ReconnectingControl.Hide();
            m_ErrorMessageControl.Hide();
            foreach (ScreenLayoutControl menu in m_Menus)
            {
                menu.Hide();
            }
        }

        /// <summary>
        /// Shows screen based in the received screen state
        /// </summary>
        private void ShowScreen()
        {
            // Hide all controls to show the ones required
            HideAllControls();

            // Each state shows its own panel. None hides everything and shows nothing.
            switch (m_ScreenState)
            {
                case ScreenState.Connecting:
                    m_ConnectingControl.Show();
                    // Start Client Communicator to start timeout timer
                    m_ClientCommunicator.Start();
                    break;

                case ScreenState.ErrorConnecting:

                    // Error connecting and invalid subscription share the same reset. The
                    // communicator stops, host and port are blanked, the stored subscription is
                    // cleared, and the configuration panel shows, filled from the settings, with a
                    // message.
                    m_ClientCommunicator.Stop();

                    // Reset ClientConnection information to avoid reconnection problems
                    m_ClientCommunicator.ClientConnection.HostName = string.Empty;
                    m_ClientCommunicator.ClientConnection.Port = 0;

                    SubscriptionInformationOperations.Clear();

                    m_ConfigurationControl.AssignClientConnection(m_ClientSettings);
                    m_ConfigurationControl.Message = "Error connecting";
                    m_ConfigurationControl.Show();

                    break;

                case ScreenState.InvalidSubscription:

                    m_ClientCommunicator.Stop();

                    // Reset ClientConnection information to avoid reconnection problems
                    m_ClientCommunicator.ClientConnection.HostName = string.Empty;
                    m_ClientCommunicator.ClientConnection.Port = 0;

                    SubscriptionInformationOperations.Clear();

                    m_ConfigurationControl.AssignClientConnection(m_ClientSettings);
                    m_ConfigurationControl.Message = "Invalid subscription";
                    m_ConfigurationControl.Show();

                    break;

                case ScreenState.Waiting:
                    m_WaitingControl.Show();
                    break;

                case ScreenState.MenuScreen:
                    // MenuScreen is requested only right after a push, so the stack is not empty
                    // here; Peek would throw on an empty stack. A menu is attached to the form the
                    // first time it is shown.
                    ScreenLayoutControl menu = m_Menus.Peek();
                    if (menu.Parent == null)
                    {
                        menu.Parent = this;
                    }
                    menu.ShowScreen();
                    break;

                case ScreenState.UserScreen:
                    // The shared layout control already holds the new controls placed by
                    // OnProcessMessagesScreenLayout.
                    m_ScreenLayoutControl.ShowScreen();
                    break;

                case ScreenState.Reconnecting:
                case ScreenState.Disconnect:
                    // Stop m_ClientCommunicator processing, so OnLostConnection won't
                    // be triggered twice
                    m_ClientCommunicator.Stop();
                    m_ReconnectingControl.Show();
                    ReconnectToClient();
                    break;

                case ScreenState.ErrorMessage:
                    m_ErrorMessageControl.Show();
                    break;
            }
            
            // Forces an immediate repaint of the form and whichever panel is now visible.
            this.Refresh();
        }

        /// <summary>
        /// Reconnects to client
        /// </summary>
        private void ReconnectToClient()
        {
            // Only arms the timer, and each tick makes one attempt. A failed attempt re-enters
            // ShowScreen through OnErrorConnecting, which arms the timer again.
            m_ReconnectingTimer.Enabled = true;
        }

        /// <summary>
        /// Event fired once the time configured to reconnect has passed
        /// </summary>
        /// <param name="sender">Who called the event</param>
        /// <param name="e">Empty event argument</param>
        private void OnReconnectingTimerTick(object sender, EventArgs e)
        {
            // The timer is stopped before connecting, so a slow Start is not overlapped by another
            // tick.
            m_ReconnectingTimer.Enabled = false;
            // Only the first attempt after a Disconnect uses the server's delay; later retries
            // fall back to the saved interval.
            if (m_ScreenState == ScreenState.Disconnect)
            {
                m_ReconnectingTimer.Interval = m_PreviousInterval;
            }
            
            // Start runs on the thread pool so a blocking connect does not freeze the UI. A
            // failure comes back through OnErrorConnecting, which marshals to the UI thread.
            ThreadPool.QueueUserWorkItem(o => m_ClientCommunicator.Start());
        }

        /// <summary>
        /// Sets up screen state and invokes necessary method
        /// </summary>
        /// <param name="screenState">Screen state to set up</param>
        private void ProcessShowScreen(ScreenState screenState)
        {
            // The screen state is read and written on the UI thread only. Invoke blocks the
            // calling thread until the screen is switched, so the caller sees the new state in
            // place.
            if (InvokeRequired)
            {
                Invoke(new CallShowScreen(ProcessShowScreen), screenState);
            }
            else if (m_ScreenState == ScreenState.ErrorMessage && screenState != ScreenState.ErrorMessage)
            {
                // While an error is showing, a new screen is only remembered, the latest request
                // wins, and it appears when the error is dismissed. A further error passes through
                // and replaces the message.
                m_NextScreenState = screenState;
            }
            else
            {
                // Switching screens clears any pending screen, so a caller that needs one after an
                // error must set it afterwards.
                m_ScreenState = screenState;
                m_NextScreenState = ScreenState.None;
                ShowScreen();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.m_ReconnectingTimer = new System.Windows.Forms.Timer();
            this.m_ErrorMessageControl = new FenriZa.Pdt.UserControls.ErrorMessageControl();
            this.m_ReconnectingControl = new FenriZa.Pdt.UserControls.ReconnectingControl();
            this.m_ScreenLayoutControl = new FenriZa.Pdt.UserControls.ScreenLayoutControl();
            this.m_WaitingControl = new FenriZa.Pdt.UserControls.WaitingControl();
            this.m_ConfigurationControl = new FenriZa.Pdt.UserControls.ConfigurationControl();
            this.m_ConnectingControl = new FenriZa.Pdt.UserControls.ConnectingControl();
            this.SuspendLayout();
            // 
            // m_ReconnectingTimer
            // 
            this.m_ReconnectingTimer.Interval = 1000;
            this.m_ReconnectingTimer.Tick += new System.EventHandler(this.OnReconnectingTimerTick);
            // 
            // m_ErrorMessageControl
            // 
            this.m_ErrorMessageControl.BackColor = System.Drawing.Color.Black;
            this.m_ErrorMessageControl.Location = new System.Drawing.Point(327, 12);
            this.m_ErrorMessageControl.Name = "m_ErrorMessageControl";
            this.m_ErrorMessageControl.Size = new System.Drawing.Size(127, 221);
            this.m_ErrorMessageControl.TabIndex = 5;
            this.m_ErrorMessageControl.Visible = false;
            // 
            // m_ReconnectingControl
            // 
            this.m_ReconnectingControl.BackColor = System.Drawing.Color.Black;
            this.m_ReconnectingControl.Location = new System.Drawing.Point(33, 354);
            this.m_ReconnectingControl.Name = "m_ReconnectingControl";
            this.m_ReconnectingControl.Size = new System.Drawing.Size(120, 140);
            this.m_ReconnectingControl.TabIndex = 4;
            // 
            // m_ScreenLayoutControl
            // 
            this.m_ScreenLayoutControl.BackColor = System.Drawing.Color.Black;
            this.m_ScreenLayoutControl.Location = new System.Drawing.Point(266, 354);
            this.m_ScreenLayoutControl.Name = "m_ScreenLayoutControl";
            this.m_ScreenLayoutControl.Size = new System.Drawing.Size(156, 127);
            this.m_ScreenLayoutControl.TabIndex = 3;
            // 
            // m_WaitingControl
            // 
            this.m_WaitingControl.BackColor = System.Drawing.Color.Black;
            this.m_WaitingControl.Location = new System.Drawing.Point(3, 117);
            this.m_WaitingControl.Name = "m_WaitingControl";
            this.m_WaitingControl.Size = new System.Drawing.Size(132, 130);
            this.m_WaitingControl.TabIndex = 2;
            // 
            // m_ConfigurationControl
            // 
            this.m_ConfigurationControl.BackColor = System.Drawing.Color.White;
            this.m_ConfigurationControl.Location = new System.Drawing.Point(173, 12);
            this.m_ConfigurationControl.Name = "m_ConfigurationControl";
            this.m_ConfigurationControl.Size = new System.Drawing.Size(103, 117);
            this.m_ConfigurationControl.TabIndex = 1;
            // 
            // m_ConnectingControl
            // 
            this.m_ConnectingControl.BackColor = System.Drawing.Color.Black;
            this.m_ConnectingControl.Location = new System.Drawing.Point(0, 3);
            this.m_ConnectingControl.Name = "m_ConnectingControl";
            this.m_ConnectingControl.Size = new System.Drawing.Size(117, 108);
            this.m_ConnectingControl.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.m_ErrorMessageControl);
            this.Controls.Add(this.m_ReconnectingControl);
            this.Controls.Add(this.m_ScreenLayoutControl);
            this.Controls.Add(this.m_WaitingControl);
            this.Controls.Add(this.m_ConfigurationControl);
            this.Controls.Add(this.m_ConnectingControl);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "PDT";
            this.Load += new System.EventHandler(this.OnMainFormLoad);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
