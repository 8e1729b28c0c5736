namespace FenriZa.Pdt.UserControls
{
	using System;
	using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
	using System.Text;
	using System.Windows.Forms;
    using System.Windows.Forms.Layout;
    using FenriZa.Pdt.Communication;

    /// <summary>
    /// Control that hosts a script screen
    /// </summary>
    public class ScreenLayoutControl : UserControl
    {
        #region Private Fields
        private const string Single = "Single";
        private const string Row = "Row";
        private Timer m_FocusTimer;
        private IContainer components = null;
        #endregion

        #region C'tors & D'tors
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenLayoutControl"/> class.
        /// </summary>
        public ScreenLayoutControl()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Release all resources
        /// </summary>
        /// <param name="disposing"><c>true</c> if releaseing manged resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != this.components))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Called to make the control visible
        /// </summary>
        public void ShowScreen()
        {
            this.Show();
            // Focus is set on a later timer tick, 200 ms after the screen is shown, not within
            // this call.
            m_FocusTimer.Enabled = true;
        }

        /// <summary>
        /// Adds the controls to the window
        /// </summary>
        /// <param name="controls">The controls.</param>
        public void AddControls(List<Control> controls)
        {
            foreach (Control control in controls)
            {
                this.AssignParentToControl(control);
            }
        }

        /// <summary>
        /// Removes all controls from the window
        /// </summary>
        public void ClearControls()
        {
            List<Control> toRemove = new List<Control>();

            // Disposing a child removes it from this.Controls, so the children are copied first;
            // disposing while enumerating the live collection would change it mid-loop.
            foreach (Control control in this.Controls)
            {
                toRemove.Add(control);
            }

            foreach (Control control in toRemove)
            {
                control.Dispose();
            }

            toRemove.Clear();

            // Clears whatever remains in the collection after the children have been disposed.
            this.Controls.Clear();
        }

        /// <summary>
        /// Gets the message data.
        /// </summary>
        public string GetMessageData(List<string> returnVariables)
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (returnVariables != null)
            {
                foreach (Control control in this.Controls)
                {
                    // Fields are emitted in the order of this.Controls, not the order of
                    // returnVariables, and each control is emitted at most once however often its
                    // name is listed. Fields are joined by a backtick, so a message with
                    // two fields reads "Single~Name~Value`Row~Grid~...".
                    if (returnVariables.Contains(control.Name))
                    {
                        // A grid's field value is the selected row packed by BuildRowMessage; any
                        // other control sends its Text as Base64.
                        if (control is DataGrid)
                        {
                            stringBuilder.AppendFormat(
                                CultureInfo.InvariantCulture,
                                "{0}{1}",
                                stringBuilder.Length > 0 ? Constants.ItemSeparator.ToString() : string.Empty, 
                                BuildMessage(ScreenLayoutControl.Row, control.Name, BuildRowMessage((DataGrid)control)));

                        }
                        else
                        {
                            stringBuilder.AppendFormat(
                               CultureInfo.InvariantCulture,
                               "{0}{1}",
                               stringBuilder.Length > 0 ? Constants.ItemSeparator.ToString() : string.Empty,
                               BuildMessage(ScreenLayoutControl.Single, control.Name, Base64Encoding.ToBase64(control.Text)));
                        }                      
                    }
                }
            }

            return stringBuilder.ToString();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Assigns the parent to control.
        /// </summary>
        /// <param name="control">The control.</param>
        private delegate void AssignParent(Control control);
        private void AssignParentToControl(Control control)
        {
            // Controls may be supplied from a non-UI thread; setting Parent adds the control to
            // this.Controls, which must happen on the thread that owns this control.
            if (this.InvokeRequired)
            {
                this.Invoke(new AssignParent(AssignParentToControl), control);
            }
            else
            {
                control.Parent = this;
            }
        }

        /// <summary>
        /// Builds the row message.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        /// <returns></returns>
        private static string BuildRowMessage(DataGrid dataGrid)
        {
            StringBuilder rowHeaderBuilder = new StringBuilder();

            // Only a DataView source is read; any other source yields an empty string.
            DataView view = dataGrid.DataSource as DataView;
            if (view != null && view.Table != null)
            {
                List<string> rowHeaders = new List<string>();

                // Column names are sent as plain text and joined by a caret, so each
                // name must not itself contain a caret or the later separators.
                foreach (DataColumn column in view.Table.Columns)
                {
                    rowHeaders.Add(column.ColumnName);
                    rowHeaderBuilder.AppendFormat(
                        CultureInfo.InvariantCulture,
                        "{0}{1}",
                        rowHeaderBuilder.Length == 0 ? string.Empty : Constants.ContentsSeparator.ToString(), 
                        column.ColumnName);
                }

                // A hash ends the header list even when no row follows, so an empty view
                // gives "A^B#".
                rowHeaderBuilder.Append(Constants.SegmentListSeparator);

                if (view.Count > 0 && dataGrid.CurrentRowIndex < view.Count)
                {
                    DataRow dataRow = view[dataGrid.CurrentRowIndex].Row;

                    bool firstRow = true;

                    // Cell values follow the column order of the headers and are Base64 encoded,
                    // so their content cannot collide with the separators. For columns A and B
                    // this gives "A^B#<b64 of A>^<b64 of B>".
                    foreach (string rowHeader in rowHeaders)
                    {
                        rowHeaderBuilder.AppendFormat(
                            CultureInfo.InvariantCulture,
                            "{0}{1}",
                            firstRow ? string.Empty : Constants.ContentsSeparator.ToString(),
                            Base64Encoding.ToBase64(dataRow[rowHeader].ToString()));
                        
                        firstRow = false;
                    }
                }
            }

            return rowHeaderBuilder.ToString();
        }

        /// <summary>
        /// Builds the message.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        private static string BuildMessage(params object[] values)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (object value in values)
            {
                // Parts are joined by a tilde and formatted with the invariant culture;
                // a null part adds nothing but keeps its tilde.
                stringBuilder.AppendFormat(
                    CultureInfo.InvariantCulture, 
                    "{0}{1}",
                    stringBuilder.Length > 0 ? Constants.SegmentSeparator.ToString() : string.Empty, 
                    value);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Called when [focus timer tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnFocusTimerTick(object sender, EventArgs e)
        {
            // Disabling on the first tick makes each ShowScreen focus only once.
            m_FocusTimer.Enabled = false;

            int index = int.MaxValue;

            Control focusControl = null;

            foreach (Control control in this.Controls)
            {
                // The tab stop with the lowest TabIndex wins; on equal indexes the first in
                // collection order is kept. Index 0 cannot be beaten, so the search stops there.
                if (control.TabStop && index > control.TabIndex)
                {
                    focusControl = control;
                    index = control.TabIndex;
                    if (index == 0)
                    {
                        break;
                    }
                }
            }

            if (focusControl != null)
            {
                focusControl.Focus();
            }
        }
        #endregion

        #region Component Designer Methods
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_FocusTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            //
            // m_FocusTimer
            //
            this.m_FocusTimer.Interval = 200;
            this.m_FocusTimer.Tick += new System.EventHandler(this.OnFocusTimerTick);
            //
            // ScreenLayoutControl
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "ScreenLayoutControl";
            this.Size = new System.Drawing.Size(480, 536);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
