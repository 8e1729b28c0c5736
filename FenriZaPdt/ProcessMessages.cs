/*
 * Parses the server's delimited text messages and raises a matching event for each recognised one.
 * ParseData splits the input on DataSeparator and parses the first part case-insensitively as
 * ClientMessages. It then checks the exact part count for that type, converts the fields, and
 * passes them to one private Process method, which invokes the matching backing delegate. Screen
 * layout and skin information messages are first parsed into nested entity lists using further
 * separators. The only shared state is the set of backing delegates, whose add and remove lock the
 * instance. Parsing keeps no state between calls, and malformed input surfaces as exceptions from
 * ParseData rather than as events.
 */
using FenriZa.Pdt.Entities;
using FenriZa.Pdt.EventArguments;
using FenriZa.Pdt.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace FenriZa.Pdt
{
    /// <summary>
    /// Splits pipe-separated server messages and raises one event per message type. Field positions
    /// and segment counts below are fixed by the message format.
    /// </summary>
    public class ProcessMessages
    {
        #region [ Constants ]

        /// <summary>
        /// Index into the '|' split of the whole message; the message type name is always first.
        /// </summary>
        private const int MessageTypePosition = 0;
        /// <summary>
        /// These index into the DataSeparator split of a ScreenLayout message. Because
        /// ScreenLayoutMessageSegments is 3, the controls field is the last part and cannot itself
        /// contain DataSeparator.
        /// </summary>
        private const int ScreenTypePosition = 1;
        private const int ScreenControlsPosition = 2;
        /// <summary>
        /// Indexes from here through ScreenLayoutColumnWidthsPosition are into one control's '~'
        /// split and must stay below ScreenLayoutControlItems.
        /// </summary>
        private const int ScreenLayoutItemTypePosition = 0;
        /// <summary>
        /// Column and row place the control, and the two spans size it. All four are parsed as
        /// invariant-culture integers, so an empty field throws FormatException.
        /// </summary>
        private const int ScreenLayoutColumnPosition = 1;
        private const int ScreenLayoutRowPosition = 2;
        private const int ScreenLayoutColumnSpanPosition = 3;
        private const int ScreenLayoutRowSpanPosition = 4;
        private const int ScreenLayoutTextPosition = 5;
        private const int ScreenLayoutControlActionPosition = 6;
        private const int ScreenLayoutReturnVariablesPosition = 7;
        private const int ScreenLayoutStyleIdPosition = 8;
        private const int ScreenLayoutNamePosition = 9;
        private const int ScreenLayoutProcessIdPosition = 10;
        private const int ScreenLayoutTabIndexPosition = 11;
        private const int ScreenLayoutTablePosition = 12;
        private const int ScreenLayoutColumnHeadersPosition = 13;
        private const int ScreenLayoutColumnWidthsPosition = 14;
        /// <summary>
        /// DeviceInformation fields follow the type at positions 1 to 3, matching a segment count
        /// of 4. For parts type, 3, 4 and 6, the event gets SkinId 3, GridColumns 4 and GridRows 6.
        /// </summary>
        private const int DeviceInformationSkinIdPosition = 1;
        private const int DeviceInformationGridColumnsPosition = 2;
        private const int DeviceInformationGridRowsPosition = 3;
        /// <summary>
        /// ErrorMessage carries the code and the text as raw strings. Neither is converted, so any
        /// text, including an empty one, reaches the handlers.
        /// </summary>
        private const int ErrorMessageErrorCodePosition = 1;
        private const int ErrorMessageErrorMessagePosition = 2;
        /// <summary>
        /// Disconnect carries a single integer after the type, which is why DisconnectSegments is
        /// 2.
        /// </summary>
        private const int DisconnectReconnectTimePosition = 1;

        /// <summary>
        /// Segment counts are compared for exact equality with the full split length, including the
        /// type. A trailing DataSeparator adds an empty part, so Heartbeat followed by
        /// DataSeparator has 2 parts and throws MessageException.
        /// </summary>
        private const int RequestSubscriptionInformationMessageSegments = 1;
        private const int InvalidSubscriptionInformationMessageSegments = 1;
        private const int HeartbeatMessageSegments = 1;
        private const int DeviceInformationMessageSegments = 4;
        /// <summary>
        /// A screen layout has type, screen type and one field holding all controls, so it always
        /// has exactly three segments.
        /// </summary>
        private const int ScreenLayoutMessageSegments = 3;
        private const int ErrorMessageSegments = 3;
        private const int DisconnectSegments = 2;
        /// <summary>
        /// Every control in a screen layout must have exactly 15 '~' segments, positions 0 to 14.
        /// </summary>
        private const int ScreenLayoutControlItems = 15;

        #endregion

        #region [ Constructors ]



        #endregion

        #region [ Events ]

        #region [ RequestSubscriptionInformation ]

        /// <summary>
        /// This backing delegate is null while no handler is attached, and the Process method tests
        /// for that before invoking.
        /// </summary>
        private event EventHandler m_RequestSubscriptionInformation;
        public event EventHandler RequestSubscriptionInformation
        {
            // Handler changes lock on this instance; the Process methods copy the delegate before
            // invoking so a concurrent remove cannot null it mid-call.
            add { lock (this) { m_RequestSubscriptionInformation += value; } }
            remove { lock (this) { m_RequestSubscriptionInformation -= value; } }
        }

        #endregion

        #region [ InvalidSubscriptionInformation ]

        private event EventHandler m_InvalidSubscriptionInformation;
        public event EventHandler InvalidSubscriptionInformation
        {
            add { lock (this) { m_InvalidSubscriptionInformation += value; } }
            remove { lock (this) { m_InvalidSubscriptionInformation -= value; } }
        }

        #endregion

        #region [ ScreenLayout ]

        private event EventHandler<ScreenLayoutEventArgs> m_ScreenLayout;
        public event EventHandler<ScreenLayoutEventArgs> ScreenLayout
        {
            add { lock (this) { m_ScreenLayout += value; } }
            remove { lock (this) { m_ScreenLayout -= value; } }
        }

        #endregion

        #region [ DeviceInformation ]

        private event EventHandler<DeviceInformationEventArgs> m_DeviceInformation;
        public event EventHandler<DeviceInformationEventArgs> DeviceInformation
        {
            add { lock (this) { m_DeviceInformation += value; } }
            remove { lock (this) { m_DeviceInformation -= value; } }
        }

        #endregion

        #region [ SkinInformation ]

        private event EventHandler<SkinInformationEventArgs> m_SkinInformation;
        public event EventHandler<SkinInformationEventArgs> SkinInformation
        {
            add { lock (this) { m_SkinInformation += value; } }
            remove { lock (this) { m_SkinInformation -= value; } }
        }

        #endregion

        #region [ Heartbeat ]

        private event EventHandler m_Heartbeat;
        public event EventHandler Heartbeat
        {
            add { lock (this) { m_Heartbeat += value; } }
            remove { lock (this) { m_Heartbeat -= value; } }
        }

        #endregion

        #region [ Error Message ]

        private event EventHandler<ErrorMessageEventArgs> m_ErrorMessage;
        public event EventHandler<ErrorMessageEventArgs> ErrorMessage
        {
            add { lock (this) { m_ErrorMessage += value; } }
            remove { lock (this) { m_ErrorMessage -= value; } }
        }

        #endregion

        #region [ Disconnect ]

        private event EventHandler<DisconnectEventArgs> m_Disconnect;
        public event EventHandler<DisconnectEventArgs> Disconnect
        {
            add { lock (this) { m_Disconnect += value; } }
            remove { lock (this) { m_Disconnect -= value; } }
        }

        #endregion

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Throws ArgumentNullException on null or empty input, MessageException on a wrong segment
        /// count, and lets Enum.Parse and number conversion errors propagate.
        /// </summary>
        public void ParseData(string data)
        {
            // The empty check runs before splitting because Split on an empty string gives one
            // empty part. Enum.Parse would then reject that part with ArgumentException instead.
            if (string.IsNullOrEmpty(data))
            {
                throw new ArgumentNullException("data");
            }

            // Empty entries are kept in the split, and the exact segment-count checks below depend
            // on that.
            string[] parsedData = data.Split(Constants.DataSeparator);
            // Parsing ignores case, so "heartbeat" and "Heartbeat" both match; an unknown name
            // throws ArgumentException.
            ClientMessages clientMessages = (ClientMessages)Enum.Parse(typeof(ClientMessages), parsedData[MessageTypePosition], true);
            // There is no default case. A parsed value that matches none of the cases, such as a
            // numeric string that Enum.Parse accepts, is ignored with no event and no exception.
            switch (clientMessages)
            {
                #region [ RequestSubscriptionInformation ]

                case ClientMessages.RequestSubscriptionInformation:
                    // A request carries nothing but its type, so any extra part is rejected.
                    if (parsedData.Length == RequestSubscriptionInformationMessageSegments)
                    {
                        // Process Request Subscription Information
                        ProcessRequestSubscriptionInformation();
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.RequestSubscriptionInformation.ToString(), RequestSubscriptionInformationMessageSegments));
                    }
                    break;

                #endregion

                #region [ DeviceInformation ]

                case ClientMessages.DeviceInformation:
                    // All three conversions run before the event method is called. A non-numeric
                    // field throws FormatException and an out-of-range one throws
                    // OverflowException, and in either case no event is raised.
                    if (parsedData.Length == DeviceInformationMessageSegments)
                    {
                        // Process Device Information
                        ProcessDeviceInformation(Convert.ToInt32(parsedData[DeviceInformationSkinIdPosition], CultureInfo.InvariantCulture), Convert.ToInt32(parsedData[DeviceInformationGridColumnsPosition], CultureInfo.InvariantCulture), Convert.ToInt32(parsedData[DeviceInformationGridRowsPosition], CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.DeviceInformation.ToString(), DeviceInformationMessageSegments));
                    }
                    break;

                #endregion

                #region [ SkinInformation ]

                // Skin information takes any number of segments, including none, which raises the
                // event with an empty style list.
                case ClientMessages.SkinInformation:
                    // Process Skin Information
                    ProcessSkinInformation(parsedData);
                    break;

                #endregion

                #region [ InvalidSubscriptionInformation ]

                case ClientMessages.InvalidSubscriptionInformation:
                    if (parsedData.Length == InvalidSubscriptionInformationMessageSegments)
                    {
                        ProcessInvalidSubscriptionInformation();
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.InvalidSubscriptionInformation.ToString(), InvalidSubscriptionInformationMessageSegments));
                    }
                    break;

                #endregion

                #region [ ScreenLayout ]

                case ClientMessages.ScreenLayout:
                    // The screen type is parsed case-insensitively before any control is read, and
                    // an unknown name throws ArgumentException.
                    if (parsedData.Length == ScreenLayoutMessageSegments)
                    {
                        // Process Screen Layout
                        ProcessScreenLayout((ScreenType)Enum.Parse(typeof(ScreenType), parsedData[ScreenTypePosition], true), parsedData[ScreenControlsPosition]);
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.ScreenLayout.ToString(), ScreenLayoutMessageSegments));
                    }
                    break;

                #endregion

                #region [ Heartbeat ]

                case ClientMessages.Heartbeat:
                    if (parsedData.Length == HeartbeatMessageSegments)
                    {
                        // Process Heartbeat
                        ProcessHeartbeat();
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.Heartbeat.ToString(), HeartbeatMessageSegments));
                    }
                    break;

                #endregion

                #region [ ErrorMessage ]

                case ClientMessages.ErrorMessage:
                    if (parsedData.Length == ErrorMessageSegments)
                    {
                        ProcessErrorMessage(parsedData[ErrorMessageErrorCodePosition], parsedData[ErrorMessageErrorMessagePosition]);
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.ErrorMessage, ErrorMessageSegments));
                    }
                    break;

                #endregion

                #region [ Disconnect ]

                case ClientMessages.Disconnect:
                    if (parsedData.Length == DisconnectSegments)
                    {
                        // Reconnect time is parsed as an invariant-culture int; its unit is left
                        // to the handlers.
                        ProcessDisconnect(int.Parse(parsedData[DisconnectReconnectTimePosition],CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Expected length of {0} message is {1}", ClientMessages.Disconnect, DisconnectSegments));
                    }
                    break;

                #endregion
            }
        }

        #endregion

        #region [ Private Methods ]

        #region [ ProcessErrorMessage ]

        private void ProcessErrorMessage(string errorCode, string errorMessage)
        {
            // Handlers run synchronously on the thread that called ParseData, so an exception
            // thrown by a handler propagates out of ParseData.
            EventHandler<ErrorMessageEventArgs> message = m_ErrorMessage;
            if (message != null)
            {
                message(this, new ErrorMessageEventArgs() { ErrorCode = errorCode, ErrorMessage = errorMessage });
            }
        }

        #endregion

        #region [ ProcessDisconnect ]

        private void ProcessDisconnect(int reconnectTime)
        {
            // ReconnectTime is passed through unchecked, so zero or a negative value reaches the
            // handlers as sent.
            EventHandler<DisconnectEventArgs> disconnect = m_Disconnect;
            if (disconnect != null)
            {
                disconnect(this, new DisconnectEventArgs() { ReconnectTime = reconnectTime });
            }
        }

        #endregion

        #region [ ProcessHeartbeat ]

        private void ProcessHeartbeat()
        {
            // A heartbeat carries no data, so the shared EventArgs.Empty is used.
            EventHandler heartbeat = m_Heartbeat;
            if (heartbeat != null)
            {
                heartbeat(this, EventArgs.Empty);
            }
        }

        #endregion

        #region [ ProcessSkinInformation ]

        /// <summary>
        /// Each segment after the type is "styleId^name~value`name~value...". A style without '^'
        /// or a pair without '~' throws IndexOutOfRangeException.
        /// </summary>
        private void ProcessSkinInformation(string[] parsedData)
        {
            // The style list is built whether or not a handler is attached. Malformed skin data
            // therefore throws even when no one is listening.
            SkinInformationEventArgs sie = new SkinInformationEventArgs() { Styles = new List<StyleEntity>() };
            // The loop starts at 1 because part 0 is the message type that ParseData already
            // consumed.
            for (int x = 1; x < parsedData.Length; x++)
            {
                string skinItem = parsedData[x];
                // Only the first two parts of the ContentsSeparator split are read, and any
                // further parts are ignored.
                string[] skinItems = skinItem.Split(Constants.ContentsSeparator);
                // The style id is the first part. An empty skin item, such as one left by a
                // trailing DataSeparator, throws FormatException here.
                StyleEntity se = new StyleEntity(Convert.ToInt32(skinItems[0], CultureInfo.InvariantCulture));

                // Every entry of the ItemSeparator split must be a pair. An empty style list or a
                // trailing ItemSeparator yields an empty entry with no second part, which throws
                // IndexOutOfRangeException.
                string[] styleItems = skinItems[1].Split(Constants.ItemSeparator);
                foreach (string styleItem in styleItems)
                {
                    // Only parts 0 and 1 are kept, so a value that contains SegmentSeparator is
                    // cut off at that separator.
                    string[] styleItemSegments = styleItem.Split(Constants.SegmentSeparator);
                    se.StyleItems.Add(new StyleItemEntity() { Name = styleItemSegments[0], Value = styleItemSegments[1] });
                }

                // Styles keep message order, and duplicate style ids are not merged; each one
                // becomes its own StyleEntity.
                sie.Styles.Add(se);
            }

            EventHandler<SkinInformationEventArgs> skinInformation = m_SkinInformation;
            if (skinInformation != null)
            {
                skinInformation(this, sie);
            }
        }

        #endregion

        #region [ ProcessDeviceInformation ]

        private void ProcessDeviceInformation(int skinId, int gridColumns, int gridRows)
        {
            // ParseData has already converted the values, so zero or negative numbers arrive here
            // unchecked.
            EventHandler<DeviceInformationEventArgs> deviceInformation = m_DeviceInformation;
            if (deviceInformation != null)
            {
                // The args are only built when a handler is attached.
                DeviceInformationEventArgs dies = new DeviceInformationEventArgs() { SkinId = skinId, GridColumns = gridColumns, GridRows = gridRows };
                deviceInformation(this, dies);
            }
        }

        #endregion

        #region [ ProcessScreenLayout ]

        /// <summary>
        /// screenLayoutData holds controls separated by '`'. Any control with the wrong segment
        /// count aborts the whole layout and no event is raised.
        /// </summary>
        private void ProcessScreenLayout(ScreenType screenType, string screenLayoutData)
        {
            // An empty controls field is rejected with ArgumentNullException rather than
            // MessageException, even though the value is not null.
            if (string.IsNullOrEmpty(screenLayoutData))
            {
                throw new ArgumentNullException("screenLayoutData");
            }

            // Controls are collected in message order and handed to the event only after the loop
            // finishes.
            List<Entities.ScreenLayoutEntity> layout = new List<Entities.ScreenLayoutEntity>();
             
            // A non-empty field always gives at least one item, so a raised event always has at
            // least one control. A trailing ItemSeparator adds an empty item, which then fails the
            // count check.
            string[] screenControls = screenLayoutData.Split(Constants.ItemSeparator);
            foreach (string item in screenControls)
            {
                string[] screenControlSegments = item.Split(Constants.SegmentSeparator);

                // Every field must be present even when it is empty. For example, a control with
                // 14 parts, missing the column widths field, throws.
                if (screenControlSegments.Length == ScreenLayoutControlItems)
                {
                    Entities.ScreenLayoutEntity sce = new Entities.ScreenLayoutEntity();
                    sce.ItemType = screenControlSegments[ScreenLayoutItemTypePosition];
                    sce.Column = Convert.ToInt32(screenControlSegments[ScreenLayoutColumnPosition], CultureInfo.InvariantCulture);
                    sce.Row = Convert.ToInt32(screenControlSegments[ScreenLayoutRowPosition], CultureInfo.InvariantCulture);
                    sce.ColumnSpan = Convert.ToInt32(screenControlSegments[ScreenLayoutColumnSpanPosition], CultureInfo.InvariantCulture);
                    sce.RowSpan = Convert.ToInt32(screenControlSegments[ScreenLayoutRowSpanPosition], CultureInfo.InvariantCulture);
                    // Control text arrives Base64-encoded so it cannot clash with the separator
                    // characters.
                    sce.Text = Base64Encoding.FromBase64(screenControlSegments[ScreenLayoutTextPosition]);
                    // Control actions are parsed case-insensitively. An unknown name throws
                    // ArgumentException and aborts the whole layout.
                    sce.ControlAction = (ControlAction)Enum.Parse(typeof(ControlAction), screenControlSegments[ScreenLayoutControlActionPosition], true);

                    sce.ReturnVariables = new List<string>();
                    // Empty entries are dropped, so an empty field or a trailing '#' gives an
                    // empty list rather than a blank name.
                    foreach (string returnVariable in screenControlSegments[ScreenLayoutReturnVariablesPosition].Split(Constants.SegmentListSeparator))
                    {
                        if (!string.IsNullOrEmpty(returnVariable))
                        {
                            sce.ReturnVariables.Add(returnVariable);
                        }
                    }

                    // StyleId is an invariant-culture integer, and nothing checks it against the
                    // styles from a skin information message.
                    sce.StyleId = Convert.ToInt32(screenControlSegments[ScreenLayoutStyleIdPosition], CultureInfo.InvariantCulture);

                    sce.Name = screenControlSegments[ScreenLayoutNamePosition];
                    // These two conversions use the current culture, unlike the others.
                    sce.ProcessId = Convert.ToInt32(screenControlSegments[ScreenLayoutProcessIdPosition]);
                    sce.TabIndex = Convert.ToInt32(screenControlSegments[ScreenLayoutTabIndexPosition]);

                    // The table field is '#'-separated rows of '^'-separated cells. The first row
                    // supplies the column names; every later row is Base64-decoded values. Example
                    // "A^B#eA==^eQ==" gives columns A and B and one row. A data row with more
                    // cells than columns throws.
                    if (!string.IsNullOrEmpty(screenControlSegments[ScreenLayoutTablePosition]))
                    {
                        // A new DataTable is created for each control, and Table stays null when
                        // the field is empty.
                        sce.Table = new DataTable();
                        foreach (string tableRow in screenControlSegments[ScreenLayoutTablePosition].Split(Constants.SegmentListSeparator))
                        {
                            // Cells are not filtered, so an empty row gives one empty cell.
                            // Duplicate names in the first row make the DataTable throw
                            // DuplicateNameException.
                            string[] cells = tableRow.Split(Constants.ContentsSeparator);

                            // Column names are added as plain text without Base64 decoding, and
                            // all columns are string-typed and read-only.
                            if (sce.Table.Columns.Count == 0)
                            {
                                foreach (string columnName in cells)
                                {
                                    sce.Table.Columns.Add(columnName, typeof(string));
                                    sce.Table.Columns[columnName].ReadOnly = true;
                                }
                            }
                            else
                            {
                                // j is the column index, so values fill columns from left to
                                // right. A row with fewer cells than columns leaves the remaining
                                // columns as DBNull.
                                int j = 0;
                                // NewRow returns a detached row with the table's schema. Values
                                // are set before Rows.Add, which the read-only columns allow.
                                DataRow dr = sce.Table.NewRow();
                                foreach (string cell in cells)
                                {
                                    dr[j] = Base64Encoding.FromBase64(cell);
                                    j++;
                                }
                                sce.Table.Rows.Add(dr);
                            }
                        }
                    }

                    // ColumnHeaders and ColumnWidths stay null when their fields are empty, so
                    // consumers must check for null.
                    if (!string.IsNullOrEmpty(screenControlSegments[ScreenLayoutColumnHeadersPosition]))
                    {
                        // Unlike return variables, empty entries are kept here, so two adjacent
                        // separators produce an empty header.
                        string[] columnHeaders = screenControlSegments[ScreenLayoutColumnHeadersPosition].Split(Constants.SegmentListSeparator);
                        sce.ColumnHeaders = new List<string>();
                        foreach (string columnHeader in columnHeaders)
                        {
                            sce.ColumnHeaders.Add(columnHeader);
                        }
                    }

                    if (!string.IsNullOrEmpty(screenControlSegments[ScreenLayoutColumnWidthsPosition]))
                    {
                        string[] columnWidths = screenControlSegments[ScreenLayoutColumnWidthsPosition].Split(Constants.SegmentListSeparator);
                        sce.ColumnWidths = new List<int>();
                        foreach (string columnWidth in columnWidths)
                        {
                            // An empty entry throws FormatException. Nothing checks that the
                            // number of widths matches the headers or the table columns.
                            sce.ColumnWidths.Add(Convert.ToInt32(columnWidth, CultureInfo.InvariantCulture));
                        }
                    }

                    // Nothing checks for duplicate control names or for controls that overlap in
                    // the grid.
                    layout.Add(sce);
                }
                else
                {
                    // The exception message gives only the expected count, not which control
                    // failed or what it contained.
                    throw new MessageException(string.Format(CultureInfo.InvariantCulture, "Number of items are not {0}", ScreenLayoutControlItems));
                }
            }

            // The event fires only once every control has parsed without error.
            EventHandler<ScreenLayoutEventArgs> screenLayout = m_ScreenLayout;
            // The screen type parsed in ParseData travels with the controls, and the event args
            // are built only when a handler is attached.
            if (screenLayout != null)
            {
                ScreenLayoutEventArgs sles = new ScreenLayoutEventArgs() {  Controls = layout, ScreenType = screenType };
                screenLayout(this, sles);
            }
        }

        #endregion

        #region [ ProcessInvalidSubscriptionInformation ]

        private void ProcessInvalidSubscriptionInformation()
        {
            // The message carries no detail, so handlers receive EventArgs.Empty.
            EventHandler invalidSubscriptionInformation = m_InvalidSubscriptionInformation;
            if (invalidSubscriptionInformation != null)
            {
                invalidSubscriptionInformation(this, EventArgs.Empty);
            }
        }

        #endregion

        #region [ ProcessRequestSubscriptionInformation ]

        private void ProcessRequestSubscriptionInformation()
        {
            // The request carries no data; only the fact that it arrived is signalled to handlers.
            EventHandler requestSubscriptionInformation = m_RequestSubscriptionInformation;
            if (requestSubscriptionInformation != null)
            {
                requestSubscriptionInformation(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion
    }
}
