/*
 * Displays the entries of a CobaltLog in a details-view ListView with the newest on top, and fills
 * a details panel from the selected row. Assigning the CobaltLog property drops any earlier
 * subscription, rebuilds the rows, then subscribes mLog_EventLogChange. That handler moves each
 * change onto the UI thread and then either appends one row or rebuilds the list through
 * UpdateLogList. Rows added by OnAddCobaltLogItem carry their CobaltLogItem in Tag, and the
 * selection handler reads it back from there. mLog and the stored handler delegate are the shared
 * state, and OnHandleDestroyed removes the subscription when the window goes away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TalveRa;

using CobaltLibrary.Events;
using CobaltLibrary.Types;

namespace CobaltLibrary.Controls
{
    /// <summary>
    /// Shows a CobaltLog newest first, with a details panel for the selected entry and a header
    /// with the count and size. It stays in sync through the log's EventLogChange event.
    /// </summary>
    [Designer(typeof(CobaltLogControlDesigner))]
    public class CobaltLogControl : UserControl
    {
        /// <summary>
        /// Reads and writes mLog. Only this setter manages the event subscription, so code that
        /// assigns mLog directly gets no change events.
        /// </summary>
        public CobaltLog CobaltLog
        {
            get { return mLog; }
            // Leaves the old log, rebuilds the list from the new log, then subscribes. A null value
            // leaves the current rows as they are.
            set
            {
                // Removing before reassigning means that setting the same log again leaves exactly
                // one subscription, not two.
                if (mLog != null) { mLog.EventLogChange -= mLogChangeHandler; }
                mLog = value;

                if (mLog != null)
                {
                    UpdateLogList();
                    // The delegate is kept in mLogChangeHandler so the same instance can later be
                    // removed, both here and in OnHandleDestroyed.
                    mLogChangeHandler = new EventLogChangeDelegate(mLog_EventLogChange);

                    mLog.EventLogChange += mLogChangeHandler;
                }
            }
        }

        /// <summary>
        /// Additions append one row. Loads, refreshes and truncation rebuild the whole list.
        /// Clearing and closing empty the list and the details panel.
        /// </summary>
        private void mLog_EventLogChange(EventLogChangeArgs Args)
        {
            // Log events may be raised off the UI thread, so the change is queued to the control's
            // thread.
            if (this.InvokeRequired)
            {
                // BeginInvoke returns at once. The handler then runs again on the UI thread, where
                // InvokeRequired is false, so the switch below runs.
                this.BeginInvoke((MethodInvoker)(delegate()
                {
                    this.mLog_EventLogChange(Args);
                }));

                return;
            }

            // Any change type not matched here leaves the view unchanged.
            switch (Args.ChangeType)
            {
                case CobaltLogChangeType.ItemAdded:

                    // A null LogItem adds no row, but the header counts are still refreshed.
                    if (Args.LogItem != null) { this.OnAddCobaltLogItem(Args.LogItem); }
                    this.UpdateLogStatistics();
                    return;

                case CobaltLogChangeType.LoadFinished:
                case CobaltLogChangeType.Refreshed:

                    this.UpdateLogList();
                    return;

                // Truncation takes entries away, which a single-row append cannot show, so the
                // list is rebuilt from mLog.Items.
                case CobaltLogChangeType.TruncatedToMax:

                    this.UpdateLogList();
                    return;

                case CobaltLogChangeType.Cleared:
                case CobaltLogChangeType.CloseFinished:

                    // Rows are cleared directly rather than through UpdateLogList. The header is
                    // still refreshed from mLog, which stays assigned after a close.
                    this.listView.Items.Clear();
                    this.OnResetInformationArea();
                    this.UpdateLogStatistics();
                    return;
            }
        }

        /// <summary>
        /// Detaches from the log so change events no longer reach a control whose window is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // mLog itself stays assigned, so the CobaltLog property still returns the log after
            // the handle is gone.
            base.OnHandleDestroyed(e);

            if (this.CobaltLog != null)
            {
                this.CobaltLog.EventLogChange -= mLogChangeHandler;
            }
        }

        public CobaltLogControl()
        {
            this.InitializeComponent();

            // Columns.Add returns the ColumnHeader, and each header's Index follows this order:
            // time 0, type 1, detailed type 2, backup name 3. OnAddCobaltLogItem uses those Index
            // values to place cell text.
            this.mColumnTime = this.listView.Columns.Add(string.Empty, "Date/Time", 175);
            this.mColumnType = this.listView.Columns.Add(string.Empty, "Log Type", 105);
            this.mColumnDetailedType = this.listView.Columns.Add(string.Empty, "Detailed Type", 125);
            this.mColumnBackupName = this.listView.Columns.Add(string.Empty, "Associated Backup Name", 170);

            this.mColumnType.TextAlign = HorizontalAlignment.Left;
            this.mColumnDetailedType.TextAlign = HorizontalAlignment.Left;
            this.mColumnBackupName.TextAlign = HorizontalAlignment.Left;
            this.mColumnTime.TextAlign = HorizontalAlignment.Right;

            // mLog is still null during construction, so this call returns without touching the
            // list.
            this.UpdateLogList();
        }

        /// <summary>
        /// Header text is the item count, then the formatted log size. It does nothing while no log
        /// is assigned.
        /// </summary>
        public void UpdateLogStatistics()
        {
            if (mLog == null) { return; }

            // With 12 items the label reads "12 / " followed by whatever FormatFileSize returns
            // for LogSize().
            labelLogStatistics.Text = string.Format("{0} / {1}", mLog.Items.Count,
                                                                 TalveRa.Tools.FormatFileSize(mLog.LogSize()));
        }


        /// <summary>
        /// Rebuilds every row from mLog.Items and resets the details panel and header. The load,
        /// refresh and truncation events all end up here.
        /// </summary>
        public void UpdateLogList()
        {
            if (mLog == null) { return; }

            // BeginUpdate holds off repainting while every row is re-added.
            listView.BeginUpdate();

            // Clearing the rows also drops the selection, so the details panel is reset to match.
            listView.Items.Clear();
            this.OnResetInformationArea();


            // Each OnAddCobaltLogItem call opens and closes its own BeginUpdate pair. ListView
            // counts nested calls, so repainting stays held until the EndUpdate below.
            for (int i=0; i<mLog.Items.Count; i++)
            {
                OnAddCobaltLogItem(mLog.Items[i]);
            }

            listView.EndUpdate();
            this.UpdateLogStatistics();
        }

        /// <summary>
        /// Builds one row with one cell per column and inserts it at the top. Its callers are
        /// UpdateLogList and the ItemAdded branch of the change handler.
        /// </summary>
        protected void OnAddCobaltLogItem(CobaltLogItem pLogItem)
        {
            if (pLogItem == null) { return; }

            // Log events may be raised off the UI thread, so the row is queued to the control's
            // thread and this call returns before it is added.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(delegate()
                {
                    this.OnAddCobaltLogItem(pLogItem);
                }));

                return;
            }

            listView.BeginUpdate();

            ListViewItem item = new ListViewItem();

            item.ToolTipText = pLogItem.ExtraInformation;
            // The selection handler reads the item back from Tag to fill the details panel.
            item.Tag = pLogItem;
            // Must be false, or the per-subitem ForeColor below is ignored and the whole row uses
            // the item's style.
            item.UseItemStyleForSubItems = false;
            // A new ListViewItem already holds one subitem for column 0. Adding one per column
            // makes every column Index a valid subitem index.
            for (int i = 0; i < listView.Columns.Count; i++) { item.SubItems.Add(string.Empty); }

            item.SubItems[mColumnType.Index].Text = TalveRa.Tools.AddSpacesToEnum(pLogItem.CodeType);
            item.SubItems[mColumnDetailedType.Index].Text = TalveRa.Tools.AddSpacesToEnum(pLogItem.Code);

            // Failures show their detailed type in maroon. Other rows get the list's own
            // ForeColor, so only failures stand out.
            if (pLogItem.IsFailure())
            {
                item.SubItems[mColumnDetailedType.Index].ForeColor = Color.Maroon;
            }
            else
            {
                item.SubItems[mColumnDetailedType.Index].ForeColor = listView.ForeColor; 
            }

            item.SubItems[mColumnBackupName.Index].Text = pLogItem.BackupName;
            // mColumnTime.Index is 0, so this sets the row's main text. The format uses a 12-hour
            // clock with AM/PM, a two-digit year and the current culture's day and month names.
            item.SubItems[mColumnTime.Index].Text = pLogItem.Time.ToString("ddd MMM dd, yy hh:mm tt");

            // Inserting at index 0 puts the newest item on top. In a full rebuild the last entry
            // of mLog.Items therefore ends up first.
            listView.Items.Insert(0, item);
            listView.EndUpdate();
        }

        /// <summary>
        /// Puts the details panel back to its no-selection state. UpdateLogList, the clear and
        /// close events, and the selection handler all use it.
        /// </summary>
        private void OnResetInformationArea()
        {
            labelCodeType.Text = "None";
            labelCode.Text = "None";

            labelBackupName.Text = string.Empty;
            labelFileName.Text = string.Empty;
            textPath.Text = string.Empty;

            textExtraInformation.Text = "No Log Item Selected.";
        }

        /// <summary>
        /// MultiSelect is false in InitializeComponent, so at most one row is selected and
        /// SelectedItems[0] is that row.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when the selection is removed, which leaves no item to show.
            if (listView.SelectedItems.Count <= 0)
            {
                this.OnResetInformationArea();
                return;
            }

            // Rows without a CobaltLogItem in Tag fall back to the empty details panel.
            CobaltLogItem item = listView.SelectedItems[0].Tag as CobaltLogItem;

            if (item == null)
            {
                this.OnResetInformationArea();
                return;
            }

            labelCodeType.Text = TalveRa.Tools.AddSpacesToEnum(item.CodeType);
            labelCode.Text = TalveRa.Tools.AddSpacesToEnum(item.Code);
            labelBackupName.Text = item.BackupName;
            // Path.GetFileName keeps only the part after the last directory separator, so
            // dir\a.txt shows as a.txt.
            labelFileName.Text = Path.GetFileName(item.ProblemPath);
            textExtraInformation.Text = item.ExtraInformation;

            // An empty path gets a placeholder, and the file name label shows nothing.
            if (item.ProblemPath.Length > 0)
            {
                textPath.Text = item.ProblemPath;
            }
            else
            {
                textPath.Text = "< No Path Information >";
            }
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true and the container exists.
        /// base.Dispose then tears down the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Inherited Form Code
        private IContainer components;
        private ListView listView;
        private SplitContainer splitPrimary;
        private TextBox textExtraInformation;
        private Label label1;

        /// <summary>
        /// Builds the layout: a 24-pixel header row above a horizontal split. The split's top panel
        /// holds the list, and its bottom panel, fixed in height, holds the details grid, the path
        /// box and the extra-information box.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.splitPrimary = new System.Windows.Forms.SplitContainer();
            this.tableOutside = new System.Windows.Forms.TableLayoutPanel();
            this.tableExtraInformation = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textExtraInformation = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableDetails = new System.Windows.Forms.TableLayoutPanel();
            this.labelFileName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelCode = new System.Windows.Forms.Label();
            this.labelBackupName = new System.Windows.Forms.Label();
            this.labelCodeType = new System.Windows.Forms.Label();
            this.textPath = new System.Windows.Forms.TextBox();
            this.tablePrimaryLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tableTopInformation = new System.Windows.Forms.TableLayoutPanel();
            this.labelLogStatistics = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.splitPrimary.Panel1.SuspendLayout();
            this.splitPrimary.Panel2.SuspendLayout();
            this.splitPrimary.SuspendLayout();
            this.tableOutside.SuspendLayout();
            this.tableExtraInformation.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableDetails.SuspendLayout();
            this.tablePrimaryLayout.SuspendLayout();
            this.tableTopInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(670, 250);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // splitPrimary
            // 
            this.splitPrimary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPrimary.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitPrimary.IsSplitterFixed = true;
            this.splitPrimary.Location = new System.Drawing.Point(0, 24);
            this.splitPrimary.Margin = new System.Windows.Forms.Padding(0);
            this.splitPrimary.Name = "splitPrimary";
            this.splitPrimary.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitPrimary.Panel1
            // 
            this.splitPrimary.Panel1.Controls.Add(this.listView);
            // 
            // splitPrimary.Panel2
            // 
            this.splitPrimary.Panel2.BackColor = System.Drawing.Color.Black;
            this.splitPrimary.Panel2.Controls.Add(this.tableOutside);
            this.splitPrimary.Panel2.ForeColor = System.Drawing.Color.White;
            this.splitPrimary.Size = new System.Drawing.Size(670, 336);
            this.splitPrimary.SplitterDistance = 250;
            this.splitPrimary.SplitterWidth = 1;
            this.splitPrimary.TabIndex = 1;
            // 
            // tableOutside
            // 
            this.tableOutside.ColumnCount = 2;
            this.tableOutside.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableOutside.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableOutside.Controls.Add(this.tableExtraInformation, 1, 0);
            this.tableOutside.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableOutside.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableOutside.Location = new System.Drawing.Point(0, 0);
            this.tableOutside.Margin = new System.Windows.Forms.Padding(0);
            this.tableOutside.Name = "tableOutside";
            this.tableOutside.RowCount = 1;
            this.tableOutside.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableOutside.Size = new System.Drawing.Size(670, 85);
            this.tableOutside.TabIndex = 1;
            // 
            // tableExtraInformation
            // 
            this.tableExtraInformation.BackColor = System.Drawing.Color.MediumSlateBlue;
            this.tableExtraInformation.ColumnCount = 1;
            this.tableExtraInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableExtraInformation.Controls.Add(this.label1, 0, 0);
            this.tableExtraInformation.Controls.Add(this.textExtraInformation, 0, 1);
            this.tableExtraInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableExtraInformation.Location = new System.Drawing.Point(469, 0);
            this.tableExtraInformation.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.tableExtraInformation.Name = "tableExtraInformation";
            this.tableExtraInformation.RowCount = 2;
            this.tableExtraInformation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableExtraInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableExtraInformation.Size = new System.Drawing.Size(200, 84);
            this.tableExtraInformation.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 11);
            this.label1.TabIndex = 1;
            this.label1.Text = "Additional Information:";
            // 
            // textExtraInformation
            // 
            this.textExtraInformation.BackColor = System.Drawing.Color.MediumSlateBlue;
            this.textExtraInformation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textExtraInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textExtraInformation.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textExtraInformation.ForeColor = System.Drawing.Color.White;
            this.textExtraInformation.Location = new System.Drawing.Point(5, 17);
            this.textExtraInformation.Margin = new System.Windows.Forms.Padding(5, 3, 5, 5);
            this.textExtraInformation.Multiline = true;
            this.textExtraInformation.Name = "textExtraInformation";
            this.textExtraInformation.Size = new System.Drawing.Size(190, 62);
            this.textExtraInformation.TabIndex = 0;
            this.textExtraInformation.Text = "N/A";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tableDetails, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.textPath, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(469, 85);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // tableDetails
            // 
            this.tableDetails.BackColor = System.Drawing.Color.Transparent;
            this.tableDetails.ColumnCount = 2;
            this.tableDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.93617F));
            this.tableDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.06383F));
            this.tableDetails.Controls.Add(this.labelFileName, 1, 3);
            this.tableDetails.Controls.Add(this.label5, 0, 3);
            this.tableDetails.Controls.Add(this.label4, 0, 2);
            this.tableDetails.Controls.Add(this.label2, 0, 0);
            this.tableDetails.Controls.Add(this.label3, 0, 1);
            this.tableDetails.Controls.Add(this.labelCode, 1, 2);
            this.tableDetails.Controls.Add(this.labelBackupName, 1, 0);
            this.tableDetails.Controls.Add(this.labelCodeType, 1, 1);
            this.tableDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableDetails.Location = new System.Drawing.Point(0, 0);
            this.tableDetails.Margin = new System.Windows.Forms.Padding(0);
            this.tableDetails.Name = "tableDetails";
            this.tableDetails.RowCount = 4;
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableDetails.Size = new System.Drawing.Size(469, 66);
            this.tableDetails.TabIndex = 9;
            // 
            // labelFileName
            // 
            this.labelFileName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFileName.AutoSize = true;
            this.labelFileName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(232, 50);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(31, 13);
            this.labelFileName.TabIndex = 8;
            this.labelFileName.Text = "NULL";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(167, 11);
            this.label5.TabIndex = 10;
            this.label5.Text = "Related File Name (Path Below):";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 11);
            this.label4.TabIndex = 9;
            this.label4.Text = "Log Code:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 11);
            this.label2.TabIndex = 2;
            this.label2.Text = "Backup Related to this Log Message:";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 11);
            this.label3.TabIndex = 7;
            this.label3.Text = "Log Category (Code Type):";
            // 
            // labelCode
            // 
            this.labelCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCode.AutoSize = true;
            this.labelCode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCode.Location = new System.Drawing.Point(232, 33);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(31, 13);
            this.labelCode.TabIndex = 7;
            this.labelCode.Text = "NULL";
            // 
            // labelBackupName
            // 
            this.labelBackupName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBackupName.AutoSize = true;
            this.labelBackupName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBackupName.Location = new System.Drawing.Point(232, 1);
            this.labelBackupName.Name = "labelBackupName";
            this.labelBackupName.Size = new System.Drawing.Size(31, 13);
            this.labelBackupName.TabIndex = 6;
            this.labelBackupName.Text = "NULL";
            // 
            // labelCodeType
            // 
            this.labelCodeType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCodeType.AutoSize = true;
            this.labelCodeType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCodeType.Location = new System.Drawing.Point(232, 17);
            this.labelCodeType.Name = "labelCodeType";
            this.labelCodeType.Size = new System.Drawing.Size(31, 13);
            this.labelCodeType.TabIndex = 5;
            this.labelCodeType.Text = "NULL";
            // 
            // textPath
            // 
            this.textPath.BackColor = System.Drawing.Color.Black;
            this.textPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textPath.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textPath.ForeColor = System.Drawing.Color.MediumSlateBlue;
            this.textPath.Location = new System.Drawing.Point(4, 69);
            this.textPath.Margin = new System.Windows.Forms.Padding(4, 3, 0, 5);
            this.textPath.Name = "textPath";
            this.textPath.Size = new System.Drawing.Size(465, 11);
            this.textPath.TabIndex = 10;
            this.textPath.Text = "N/A";
            // 
            // tablePrimaryLayout
            // 
            this.tablePrimaryLayout.ColumnCount = 1;
            this.tablePrimaryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePrimaryLayout.Controls.Add(this.splitPrimary, 0, 1);
            this.tablePrimaryLayout.Controls.Add(this.tableTopInformation, 0, 0);
            this.tablePrimaryLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePrimaryLayout.Location = new System.Drawing.Point(0, 0);
            this.tablePrimaryLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tablePrimaryLayout.Name = "tablePrimaryLayout";
            this.tablePrimaryLayout.RowCount = 2;
            this.tablePrimaryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tablePrimaryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePrimaryLayout.Size = new System.Drawing.Size(670, 360);
            this.tablePrimaryLayout.TabIndex = 2;
            // 
            // tableTopInformation
            // 
            this.tableTopInformation.ColumnCount = 2;
            this.tableTopInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableTopInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            this.tableTopInformation.Controls.Add(this.labelLogStatistics, 1, 0);
            this.tableTopInformation.Controls.Add(this.label7, 0, 0);
            this.tableTopInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableTopInformation.Location = new System.Drawing.Point(0, 0);
            this.tableTopInformation.Margin = new System.Windows.Forms.Padding(0);
            this.tableTopInformation.Name = "tableTopInformation";
            this.tableTopInformation.RowCount = 1;
            this.tableTopInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableTopInformation.Size = new System.Drawing.Size(670, 24);
            this.tableTopInformation.TabIndex = 2;
            // 
            // labelLogStatistics
            // 
            this.labelLogStatistics.BackColor = System.Drawing.Color.Black;
            this.labelLogStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLogStatistics.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold);
            this.labelLogStatistics.ForeColor = System.Drawing.Color.White;
            this.labelLogStatistics.Location = new System.Drawing.Point(480, 0);
            this.labelLogStatistics.Margin = new System.Windows.Forms.Padding(0);
            this.labelLogStatistics.Name = "labelLogStatistics";
            this.labelLogStatistics.Size = new System.Drawing.Size(190, 24);
            this.labelLogStatistics.TabIndex = 0;
            this.labelLogStatistics.Text = "N/A";
            this.labelLogStatistics.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.MediumSlateBlue;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(480, 24);
            this.label7.TabIndex = 1;
            this.label7.Text = "Total Log Items / Log Size:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CobaltLogControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tablePrimaryLayout);
            this.Name = "CobaltLogControl";
            this.Size = new System.Drawing.Size(670, 360);
            this.splitPrimary.Panel1.ResumeLayout(false);
            this.splitPrimary.Panel2.ResumeLayout(false);
            this.splitPrimary.ResumeLayout(false);
            this.tableOutside.ResumeLayout(false);
            this.tableExtraInformation.ResumeLayout(false);
            this.tableExtraInformation.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableDetails.ResumeLayout(false);
            this.tableDetails.PerformLayout();
            this.tablePrimaryLayout.ResumeLayout(false);
            this.tableTopInformation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private TableLayoutPanel tableOutside;
        private TableLayoutPanel tableExtraInformation;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableDetails;
        private Label labelFileName;
        private Label label5;
        private Label label4;
        private Label label2;
        private Label label3;
        private Label labelCode;
        private Label labelBackupName;
        private Label labelCodeType;
        private TextBox textPath;
        private TableLayoutPanel tablePrimaryLayout;
        private TableLayoutPanel tableTopInformation;
        private Label labelLogStatistics;
        private Label label7;
        #endregion

        #region Private Data Members
        /// <summary>
        /// Headers kept from the constructor. Their Index values, not fixed numbers, decide which
        /// cell each field is written to.
        /// </summary>
        protected ColumnHeader mColumnTime;
        protected ColumnHeader mColumnType;
        protected ColumnHeader mColumnDetailedType;
        protected ColumnHeader mColumnBackupName;

        private EventLogChangeDelegate mLogChangeHandler;
        /// <summary>
        /// Protected, so subclasses can read it. The null checks in UpdateLogList and
        /// UpdateLogStatistics make those methods do nothing until a log is assigned.
        /// </summary>
        protected CobaltLog mLog;
        #endregion
    }
}
