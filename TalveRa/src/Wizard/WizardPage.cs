/*
 * Holds one wizard page as a panel, together with the settings a hosting wizard reads while the
 * page is active: title texts, info-box image and visibility, back colour, and whether each
 * navigation button is disabled, hidden or relabelled. Every setter stores its value and then
 * raises WizardPageChanged, so a listener can refresh what it shows; assigning the same value
 * again still raises it. OnWizardPageActivating and FocusFirstTabIndex are protected internal, so
 * code in the same assembly can raise the activation event and place the focus.
 */
namespace TalveRa.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One page of a Wizard: a container for the page's controls, with the texts, image and
    /// button settings that the Wizard shows while the page is active.
    /// </summary>
    [ToolboxItem(false)]
    public class WizardPage : Panel
    {
        private bool mHideInfoBox = false;
        /// <summary>
        /// The string fields never hold null: their setters turn null into an empty string, so
        /// readers need no null test.
        /// </summary>
        private string mPageName = "";
        private string mPageDescription = "";
        private Image mInfoBoxImage = null;
        private Color mPageBackColor = Color.Transparent;
        private bool mDisablePreviousButton = false;
        private bool mDisableNextButton = false;
        private bool mDisableCancelButton = false;
        private bool mButtonHidePrevious = false;
        private bool mButtonHideNext = false;
        private bool mButtonHideCancel = false;
        private string mButtonTextPrevious = "";
        private string mButtonTextNext = "";
        private string mButtonTextCancel = "";

        /// <summary>
        /// Raised just before the Wizard shows this page.
        /// </summary>
        public event EventHandler WizardPageActivating;

        /// <summary>
        /// Raised when a setting that the Wizard shows changes.
        /// </summary>
        public event EventHandler WizardPageChanged;

        /// <summary>
        /// Each DefaultValue matches its field's initializer, so the designer writes only values
        /// that differ and Reset restores the initializer; the two must be changed together.
        /// </summary>
        [Category("Wizard Page"), DefaultValue(false)]
        public bool HideInfoBox { get { return mHideInfoBox; } set { mHideInfoBox = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue("")]
        public string PageName { get { return mPageName; } set { mPageName = value ?? ""; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue("")]
        public string PageDescription { get { return mPageDescription; } set { mPageDescription = value ?? ""; OnWizardPageChanged(); } }

        /// <summary>
        /// The cast to string is needed because a bare null would be ambiguous among the
        /// DefaultValue constructor overloads.
        /// </summary>
        [Category("Wizard Page"), DefaultValue((string)null)]
        public Image InfoBoxImage { get { return mInfoBoxImage; } set { mInfoBoxImage = value; OnWizardPageChanged(); } }

        /// <summary>
        /// Attribute arguments cannot be Color values, so this form has the designer convert the
        /// string Transparent into a Color.
        /// </summary>
        [Category("Wizard Page"), DefaultValue(typeof(Color), "Transparent")]
        public Color PageBackColor { get { return mPageBackColor; } set { mPageBackColor = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool DisablePreviousButton { get { return mDisablePreviousButton; } set { mDisablePreviousButton = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool DisableNextButton { get { return mDisableNextButton; } set { mDisableNextButton = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool DisableCancelButton { get { return mDisableCancelButton; } set { mDisableCancelButton = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool ButtonHidePrevious { get { return mButtonHidePrevious; } set { mButtonHidePrevious = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool ButtonHideNext { get { return mButtonHideNext; } set { mButtonHideNext = value; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue(false)]
        public bool ButtonHideCancel { get { return mButtonHideCancel; } set { mButtonHideCancel = value; OnWizardPageChanged(); } }

        /// <summary>
        /// Text of the Previous button on this page; empty uses the Wizard's text.
        /// </summary>
        [Category("Wizard Page"), DefaultValue("")]
        public string ButtonTextPrevious { get { return mButtonTextPrevious; } set { mButtonTextPrevious = value ?? ""; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue("")]
        public string ButtonTextNext { get { return mButtonTextNext; } set { mButtonTextNext = value ?? ""; OnWizardPageChanged(); } }

        [Category("Wizard Page"), DefaultValue("")]
        public string ButtonTextCancel { get { return mButtonTextCancel; } set { mButtonTextCancel = value ?? ""; OnWizardPageChanged(); } }

        /// <summary>
        /// Raises WizardPageActivating with empty arguments and does nothing without handlers; a
        /// handler that changes a setting here also triggers WizardPageChanged.
        /// </summary>
        protected internal void OnWizardPageActivating()
        {
            if (WizardPageActivating != null) WizardPageActivating(this, EventArgs.Empty);
        }

        protected void OnWizardPageChanged()
        {
            if (WizardPageChanged != null) WizardPageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gives the focus to the control of the page with the lowest tab index that can take it.
        /// </summary>
        protected internal void FocusFirstTabIndex()
        {
            Control First = null;
            foreach (Control c in Controls)
            {
                // Only direct children are scanned, and CanSelect skips hidden, disabled and
                // non-selectable controls such as labels. The strict less-than keeps the earlier
                // control in Controls order on a tie: for tab indexes 3, 1, 1 the first control
                // with 1 wins.
                if (c.CanSelect && (First == null || c.TabIndex < First.TabIndex))
                {
                    First = c;
                }
            }
            // When no child can be selected, the focus is left where it was.
            if (First != null) First.Focus();
        }
    }
}
