/*
 * Shows a modal dialog that lists drives, shows details of the selected one and returns the chosen
 * DriveInfo. Each list item carries its DriveInfo in Tag, which selection display, OK and label
 * editing read back. On Load the list is filled first, the OK button is enabled or disabled, and
 * then caller settings are applied. OnlyRemovableDrives, HideOpticalDrives and SelectedDrive must
 * be set before the form is shown, because Load reads them. Refreshing repeats the fill in place:
 * it renames matching items, adds new ones and drops those no longer reported.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Cobalt
{
    public partial class CobaltDriveBrowser : Form
    {
        /// <summary>
        /// Pushed into labelHelpText by the setter only, so text assigned here before a set never
        /// reaches the label.
        /// </summary>
        private string mHelpText = "";
        private string mTitle = "Browse for Drive";

        public CobaltDriveBrowser()
        {
            InitializeComponent();
        }

        public string HelpText
        {
            get {return mHelpText;}
            set
            {
                mHelpText = value;
                labelHelpText.Text = mHelpText;
            }
        }

        public string Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                this.Text = mTitle;
            }
        }

        /// <summary>
        /// Passed to the drive list query; the checkbox handler keeps it as the inverse of
        /// checkDisplayAllDrives.Checked.
        /// </summary>
        private bool mOnlyRemovableDrives = false;
        public bool OnlyRemovableDrives
        {
            get { return mOnlyRemovableDrives; }
            set
            {
                mOnlyRemovableDrives = value;
            }
        }

        private bool mHideOpticalDrives = false;
        public bool HideOpticalDrives
        {
            get { return mHideOpticalDrives; }
            set
            {
                mHideOpticalDrives = value;
            }
        }

        /// <summary>
        /// Read on Load to preselect a matching drive by Name; overwritten by OK only when an item
        /// is selected.
        /// </summary>
        private DriveInfo mSelectedDrive = null;
        public DriveInfo SelectedDrive
        {
            get { return mSelectedDrive; }
            set { mSelectedDrive = value; }
        }

        /// <summary>
        /// The list must be filled before Initialize, so that a preset SelectedDrive can be found
        /// among the items.
        /// </summary>
        private void CobaltDriveBrowser_Load(object sender, EventArgs e)
        {
            RefreshList();
            AutoDisableButtons();
            Initialize();
        }

        private void Initialize()
        {
            // If this changes the checkbox state, CheckedChanged fires and refills the list with
            // the same filter before the preselection below.
            checkDisplayAllDrives.Checked = !mOnlyRemovableDrives;

            if (mSelectedDrive != null)
            {
                // select the drive
                ListViewItem lvi = GetDriveInfoListItem(mSelectedDrive);
                if (lvi != null)
                {
                    lvi.Selected = true;
                }
            }

            // With nothing selected, the list is stretched to 314 so that it covers the hidden
            // info panel's area.
            if (listDrives.SelectedItems.Count == 0)
            {
                listDrives.Height = 314;
                panelInfo.Visible = false;
            }
        }

        /// <summary>
        /// Matches by drive Name, such as "C:\", rather than by reference, because each refresh
        /// produces new DriveInfo objects; an existing item keeps its first DriveInfo in Tag.
        /// </summary>
        private ListViewItem GetDriveInfoListItem(DriveInfo di)
        {
            foreach (ListViewItem lvi in listDrives.Items)
            {
                DriveInfo ddi = (DriveInfo)lvi.Tag;
                if (ddi.Name == di.Name)
                {
                    return lvi;
                }
            }

            return null;
        }

        private void RefreshList()
        {
            System.Collections.Generic.List<DriveInfo> driveList = CobaltLibrary.Tools.GetDriveList(mOnlyRemovableDrives, true, true);

            foreach (DriveInfo di in driveList)
            {
                // Optical drives are skipped only when they are hidden, so they never get an item.
                if (!(mHideOpticalDrives && di.DriveType == DriveType.CDRom))
                {
                        bool isNew = false;

                        ListViewItem lvi = GetDriveInfoListItem(di);
                        if (lvi == null)
                        {
                            isNew = true;
                            lvi = new ListViewItem();
                            lvi.Tag = di;
                            lvi.UseItemStyleForSubItems = false;
                        }

                        string liText = "";
                        // A not-ready drive's VolumeLabel is not read, because the label is taken
                        // only after IsReady is checked.
                        if (di.IsReady && di.VolumeLabel.Length > 0)
                        {
                            liText = di.VolumeLabel;
                        }
                        else
                        {
                            liText = di.DriveType.ToString();
                        }

                        // Strips the trailing backslash from the root, so a drive labelled DATA at
                        // "D:\" shows "DATA (D:)", and an unlabelled removable drive at "E:\"
                        // shows "Removable (E:)".
                        liText = liText + " (" + di.RootDirectory.FullName.TrimEnd(new char[] { '\\' }) + ")";

                        lvi.Text = liText;
                        lvi.Name = liText;

                        if (di.IsReady) { lvi.ToolTipText = di.VolumeLabel; }

                        lvi.ImageKey = "DRIVE";

                        listDrives.ShowItemToolTips = true;

                        // Existing items were updated in place above; only unmatched drives are
                        // appended.
                        if (isNew) { listDrives.Items.Add(lvi); }
                }
            }

            // Drops items whose drive Name is absent from the fresh drive list, for example after
            // a removable drive is unplugged.
            foreach (ListViewItem lvi in listDrives.Items)
            {
                DriveInfo ddi = (DriveInfo)lvi.Tag;

                if (driveList.Exists(delegate(DriveInfo d) { return d.Name == ddi.Name; }) == false)
                    {
                        listDrives.Items.Remove(lvi);
                    }

            }
        }

        /// <summary>
        /// OK stays disabled until an item is selected; this runs on Load and on every selection
        /// change.
        /// </summary>
        private void AutoDisableButtons()
        {
            if (listDrives.SelectedItems.Count <= 0)
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        private void listDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            AutoDisableButtons();

            if (listDrives.SelectedItems.Count > 0)
            {
                // At 268 the list ends above the info panel at y 323; when no item is selected the
                // list is stretched to 314 and the panel is hidden.
                listDrives.Height = 268;

                ListViewItem lvi = listDrives.SelectedItems[0];
                DriveInfo di = (DriveInfo)lvi.Tag;

                if (di != null)
                {
                    if (di.IsReady)
                    {
                        if (di.VolumeLabel.Length > 0)
                        {
                            labelVLabel.Text = "VOLUME LABEL: \"" + di.VolumeLabel + "\"";
                        }
                        else
                        {
                            labelVLabel.Text = "VOLUME LABEL: <Not Labeled>";
                        }
                    }
                    else
                    {
                        labelVLabel.Text = "VOLUME LABEL: <Drive Not Ready>";
                    }

                    labelVType.Text = di.DriveType.ToString();

                    // Format and sizes are read only from a ready drive; otherwise placeholders
                    // are shown.
                    if (di.IsReady)
                    {
                        labelVFormat.Text = di.DriveFormat;
                        labelVCapacity.Text = TalveRa.Tools.FormatFileSize(di.TotalSize);
                        labelVFreeSpace.Text = TalveRa.Tools.FormatFileSize(di.AvailableFreeSpace);
                    }
                    else
                    {
                        labelVFormat.Text = "<NULL>";
                        labelVCapacity.Text = "<NULL>";
                        labelVFreeSpace.Text = "<NULL>";
                    }

                    panelInfo.Visible = true;
                }
            }
            else
            {
                listDrives.Height = 314;
                panelInfo.Visible = false;

                labelVLabel.Text = "";
                labelVType.Text = "";
                labelVFormat.Text = "";
                labelVCapacity.Text = "";
                labelVFreeSpace.Text = "";
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Without a selection, SelectedDrive keeps its earlier value, yet the dialog still
            // closes with OK.
            if (listDrives.SelectedItems.Count > 0)
            {
                this.SelectedDrive = (DriveInfo)(listDrives.SelectedItems[0].Tag);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void checkDisplayAllDrives_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means all drives, so the filter is its inverse.
            mOnlyRemovableDrives = !checkDisplayAllDrives.Checked;

            RefreshList();
        }

        private void listDrives_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking an item accepts it, in the same way as pressing OK.
            this.buttonOK_Click(this, EventArgs.Empty);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void listDrives_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItem tempItem = listDrives.Items[e.Item];
            if (tempItem == null) { return; }
            // The label is null when the edit ends without a change: the drive keeps its label.
            if (e.Label == null) { return; }

            // A drive that is not ready cannot be relabelled; cancelling the edit restores the
            // item's previous text.
            DriveInfo tDriveInfo = (DriveInfo)tempItem.Tag;
            if (tDriveInfo.IsReady == false)
            {
                e.CancelEdit = true;
                return;
            }

            try
            {
                // Writing VolumeLabel renames the volume itself; if it throws, the edit is
                // cancelled so that the item text does not show a label the drive lacks.
                tDriveInfo.VolumeLabel = e.Label;
            }
            catch
            {
                e.CancelEdit = true;
                MessageBox.Show("Failed to Edit Volume Label.", "Cobalt Drive Browser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cmenuDriveBrowserRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }
    }
}
