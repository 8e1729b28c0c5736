/*
 * Runs the terminal end to end. Each test starts MainForm through Terminal on a UI thread of its
 * own, plays the server on a loopback listener, and checks which screen control becomes visible
 * and what the client sends back. Messages are frames of '|'-separated fields; a screen is a
 * '`'-separated list of controls, each 15 '~'-separated fields built by Item. UI state is read
 * through Terminal.Ui and polled with Until, since the form lives on another thread, and disposing
 * the Terminal quiets the client and closes the form.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FenriZa.Pdt.UserControls;
using Xunit;

namespace FenriZa.Pdt.Tests
{
    /// <summary>
    /// One test for each thing the terminal does, through MainForm as Program.Main runs it. The
    /// test plays the server; from the device information on it answers the subscription as an
    /// accepting server would.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// A grid table in wire form: column names "A^B", then after '#' one row of two Base64
        /// cells separated by '^'.
        /// </summary>
        const string Table = "A^B#eA==^eQ==";

        /// <summary>
        /// One screen control: its 15 fields, with the text Base64-encoded and process id 7.
        /// </summary>
        static string Item(string type, int column, int row, int columnSpan, int rowSpan, string text, string action, string returnVariables, int styleId, string name, int tabIndex, string table = "", string widths = "")
        {
            // Field order is type, column, row, column span, row span, text, action, return
            // variables, style id, name, process id, tab index, table, headers and widths; headers
            // "First#Second" go out only when a table is given.
            return string.Join("~", type, column, row, columnSpan, rowSpan, Base64Encoding.ToBase64(text), action, returnVariables, styleId, name, 7, tabIndex, table, table == "" ? "" : "First#Second", widths);
        }

        static Control Child(Control parent, string name)
        {
            return parent.Controls[name];
        }

        [Fact]
        public void StartOpensTheWindowFromTheSettingsAndConnects()
        {
            using (Terminal terminal = new Terminal())
            {
                // The change is saved after the port, so the form reads a 400 by 500 size from
                // Config.xml when it opens.
                terminal.Run(change: settings => { settings.Width = 400; settings.Height = 500; });
                terminal.Accept();
                Assert.True(terminal.Shows<ConnectingControl>());
                Assert.Equal(new Size(400, 500), terminal.Ui(() => terminal.Form.Size));
            }
        }

        [Fact]
        public void ConnectionRefusedShowsTheConfigurationAndOkConnectsWithIt()
        {
            int closedPort = Terminal.ClosedPort();

            using (Terminal terminal = new Terminal())
            {
                // Settings that point at a port with no listener make the first connect fail.
                terminal.Run(closedPort);
                ConfigurationControl configuration = terminal.Find<ConfigurationControl>();
                terminal.Until(() => configuration.Visible && configuration.Message == "Error connecting");
                // The configuration screen shows the port from the saved settings, so the user can
                // correct it there.
                Assert.Equal(closedPort.ToString(), terminal.Ui(() => Child(configuration, "m_Port").Text));

                terminal.Ui(() =>
                {
                    // Typing the listener's port and pressing OK must both reconnect, which Accept
                    // checks, and save the port, which the reloaded settings check.
                    Child(configuration, "m_Port").Text = terminal.Port.ToString();
                    ((Button)Child(configuration, "m_OkButton")).PerformClick();
                    return true;
                });
                terminal.Accept();

                ClientSettings saved = new ClientSettings();
                saved.Load();
                Assert.Equal(terminal.Port, saved.Port);
            }
        }

        [Fact]
        public void SubscriptionIsAnsweredAndWaits()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.Subscribe();
                terminal.Until(() => terminal.Find<WaitingControl>().Visible);
            }
        }

        [Fact]
        public void InvalidSubscriptionClosesAndShowsTheConfiguration()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.Subscribe();
                // Refused: the client closes the connection, so Receive reads end-of-stream and
                // gives null.
                terminal.Send("InvalidSubscriptionInformation");

                Assert.Null(terminal.Receive());
                ConfigurationControl configuration = terminal.Find<ConfigurationControl>();
                terminal.Until(() => configuration.Visible && configuration.Message == "Invalid subscription");
            }
        }

        [Fact]
        public void DeviceInformationAsksForTheSkinAndSkinInformationStartsTheProcess()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                // BehindSubscription asserts each reply itself: RequestSkinInformation after
                // DeviceInformation, then StartProcess after SkinInformation.
                terminal.BehindSubscription();
            }
        }

        [Fact]
        public void ScreenLayoutBuildsTheControlsAtTheirCellsWithTheirStyles()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                // Skin styles follow as '|' fields "id^name~value": style 1 sets a background
                // colour, style 2 hides a grid's row selector.
                terminal.BehindSubscription("|1^Background~#FF102030|2^HideRowSelector~true");

                terminal.Send("ScreenLayout|Menu|" + Item("Button", 0, 0, 4, 1, "Menu", "None", "", -1, "M", 999));
                // Menu screens are told apart by the control name they hold, since the form may
                // hold more than one ScreenLayoutControl.
                terminal.Until(() => terminal.Form.Controls.OfType<ScreenLayoutControl>().Any(s => s.Visible && s.Controls.ContainsKey("M")));

                // A later menu releases the one it covers, so the form holds it and the user screen.
                terminal.Send("ScreenLayout|Menu|" + Item("Button", 0, 0, 4, 1, "Menu", "None", "", -1, "M2", 999));
                terminal.Until(() => terminal.Form.Controls.OfType<ScreenLayoutControl>().Any(s => s.Visible && s.Controls.ContainsKey("M2")));
                Assert.Equal(2, terminal.Ui(() => terminal.Form.Controls.OfType<ScreenLayoutControl>().Count()));

                terminal.Send("ScreenLayout|User|" + string.Join("`",
                    Item("Label", 1, 2, 2, 1, "Name", "None", "", 1, "L", 999),
                    Item("TextBox", 0, 3, 4, 1, "", "None", "", -1, "T", 1),
                    Item("Grid", 0, 4, 4, 3, "", "None", "", 2, "G", 2, Table, "1#3"),
                    Item("Button", 0, 7, 4, 1, "Next", "None", "", -1, "B", 3)));
                ScreenLayoutControl user = terminal.Find<ScreenLayoutControl>();
                terminal.Until(() => user.Visible && user.Controls.Count == 4);
                // Showing the user screen hides the menu, so only one screen control is visible.
                Assert.Equal(1, terminal.Ui(() => terminal.Form.Controls.OfType<ScreenLayoutControl>().Count(s => s.Visible)));

                // Each row is the usable height divided by 8, and each column 480 / 4 = 120 wide,
                // so the label at column 1 spanning 2 sits at x 120 with width 240.
                int rowHeight = ((Screen.PrimaryScreen.Bounds.Height > 640 ? 536 - 38 : 536) / 8);
                terminal.Ui(() =>
                {
                    Control label = Child(user, "L");
                    Assert.Equal(new Rectangle(120, 2 * rowHeight, 240, rowHeight), label.Bounds);
                    Assert.Equal(Color.FromArgb(16, 32, 48).ToArgb(), label.BackColor.ToArgb());
                    Assert.Equal("Name", label.Text);

                    DataGrid grid = (DataGrid)Child(user, "G");
                    Assert.Equal(new Rectangle(0, 4 * rowHeight, 480, 3 * rowHeight), grid.Bounds);
                    GridColumnStylesCollection columns = grid.TableStyles[0].GridColumnStyles;
                    // Widths "1#3" are relative: the columns get 114 and 344, one to three of a
                    // width a little under the grid's 480.
                    Assert.Equal(new[] { 114, 344 }, new[] { columns[0].Width, columns[1].Width });
                    // Header text comes from the "First#Second" field, not from the table's column
                    // names A and B.
                    Assert.Equal("First", columns[0].HeaderText);
                    return true;
                });
                // T has the lowest tab index, 1, of the controls given, so it should take focus.
                terminal.Until(() => Child(user, "T").Focused);

                terminal.Send("ScreenLayout|User|" + Item("Label", 0, 0, 1, 1, "Again", "None", "", -1, "L2", 999));
                // A new user screen replaces the controls in the same ScreenLayoutControl instead
                // of adding to them.
                terminal.Until(() => user.Controls.Count == 1 && user.Controls.ContainsKey("L2"));
            }
        }

        [Fact]
        public void ConfirmSendsTheReturnVariablesWhenItsButtonGetsFocus()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.BehindSubscription();

                // The Confirm button has tab index 0, so it takes focus as soon as the screen is
                // shown, and that focus alone sends the message.
                terminal.Send("ScreenLayout|User|" + string.Join("`",
                    Item("TextBox", 0, 0, 4, 1, "abc", "None", "", -1, "T", 1),
                    Item("Grid", 0, 1, 4, 3, "", "None", "", -1, "G", 2, Table),
                    Item("Button", 0, 7, 4, 1, "OK", "Confirm", "G#T", -1, "C", 0)));

                // The reply holds the device id, the button name and process id 7, then the values
                // of return variables "G#T" in the controls' order: the text box's "abc" in Base64
                // and the grid's headers with its row.
                Assert.Equal("ScreenLayoutConfirm|DeviceId1|C|7|Single~T~YWJj`Row~G~A^B#eA==^eQ==", terminal.Receive());
                // After confirming, the terminal waits for the server's next screen.
                terminal.Until(() => terminal.Find<WaitingControl>().Visible);
            }
        }

        [Fact]
        public void HeartbeatIsAnswered()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.Subscribe();
                terminal.Send("Heartbeat");
                // The heartbeat reply carries the device id from the settings.
                Assert.Equal("Heartbeat|DeviceId1", terminal.Receive());
            }
        }

        [Fact]
        public void ErrorMessageHoldsTheScreensThatArriveUntilOk()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.BehindSubscription();

                terminal.Send("ErrorMessage|E7|Disk full");
                ErrorMessageControl error = terminal.Find<ErrorMessageControl>();
                terminal.Until(() => error.Visible);
                // The error screen shows the code and the text, the two fields after the type.
                Assert.Equal("E7 Disk full", terminal.Ui(() => Child(error, "m_ErrorCode").Text + " " + Child(error, "m_ErrorMessage").Text));

                terminal.Send("ScreenLayout|Menu|" + Item("Label", 0, 0, 1, 1, "Menu", "None", "", -1, "M", 999));
                terminal.Send("ScreenLayout|User|" + Item("Label", 0, 0, 1, 1, "User", "None", "", -1, "U", 999));
                ScreenLayoutControl user = terminal.Find<ScreenLayoutControl>();
                terminal.Until(() => user.Controls.ContainsKey("U"));
                // Screens arriving while the error is shown are applied but stay hidden behind it.
                Assert.True(terminal.Ui(() => error.Visible && !user.Visible));

                terminal.Ui(() => { ((Button)Child(error, "m_OkButton")).PerformClick(); return true; });
                // OK hides the error and shows the latest user screen, with only one screen
                // control visible.
                Assert.True(terminal.Ui(() => user.Visible && !error.Visible));
                Assert.Equal(1, terminal.Ui(() => terminal.Form.Controls.OfType<ScreenLayoutControl>().Count(s => s.Visible)));

                // With nothing arriving meanwhile, OK shows the screen under the errors again.
                terminal.Send("ErrorMessage|E8|Again");
                terminal.Send("ErrorMessage|E9|Twice");
                // The second error replaces the first in the same control; waiting for E9 makes
                // sure both arrived before OK is pressed.
                terminal.Until(() => error.Visible && Child(error, "m_ErrorCode").Text == "E9");
                terminal.Ui(() => { ((Button)Child(error, "m_OkButton")).PerformClick(); return true; });
                Assert.True(terminal.Ui(() => user.Visible && !error.Visible));
            }
        }

        [Fact]
        public void DisconnectReconnectsAfterTheGivenTimeThenEverySecond()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.Subscribe();

                // The field is a delay in milliseconds: the client closes at once, so Receive
                // gives null, and connects again after about 2500 ms, the range allowing for
                // timing slack.
                terminal.Send("Disconnect|2500");
                Assert.Null(terminal.Receive());
                Stopwatch watch = Stopwatch.StartNew();
                Assert.True(terminal.Shows<ReconnectingControl>());
                terminal.Accept();
                Assert.InRange(watch.ElapsedMilliseconds, 2000, 5000);

                // Losing the connection after that reconnect is retried within about a second.
                terminal.CloseConnection();
                watch.Restart();
                terminal.Accept();
                Assert.InRange(watch.ElapsedMilliseconds, 500, 2000);

                // A failed reconnect after a Disconnect keeps retrying.
                terminal.StopListening();
                terminal.Send("Disconnect|100");
                Assert.Null(terminal.Receive());
                // 1500 ms covers the 100 ms delay and then refused retries against the stopped
                // listener, while the reconnecting screen stays up.
                Thread.Sleep(1500);
                Assert.True(terminal.Shows<ReconnectingControl>());
                terminal.StartListening();
                terminal.Accept();
            }
        }

        [Fact]
        public void LostConnectionRetriesUntilTheServerAnswers()
        {
            using (Terminal terminal = new Terminal())
            {
                terminal.Run();
                terminal.Accept();

                terminal.StopListening();
                terminal.CloseConnection();
                terminal.Until(() => terminal.Find<ReconnectingControl>().Visible);
                // After 2.5 s of refused connects the terminal must still be on the reconnecting
                // screen, still retrying.
                Thread.Sleep(2500);
                Assert.True(terminal.Shows<ReconnectingControl>());

                // Listening again on the same port lets the retrying client get through.
                terminal.StartListening();
                terminal.Accept();
            }
        }
    }
}
