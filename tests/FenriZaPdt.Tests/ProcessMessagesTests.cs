/*
 * Parses raw message text with ProcessMessages.ParseData, with no connection involved. A message
 * type given a wrong field count throws MessageException, an unknown type or empty text throws an
 * argument exception, and a well-formed ScreenLayout raises its event with the parsed controls as
 * ScreenLayoutEntity values.
 */
using System;
using System.Linq;
using FenriZa.Pdt.EventArguments;
using FenriZa.Pdt.Exceptions;
using Xunit;

namespace FenriZa.Pdt.Tests
{
    public class ProcessMessagesTests
    {
        /// <summary>
        /// Each input has one field too many or one too few for its type; DeviceInformation, for
        /// example, takes the four fields Terminal sends, "DeviceInformation|1|4|8".
        /// </summary>
        [Theory]
        [InlineData("RequestSubscriptionInformation|x")]
        [InlineData("InvalidSubscriptionInformation|x")]
        [InlineData("DeviceInformation|1|4")]
        [InlineData("ScreenLayout|User")]
        [InlineData("Heartbeat|x")]
        [InlineData("ErrorMessage|E1")]
        [InlineData("Disconnect")]
        public void AWrongFieldCountThrowsMessageException(string data)
        {
            Assert.Throws<MessageException>(() => new ProcessMessages().ParseData(data));
        }

        [Fact]
        public void AnUnknownTypeOrEmptyInputThrows()
        {
            Assert.Throws<ArgumentException>(() => new ProcessMessages().ParseData("Unknown|1"));
            // Empty input gives ArgumentNullException, not MessageException.
            Assert.Throws<ArgumentNullException>(() => new ProcessMessages().ParseData(""));
        }

        [Fact]
        public void AControlWithoutFifteenFieldsRaisesNoEvent()
        {
            ProcessMessages messages = new ProcessMessages();
            bool raised = false;
            messages.ScreenLayout += (sender, e) => raised = true;

            // The first control has 15 fields and the second 16, so one bad control rejects the
            // whole layout and no event is raised, not even for the valid control.
            Assert.Throws<MessageException>(() => messages.ParseData("ScreenLayout|User|Label~0~0~1~1~~None~~-1~L~7~999~~~`Label~0~1~1~1~~None~~-1~M~7~999~~~~"));
            Assert.False(raised);
        }

        [Fact]
        public void AGridControlGivesItsTableHeadersWidthsAndReturnVariables()
        {
            ProcessMessages messages = new ProcessMessages();
            ScreenLayoutEventArgs layout = null;
            messages.ScreenLayout += (sender, e) => layout = e;

            // "menu" in lower case still gives ScreenType.Menu; the return variables "#T##G#" have
            // empty entries, which are dropped, leaving T and G; the table's cells are Base64
            // while its column names are plain.
            messages.ParseData("ScreenLayout|menu|Grid~1~2~3~4~R3JpZA==~Confirm~#T##G#~5~G~7~1~A^B#eA==^w6k=~H1#H2~1#3");

            Assert.Equal(ScreenType.Menu, layout.ScreenType);
            Entities.ScreenLayoutEntity grid = Assert.Single(layout.Controls);
            Assert.Equal(new object[] { "Grid", 1, 2, 3, 4, "Grid", ControlAction.Confirm, 5, "G", 7, 1 },
                new object[] { grid.ItemType, grid.Column, grid.Row, grid.ColumnSpan, grid.RowSpan, grid.Text, grid.ControlAction, grid.StyleId, grid.Name, grid.ProcessId, grid.TabIndex });
            Assert.Equal(new[] { "T", "G" }, grid.ReturnVariables);
            Assert.Equal("A", grid.Table.Columns[0].ColumnName);
            Assert.Equal("B", grid.Table.Columns[1].ColumnName);
            // Row cells come back decoded from Base64 into strings.
            Assert.Equal(new object[] { "x", "é" }, Assert.Single(grid.Table.Rows.Cast<System.Data.DataRow>()).ItemArray);
            Assert.Equal(new[] { "H1", "H2" }, grid.ColumnHeaders);
            Assert.Equal(new[] { 1, 3 }, grid.ColumnWidths);
        }
    }
}
