/*
 * Tests StyleOperations, GridOperations and ScreenLayoutControl on plain WinForms controls that
 * sit on no form. Styles builds style 1 from "name~value" strings and saves it through
 * StyleOperations; each test then applies it to a control with AssignStyle or reads it with
 * GetValue. The grid test's expected usable height is 536, or 498 when the primary screen is
 * taller than 640 pixels.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FenriZa.Pdt.ControlOperations;
using FenriZa.Pdt.Entities;
using FenriZa.Pdt.UserControls;
using Xunit;

namespace FenriZa.Pdt.Tests
{
    public class StyleOperationsTests
    {
        /// <summary>
        /// Style 1 with the given "name~value" items.
        /// </summary>
        static StyleOperations Styles(params string[] items)
        {
            StyleEntity style = new StyleEntity(1);
            foreach (string item in items)
            {
                string[] parts = item.Split('~');
                style.StyleItems.Add(new StyleItemEntity() { Name = parts[0], Value = parts[1] });
            }
            StyleOperations styles = new StyleOperations();
            // Load comes before Save, and Save then receives a new list holding only style 1.
            styles.Load();
            styles.Save(new List<StyleEntity>() { style });
            return styles;
        }

        static int Argb(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue).ToArgb();
        }

        [Fact]
        public void AColourIsReadAsRedGreenBlueAndABadItemIsSkipped()
        {
            Label label = new Label();
            Color foreColor = label.ForeColor;
            // "Foreground~bad" is not a colour and must leave ForeColor as it was, while the
            // padded, lower-case " background " still matches Background, so names are trimmed and
            // matched without case. #FF102030 gives red 0x10 = 16, green 0x20 = 32, blue 0x30 =
            // 48.
            Styles("Foreground~bad", " background ~#FF102030").AssignStyle(label, 1);

            Assert.Equal(Argb(16, 32, 48), label.BackColor.ToArgb());
            Assert.Equal(foreColor, label.ForeColor);
        }

        [Fact]
        public void SavingTheHeldListAgainKeepsItsStyles()
        {
            StyleOperations styles = Styles(" background ~#FF102030");
            List<StyleEntity> held = new List<StyleEntity>() { new StyleEntity(1) };
            held[0].StyleItems.Add(new StyleItemEntity() { Name = "Background", Value = "#FF405060" });
            // Saving the same list twice must keep its style; the held #FF405060, that is (64, 80,
            // 96), replaces the colour first saved by Styles.
            styles.Save(held);
            styles.Save(held);

            Label label = new Label();
            styles.AssignStyle(label, 1);
            Assert.Equal(Argb(64, 80, 96), label.BackColor.ToArgb());
        }

        [Fact]
        public void FontItemsBuildOnTheCurrentFont()
        {
            Button button = new Button();
            // FontSize gives 10.5, and FontStyle Italic with FontWeight SemiBold combine into
            // Italic plus Bold, so SemiBold counts as bold; the unknown "Other" adds nothing.
            Styles("FontSize~10.5", "FontStyle~Italic", "FontWeight~SemiBold", "FontStyle~Other").AssignStyle(button, 1);

            Assert.Equal(10.5f, button.Font.Size);
            Assert.Equal(FontStyle.Italic | FontStyle.Bold, button.Font.Style);
        }

        [Fact]
        public void PasswordTextBoxMasksWithTheFirstNonBlankCharacter()
        {
            TextBox textBox = new TextBox() { Multiline = true };
            // The value " *x " has '*' as its first non-blank character; setting the mask also
            // turns Multiline off, which the second assert checks.
            Styles("PasswordTextBox~ *x ").AssignStyle(textBox, 1);

            Assert.Equal('*', textBox.PasswordChar);
            Assert.False(textBox.Multiline);
        }

        [Fact]
        public void GridItemsGoToTheGridOrItsFirstTableStyle()
        {
            // On a grid, BackColour sets BackgroundColor and Background sets BackColor; #FF010203
            // is (1, 2, 3) and #FF405060 is (64, 80, 96).
            StyleOperations styles = Styles("BackColour~#FF010203", "Background~#FF102030", "HideRowSelector~true", "SelectionBackColor~#FF405060", "RowHeight~24");

            DataGrid grid = new DataGrid();
            styles.AssignStyle(grid, 1);
            Assert.Equal(Argb(1, 2, 3), grid.BackgroundColor.ToArgb());
            Assert.Equal(Argb(16, 32, 48), grid.BackColor.ToArgb());
            Assert.False(grid.RowHeadersVisible);
            Assert.Equal(Argb(64, 80, 96), grid.SelectionBackColor.ToArgb());
            Assert.Equal(24, grid.PreferredRowHeight);

            DataGrid styled = new DataGrid();
            Color backColor = styled.BackColor;
            // With a table style present, Background and the row items go to TableStyles[0] and
            // the grid's own BackColor stays unchanged, while BackColour still goes to the grid.
            styled.TableStyles.Add(new DataGridTableStyle());
            styles.AssignStyle(styled, 1);
            DataGridTableStyle tableStyle = styled.TableStyles[0];
            Assert.Equal(Argb(1, 2, 3), styled.BackgroundColor.ToArgb());
            Assert.Equal(backColor, styled.BackColor);
            Assert.Equal(Argb(16, 32, 48), tableStyle.BackColor.ToArgb());
            Assert.False(tableStyle.RowHeadersVisible);
            Assert.Equal(Argb(64, 80, 96), tableStyle.SelectionBackColor.ToArgb());
            Assert.Equal(24, tableStyle.PreferredRowHeight);
        }

        [Fact]
        public void NoStyleLeavesTheControlAndAMissingItemGivesTheDefault()
        {
            Label label = new Label();
            Color backColor = label.BackColor;
            // Style id -1 matches no style, so AssignStyle changes nothing.
            new StyleOperations().AssignStyle(label, -1);
            Assert.Equal(backColor, label.BackColor);

            StyleOperations styles = Styles("HideRowSelector~true");
            // Names match without case; a missing name, or a style id with no style, gives
            // default(T): false for bool and 0 for int.
            Assert.True(styles.GetValue<bool>(1, "hiderowselector"));
            Assert.False(styles.GetValue<bool>(1, "Missing"));
            Assert.Equal(0, styles.GetValue<int>(2, "RowHeight"));
        }
    }

    public class GridOperationsTests
    {
        [Fact]
        public void ControlsCoverWholeCellsAndZeroCountsAsOne()
        {
            // Usable height: 536 - 38 = 498 on a screen taller than 640 pixels, else 536.
            int height = Screen.PrimaryScreen.Bounds.Height > 640 ? 536 - 38 : 536;
            Button button = new Button();

            // With 4 columns and 8 rows a cell is 480 / 4 = 120 wide and height / 8 high; column
            // 1, row 2, spanning 2 by 3, gives x 120, width 240, y two cells and height three
            // cells.
            new GridOperations(480, 536, 4, 8).AssignPosition(button, 1, 2, 2, 3);
            Assert.Equal(new Rectangle(120, 2 * (height / 8), 240, 3 * (height / 8)), button.Bounds);

            // Zero columns and zero rows count as one each, so a 1 by 1 span at 0, 0 covers the
            // whole area.
            new GridOperations(480, 536, 0, 0).AssignPosition(button, 0, 0, 1, 1);
            Assert.Equal(new Rectangle(0, 0, 480, height), button.Bounds);
        }
    }

    public class ScreenLayoutControlTests
    {
        [Fact]
        public void MessageDataFollowsTheControlsAndAnEmptyGridGivesItsHeaders()
        {
            DataTable table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            ScreenLayoutControl screen = new ScreenLayoutControl();
            screen.AddControls(new List<Control>()
            {
                new DataGrid() { Name = "G", DataSource = new DataView(table) },
                new TextBox() { Name = "T", Text = "é" },
                new Label() { Name = "X", Text = "not returned" }
            });

            // "T" requested twice appears once, and values follow the controls' order, G before T,
            // not the request's order; the grid with no rows sends only its headers "A^B", the
            // text box sends its text in Base64, entries are joined by '`', and the label is not
            // returned.
            Assert.Equal("Row~G~A^B#`Single~T~w6k=", screen.GetMessageData(new List<string>() { "T", "G", "T" }));
        }
    }
}
