/*
 * A Windows Forms user control that shows a key code as a row of text boxes: two prefix boxes
 * followed by fixed-width group boxes, with an optional status picture at the right end. Setting
 * KeyCode splits the string through KeyCodeBuilder.SeperateKeyCode and fills the boxes. Typing
 * does the reverse: the text of every box is joined, passed to KeyCodeBuilder.FormatKeyCode,
 * stored back as the key code and reported through EventKeyCodeChanged. Layout properties rebuild
 * the whole box set through UpdateInterface. The control's size is always the size that
 * UpdateInterface computed, and the Resize handler restores it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using X3ActivationLibrary.KeyCode.Events;
using X3ActivationLibrary.KeyCode.Types;

namespace X3ActivationLibrary.KeyCode
{
    [Designer(typeof(KeyCodeControlDesigner))]
    [DefaultProperty("KeyCode")]
    [ToolboxItem(true)]
    public class KeyCodeControl : UserControl
    {
        #region Settings

        [DefaultValue("")]
        [Category("\tKey Code Value")]
        [Description("The string for the actual key code displayed in this control.")]
        [DisplayName("Key Code")]
        public string KeyCode
        {
            get 
            {
                return mKeyCode;
            }

            set
            {
                mKeyCode = value;
                // UpdateKeyCode fails when the string is empty, cannot be split, or yields a
                // different number of groups than there are boxes. On failure Clear resets the
                // stored code to an empty string, so a rejected value is not kept.
                if (!UpdateKeyCode())
                {
                    Clear();
                }
            }
        }

        private string mKeyCode = "";

        /// <summary>
        /// Read only by t_TextChanged when formatting and validating typed text. Changing it
        /// rebuilds nothing, so it takes effect on the next edit in any box.
        /// </summary>
        private GroupSeperatorEnum mGroupSeperator;

        [DefaultValue(typeof(GroupSeperatorEnum), "Default")]
        [DisplayName("Group Seperator")]
        [Category("\tKey Code Value")]
        [Description("The type of character or symbol used to seperate the groups.")]
        public GroupSeperatorEnum GroupSeperator
        {
            get
            {
                return mGroupSeperator;
            }

            set
            {
                mGroupSeperator = value;
            }
        }

        [Category("\tKey Code Setup")]
        [DisplayName("Total Groups")]
        [Description("The amount of key code groups used.")]
        [DefaultValue(5)]
        public int TotalGroups
        {
            get
            {
                return mTotalGroups;
            }

            set
            {
                mTotalGroups = value;
                // Each layout setter rebuilds every text box, so typed text survives only if the
                // stored key code still splits into the new group layout.
                UpdateInterface();
            }
        }

        private int mTotalGroups = KeyCodeBuilder.DEFAULT_TOTAL_GROUPS;
 
        [DefaultValue(4)]
        [DisplayName("Elements Per Group")]
        [Category("\tKey Code Setup")]
        [Description("The number of characters used in each key code group.")]
        public int ElementsPerGroup
        {
            get
            {
                return mElementsPerGroup;
            }

            set
            {
                mElementsPerGroup = value;
                UpdateInterface();
            }
        }

        private int mElementsPerGroup = KeyCodeBuilder.DEFAULT_ELEMENTS_PER_GROUP;
        
        [DefaultValue(5)]
        [DisplayName("Prefix 1 Length")]
        [Category("\tKey Code Setup")]
        [Description("The number of characters used in the first prefix.")]
        public int FirstPrefixLength
        {
            get
            {
                return mFirstPrefixLength;
            }
            set
            {
                mFirstPrefixLength = value;
                UpdateInterface();
            }
        }

        private int mFirstPrefixLength = 5;

        [DefaultValue(5)]
        [Category("\tKey Code Setup")]
        [Description("The number of characters used in the second prefix.")]
        [DisplayName("Prefix 2 Length")]
        public int SecondPrefixLength
        {
            get
            {
                return mSecondPrefixLength;
            }

            set
            {
                mSecondPrefixLength = value;
                UpdateInterface();
            }
        }

        private int mSecondPrefixLength = 5;

        [DisplayName("Space Between Groups")]
        [Description("The amount of pixels that seperate each group.")]
        [Category("\tKey Code Setup")]
        [DefaultValue(2)]
        public int GroupSpacing
        {
            get
            {
                return mGroupSpacing;
            }

            set
            {
                mGroupSpacing = value;
                UpdateInterface();
            }
        }

        private int mGroupSpacing = 2;

        /// <summary>
        /// Height given to every text box. It is also the minimum for the measured character
        /// height.
        /// </summary>
        private int mControlHeight = 20;

        /// <summary>
        /// Size computed by UpdateInterface. The Resize handler forces the control back to this
        /// size.
        /// </summary>
        private Size mInterfaceSize;

        [Category("\tKey Code Control Appearance")]
        [DefaultValue(typeof(System.Drawing.Font), "Tahoma, 8.25F, FontStyle.Bold, GraphicsUnit.Point")]
        [Description("Font for the text shown in the key code text boxes.")]
        [DisplayName("Key Code Text Font")]
        public Font KeyCodeFont
        {
            get
            {
                return mKeyCodeFont;
            }

            set
            {
                mKeyCodeFont = value;
                // A null font is replaced with Tahoma 7 pt bold rather than left null, because
                // UpdateInterface measures text with this font.
                if (mKeyCodeFont == null)
                {
                    mKeyCodeFont = new Font("Tahoma", 7, FontStyle.Bold, GraphicsUnit.Point);
                }
                UpdateInterface();
            }
        }

        private Font mKeyCodeFont = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

        [Category("\tKey Code Control Appearance")]
        [DisplayName("Key Code Foreground")]
        [Description("Foreground color for the text boxes shown in the text boxes.")]
        [DefaultValue(typeof(Color), "0, 0, 0")]
        public Color KeyCodeForeColor
        {
            get
            {
                return mKeyCodeForeColor;
            }

            set
            {
                mKeyCodeForeColor = value;
                UpdateInterface();
            }
        }

        private Color mKeyCodeForeColor = Color.Black;

        [Description("Background color for the text boxes shown in the text boxes.")]
        [Category("\tKey Code Control Appearance")]
        [DisplayName("Key Code Background")]
        [DefaultValue(typeof(Color), "White")]
        public Color KeyCodeBackColor
        {
            get
            {
                return mKeyCodeBackColor;
            }

            set
            {
                mKeyCodeBackColor = value;
                UpdateInterface();
            }
        }

        private Color mKeyCodeBackColor = Color.White;

        [DisplayName("Enable Status Image")]
        [DefaultValue(true)]
        [Category("\tKey Code Control Status Image")]
        [Description("Enabled or Disabled the Status Image.")]
        public bool StatusImageEnabled
        {
            get
            {
                return mStatusImageEnabled;
            }

            set
            {
                mStatusImageEnabled = value;
                UpdateInterface();
            }
        }

        private StatusImageState mStatusImageState;

        [DisplayName("Status Image State")]
        [Description("Change the state of the status image.")]
        [DefaultValue(true)]
        [Category("\tKey Code Control Status Image")]
        public StatusImageState StatusImageState
        {
            get
            {
                return mStatusImageState;
            }
            set
            {
                mStatusImageState = value;
                // Only the picture is refreshed here, since the state changes which image is shown
                // and not the layout.
                UpdateStatusImage();
            }
        }

        private bool mStatusImageHideWaiting;

        [DisplayName("Hide Waiting Status")]
        [DefaultValue(false)]
        [Category("\tKey Code Control Status Image")]
        [Description("Change the state of the status image to not show the \"Waiting\" icon.")]
        public bool StatusImageHideWaiting
        {
            get
            {
                return mStatusImageHideWaiting;
            }

            set
            {
                mStatusImageHideWaiting = value;
                UpdateStatusImage();
            }
        }

        [Browsable(false)]
        public override Font Font
        {
            get { return base.Font; } 
            set { base.Font = value; }
        }

        [Browsable(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        #endregion
        #region Events

        /// <summary>
        /// Event: EventKeyCodeChanged
        /// Description: Monitors changes as the user types in keycode.
        /// Parameters: EventKeyCodeChangedArgs(string pKeyCode, bool pValid)
        /// </summary>
        [Category("\tKey Code Control")]
        [DisplayName("Key Code Changed")]
        [Description("Event sent every time the key code changes. If the key code is not valid yet, you get an empty string.")]
        public event EventKeyCodeChangedDelegate EventKeyCodeChanged;

        /// <summary>
        /// RunEventKeyCodeChanged()
        /// Description: Generates EventKeyCodeChanged event.
        /// Parameters: string pKeyCode, bool pValid
        /// </summary>
        private void RunEventKeyCodeChanged(string pKeyCode, bool pValid)
        {
            // The args object is built even when there are no subscribers.
            EventKeyCodeChangedArgs E = new EventKeyCodeChangedArgs(pKeyCode, pValid);

            // The argument may be a formatted but not yet valid key code; pValid tells the
            // subscriber which case it is. The string is empty only when FormatKeyCode returned
            // null.
            if (EventKeyCodeChanged != null)
            {
                EventKeyCodeChanged(E);
            }
        }

        #endregion

        #region Implementation
        /// <summary>
        /// Kept in visual and tab order: index 0 and 1 are the prefix boxes and the rest are group
        /// boxes. The key handlers use list positions to move between neighbours.
        /// </summary>
        internal List<TextBox> mTextBoxList = new List<TextBox>();
        PictureBox mStatusPictureBox = new PictureBox();
        bool mStatusImageEnabled = true;

        private IContainer components = null;

        /// <summary>
        /// Description: Returns a control .
        /// </summary>
        public KeyCodeControl()
        {
            // InitializeComponent wires the Resize handler before UpdateInterface runs, so the
            // first layout already snaps the control to its computed size.
            InitializeComponent();
            UpdateInterface();
        }

        /// <summary>
        /// PRIVATE Method: UpdateStatusImage()
        /// Function:
        ///     Refreshes the status image.
        /// </summary>
        private void UpdateStatusImage()
        {
            // The picture is in Controls only while the status image is enabled. Turning the image
            // off removes it instead of just hiding it, so it takes no part in layout.
            mStatusPictureBox.SuspendLayout();

            if (StatusImageEnabled)
            {
                mStatusPictureBox.Visible = true;
                this.Controls.Add(mStatusPictureBox);
            }
            else
            {
                mStatusPictureBox.Visible = false;
                this.Controls.Remove(mStatusPictureBox);
            }

            switch (mStatusImageState)
            {
                case StatusImageState.Waiting:
                    // With HideWaiting set, the Waiting state shows an empty picture, while Valid
                    // and NotValid still show their images.
                    if (StatusImageHideWaiting)
                    {
                        mStatusPictureBox.Image = null;
                    }
                    else
                    {
                        mStatusPictureBox.Image = X3ActivationLibrary.Properties.Resources.KeyCodeControl_Waiting;
                    }
                    break;

                case StatusImageState.Valid:
                    mStatusPictureBox.Image = X3ActivationLibrary.Properties.Resources.KeyCodeControl_Valid;
                    break;

                case StatusImageState.NotValid:
                    mStatusPictureBox.Image = X3ActivationLibrary.Properties.Resources.KeyCodeControl_NotValid;
                    break;
            }

            mStatusPictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            mStatusPictureBox.ResumeLayout(true);
        }

        /// <summary>
        /// PRIVATE Method: UpdateKeyCode()
        /// Function:
        ///     Breaks up the KeyCode string into groups.
        /// </summary>
        /// <remarks>
        /// The KeyCode string is broken up into groups that is applied to the text boxes in the control.
        /// </remarks>
        private bool UpdateKeyCode()
        {
            // An empty key code counts as a failure, so assigning an empty string through the
            // setter ends in Clear.
            if(this.KeyCode == null || this.KeyCode.Length <= 0)
            {
                return false;
            }

            SuspendLayout();

            // The builder receives the same four layout values that built the boxes, so the group
            // count it returns can be compared with the box count.
            string[] Groups = KeyCodeBuilder.SeperateKeyCode(this.TotalGroups, this.ElementsPerGroup, this.FirstPrefixLength, this.SecondPrefixLength, KeyCode);

            if(Groups == null)
            {
                ResumeLayout();
                return false;
            }

            if(Groups.Length != mTextBoxList.Count)
            {
                ResumeLayout();
                return false;
            }

            int Index = 0;

            // Each Text assignment that changes a box raises TextChanged. t_TextChanged then
            // rebuilds mKeyCode from all the boxes and raises EventKeyCodeChanged once per changed
            // box. Earlier calls see later boxes still holding old text; only the last call
            // reflects the full code.
            foreach(TextBox T in mTextBoxList)
            {
                T.Text = Groups[Index];
                Index += 1;
            }

            ResumeLayout();

            return true;
        }

        /// <summary>
        /// PUBLIC Method: Clear()
        /// Function:
        ///     Clears all text held in the textboxes.
        /// </summary>
        public void Clear()
        {
            SuspendLayout();

            // The field is reset directly, bypassing the setter, so that UpdateKeyCode is not
            // called again.
            mKeyCode = "";

            foreach (TextBox T in mTextBoxList)
            {
                // Clearing a non-empty box raises TextChanged, so subscribers receive an empty or
                // partial key code for each box as it is cleared.
                T.Text = "";
            }

            ResumeLayout();
        }

        /// <summary>
        /// PUBLIC Method: UpdateInterface()
        /// Function:
        ///     Refreshes the text boxes.
        /// </summary>
        public void UpdateInterface()
        {
            SuspendLayout();

            // Old boxes leave Controls and the list and are disposed, so t_KeyDown and
            // t_TextChanged only see the current set.
            foreach (TextBox T in mTextBoxList)
            {
                Controls.Remove(T);
                T.Dispose();
            }

            mTextBoxList.Clear();

            int CharacterWidth, CharacterHeight;
            using (Graphics G = CreateGraphics())
            {
                // The width of "X" is used as the per-character box width. For example, with an 8
                // px "X" and a prefix length of 5, the box is 8 * 5 + 2 = 42 px wide.
                CharacterWidth = (int)G.MeasureString("X", this.KeyCodeFont).Width;
                CharacterHeight = (int)G.MeasureString("X", this.KeyCodeFont).Height;
            }

            // CharacterHeight has a floor of mControlHeight.
            if (CharacterHeight < mControlHeight)
            {
                CharacterHeight = mControlHeight;
            }

            // First Prefix Text Box
            TextBox T0 = new TextBox();
            T0.Name = "KeyCodeText0";
            T0.TabIndex = 0;
            T0.Size = new System.Drawing.Size(CharacterWidth * mFirstPrefixLength + 2, mControlHeight);
            // The prefix boxes get their MaxLength here. The group boxes get theirs in the
            // placement loop below, where CurrentIndex > 1.
            T0.MaxLength = mFirstPrefixLength;
            mTextBoxList.Add(T0);

            // Second Prefix Text Box
            TextBox T1 = new TextBox();
            T1.Name = "KeyCodeText1";
            T1.TabIndex = 1;
            T1.Size = new System.Drawing.Size(CharacterWidth * mSecondPrefixLength + 2, mControlHeight);
            T1.MaxLength = mSecondPrefixLength;
            mTextBoxList.Add(T1);

            // Block Text Box
            for (int I = 2; I < this.TotalGroups; I++)
            {
                TextBox T = new TextBox();
                T.Name = "KeyCodeText" + I.ToString();
                T.TabIndex = I;
                T.Size = new System.Drawing.Size(CharacterWidth * mElementsPerGroup + 2, mControlHeight);
                mTextBoxList.Add(T);
            }

            TextBox LastText = null;
            int CurrentIndex = 0;
            foreach (TextBox T in mTextBoxList)
            {
                int LocationX = 0;

                // The first box sits at x = 0. Each later box starts at the previous box's right
                // edge plus mGroupSpacing. With widths 42, 42, 34, 34, 34 and a spacing of 2, the
                // boxes start at x = 0, 44, 88, 124 and 160.
                if (LastText != null)
                {
                    LocationX = LastText.Location.X + LastText.Size.Width;
                }

                if (LastText != null)
                {
                    LocationX += mGroupSpacing;
                }

                T.Location = new Point(LocationX, 0);
                T.TextAlign = HorizontalAlignment.Center;
                T.Font = this.KeyCodeFont;
                T.ForeColor = this.KeyCodeForeColor;
                T.BackColor = this.KeyCodeBackColor;
                T.CharacterCasing = CharacterCasing.Upper;

                if(CurrentIndex > 1)
                {
                    T.MaxLength = mElementsPerGroup;
                }

                // Handlers are attached to the new boxes only. The old boxes were disposed above.
                T.KeyDown += new KeyEventHandler(t_KeyDown);
                T.TextChanged += new EventHandler(t_TextChanged);

                Controls.Add(T);

                LastText = T;
                CurrentIndex += 1;
            }

            // Total width is the sum of the box widths plus one spacing between each neighbouring
            // pair. In the example above that is 186 + 2 * 4 = 194.
            int ControlWidth = this.mGroupSpacing * (mTextBoxList.Count - 1);

            foreach(TextBox t in mTextBoxList)
            {
                ControlWidth += t.Size.Width;
            }

            // Status Pictures
            if(StatusImageEnabled)
            {
                // The picture is a square as tall as the first text box and sits one spacing after
                // the last box.
                mStatusPictureBox.Size = new Size(T0.Height, T0.Height);
                mStatusPictureBox.Location = new Point(ControlWidth + this.mGroupSpacing, 0);
            }

            if(StatusImageEnabled)
            {
                // mInterfaceSize must be assigned before this.Size, because setting Size raises
                // Resize and KeyCodeControl_Resize copies mInterfaceSize back. With the numbers
                // above and a box height of h, the width is 194 + 2 + h + 1.
                mInterfaceSize = new Size(ControlWidth + this.mGroupSpacing + mStatusPictureBox.Size.Width + 1, T0.Height);
            }
            else
            {
                mInterfaceSize = new Size(ControlWidth + 1, T0.Height);
            }
            this.Size = mInterfaceSize;

            // The picture is refreshed only after its size and location are set, and this also
            // adds it to or removes it from Controls to match StatusImageEnabled.
            UpdateStatusImage();

            // Update the key code based on the last update and the new text boxes.
            UpdateKeyCode();

            ResumeLayout(true);

        }

        private void t_TextChanged(object sender, EventArgs e)
        {
            // The boxes are joined in list order with no separator; FormatKeyCode is then given
            // GroupSeperator.
            string FinalKeyCode = "";

            foreach (TextBox T in mTextBoxList)
            {
                FinalKeyCode += T.Text;
            }

            string AdjustedKeyCode = KeyCodeBuilder.FormatKeyCode(TotalGroups, ElementsPerGroup, FirstPrefixLength, SecondPrefixLength, GroupSeperator, FinalKeyCode);

            if(AdjustedKeyCode != null)
            {
                // Typing writes the field, not the KeyCode property, so the boxes are not
                // redistributed while the user is editing them.
                mKeyCode = AdjustedKeyCode;
                RunEventKeyCodeChanged(mKeyCode, KeyCodeBuilder.IsKeyCodeValid(TotalGroups, ElementsPerGroup, FirstPrefixLength, SecondPrefixLength, GroupSeperator, mKeyCode));
            }
            else
            {
                mKeyCode = "";
                RunEventKeyCodeChanged(mKeyCode, false);
            }
        }

        private void t_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox T = (TextBox)sender;
            // A sender that is not in the current list gets no navigation.
            int TBIndex = this.mTextBoxList.IndexOf(T);

            // Missing TB
            if (TBIndex == -1) { return; }

            // On Backspace
            if (e.KeyCode == Keys.Back && T.SelectionStart == 0)
            {
                if (TBIndex > 0)
                {
                    this.ActiveControl = this.mTextBoxList[TBIndex - 1];
                    this.mTextBoxList[TBIndex - 1].SelectionStart = this.mTextBoxList[TBIndex - 1].Text.Length;
                }
            }
            else
            {
                if (e.KeyCode != Keys.Back)
                {
                    // Any key other than Backspace, including navigation keys, moves focus to the
                    // next box once the caret is at or past the last character slot. For example,
                    // with MaxLength 4, a caret at position 3 or later triggers the move. The last
                    // box never moves focus.
                    if (T.SelectionStart >= T.MaxLength - 1)
                    {
                        if (TBIndex < this.mTextBoxList.Count - 1)
                        {
                            this.mTextBoxList[TBIndex + 1].Focus();
                        }
                    }
                }
            }
        }

        private void KeyCodeControl_Resize(object sender, EventArgs e)
        {
            // The control's size always comes from its boxes, so a resize snaps back to the size
            // UpdateInterface built. The boxes do not depend on the size, so they are kept with
            // what was typed in them. Setting this.Size re-enters this handler once if the size
            // changed; the second pass sets the same size and raises no further Resize.
            this.Size = mInterfaceSize;
        }

        private void KeyCodeControl_Enter(object sender, EventArgs e)
        {
            // When the control gains focus, focus goes to the first prefix box. The count check
            // covers a list with no boxes.
            if(mTextBoxList.Count > 0)
            {
                this.ActiveControl = mTextBoxList[0];
            }
        }

        protected override void Dispose(bool disposing)
        {
            // base.Dispose also disposes the child controls still in Controls, including the text
            // boxes and the status picture.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Resize handler is attached after the designer size of 416 by 50 is set, so that
        /// assignment is not snapped to mInterfaceSize, which is still (0, 0) at that point.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "KeyCodeControl";
            this.Size = new System.Drawing.Size(416, 50);
            this.Resize += new System.EventHandler(this.KeyCodeControl_Resize);
            this.Enter += new System.EventHandler(this.KeyCodeControl_Enter);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
