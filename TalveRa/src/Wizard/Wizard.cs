/*
 * Hosts a sequence of WizardPage controls in a user control made of three areas: an information
 * box on top, a central page area and a command box with Previous, Next and Cancel. Navigation
 * goes through ActivatePage, which moves the chosen page into panelPageContainer and then runs the
 * WizardUpdate helpers. These set the info box, button states, button texts and page background
 * from the active page's settings, falling back to wizard-level values. Button clicks raise the
 * public wizard events before moving, and a Next handler can cancel the move. When designer
 * services exist, adding and removing pages runs inside designer transactions, and paint handlers
 * draw brand text, separators and design-time hints.
 */
namespace TalveRa.Wizard
{
    using TalveRa.Win32;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using TalveRa.Properties;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Runtime.CompilerServices;

    [ToolboxBitmap(typeof(Wizard), "Wizard"), ToolboxItem(true), Designer(typeof(WizardControlDesigner))]
    public partial class Wizard : UserControl
    {
        /// <summary>
        /// Flag values for the lParam of WM_PRINT, combined in Snapshot: PRF_NONCLIENT asks the
        /// window to draw its non-client area, PRF_CLIENT its client area, PRF_CHILDREN its visible
        /// children and PRF_OWNED its owned windows; together they come to 0x36.
        /// </summary>
        private const int PRF_NONCLIENT = 0x02;
        private const int PRF_CLIENT = 0x04;
        private const int PRF_CHILDREN = 0x10;
        private const int PRF_OWNED = 0x20;

        /// <summary>
        /// Set once the parent form starts closing, and never cleared; from then on the PageIndex
        /// setter ignores every assignment.
        /// </summary>
        private bool Exiting = false;
        /// <summary>
        /// The page collection, built in the constructor with a reference back to this wizard; its
        /// order is the navigation order that PageIndex, WizardNext and WizardPrevious step
        /// through.
        /// </summary>
        private WizardPageCollection mPages;
        /// <summary>
        /// The page currently docked and shown in panelPageContainer; null means no page is shown,
        /// and the info box then shows placeholder text.
        /// </summary>
        private WizardPage mActivePage = null;
        /// <summary>
        /// Backing delegates for the four custom events below; each click handler reads its field
        /// and calls it only when it is not null.
        /// </summary>
        private EventWizardNextHandler mOnWizardNext;
        private EventHandler mOnWizardPrevious;
        private EventHandler mOnWizardCancel;
        private EventWizardPageActivatedHandler mOnWizardPageActivated;
        /// <summary>
        /// Pixel gaps used by WizardUpdateCommandButtonPositions: this one separates Previous from
        /// Next, and the next field separates Next from Cancel.
        /// </summary>
        private int mWizardButtonSpace = 2;
        private int mWizardButtonCancelSpace = 7;
        private Color mColorInfoBoxBackground = Color.White;
        private Color mColorInfoBoxForeground = Color.Black;
        private bool mShowInfoBoxSeperator = true;
        private bool mShowCommandBoxSeperator = true;
        private string mBrandText = "";
        /// <summary>
        /// Black with alpha 148 out of 255, about 58 percent opacity, so the brand text shows as a
        /// translucent grey over the command box.
        /// </summary>
        private Color mBrandTextColor = Color.FromArgb(148, 0, 0, 0);
        private Font mBrandTextFont = new Font("Verdana", 6.75F, FontStyle.Italic, GraphicsUnit.Point);
        private string mButtonTextPrevious = "< &Previous";
        private string mButtonTextNext = "&Next >";
        private string mButtonTextCancel = "&Cancel";

        /// <summary>
        /// Creates the page collection before the designer-generated controls and then turns on
        /// double buffering, redraw on resize and owner-drawn painting done entirely in WM_PAINT,
        /// which cuts flicker while pages are swapped and separators are drawn.
        /// </summary>
        public Wizard()
        {
            mPages = new WizardPageCollection(this);
            InitializeComponent();
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DisplayName("Pages"), Description("Collection of Pages used in this Wizard."), Category("Wizard")]
        public WizardPageCollection Pages
        {
            get
            {
                return mPages;
            }
        }

        /// <summary>
        /// Changing either gap repositions the buttons at once; the value is not range-checked, so
        /// a negative value makes neighbouring buttons overlap.
        /// </summary>
        [DefaultValue(2), Category("Wizard Command Buttons"), Description("Space in Pixels between Previous and Next Buttons."), DisplayName("Button Space")]
        public int WizardButtonSpace
        {
            get
            {
                return mWizardButtonSpace;
            }
            set
            {
                mWizardButtonSpace = value;
                WizardUpdateCommandButtonPositions();
            }
        }

        [DefaultValue(7), Category("Wizard Command Buttons"), Description("Space in Pixels between Next and Cancel Buttons."), DisplayName("Button Cancel Space")]
        public int WizardButtonCancelSpace
        {
            get
            {
                return mWizardButtonCancelSpace;
            }
            set
            {
                mWizardButtonCancelSpace = value;
                WizardUpdateCommandButtonPositions();
            }
        }

        /// <summary>
        /// Index of the active page in Pages. The setter accepts -1 through Count-1: -1 passes the
        /// range check but ActivatePage(int) ignores it, so the current page stays. With three
        /// pages, a value of 3 throws with the message "between 0 and 2". With no pages, the setter
        /// never throws.
        /// </summary>
        [Category("Wizard")]
        internal int PageIndex
        {
            get
            {
                return mPages.IndexOf(mActivePage);
            }
            set
            {
                // Once the parent form is closing, page changes are dropped so that closing does
                // not activate pages.
                if (Exiting) return;

                if (mPages.Count == 0)
                {
                    ActivatePage(-1);
                    return;
                }

                if (value < -1 || value >= mPages.Count)
                {
                    throw new ArgumentOutOfRangeException("PageIndex", value, "The page index must be between 0 and " + Convert.ToString(mPages.Count - 1));
                }

                ActivatePage(value);
            }
        }

        /// <summary>
        /// Assigning a page that is not in Pages throws; with an empty collection the assignment
        /// does nothing, because ActivatePage(-1) returns without changing the page.
        /// </summary>
        internal WizardPage ActivePage
        {
            get
            {
                return mActivePage;
            }
            set
            {
                if (mPages.Count == 0)
                {
                    ActivatePage(-1);
                    return;
                }
                if (!mPages.Contains(value))
                {
                    throw new ArgumentOutOfRangeException("ActivePage", value, "The page is not owned by this collection.");
                }

                ActivatePage(value);
            }
        }

        /// <summary>
        /// The six image properties below pass straight through to the BackgroundImage and
        /// BackgroundImageLayout of the info box, command box and central panels, so nothing is
        /// stored in the wizard itself.
        /// </summary>
        [DefaultValue((string)null), DisplayName("Information Box"), Description("Image shown in Information Box (Top Area)."), Category("Wizard Images")]
        public Image ImageInfoBox
        {
            get
            {
                return panelInfoBox.BackgroundImage;
            }
            set
            {
                panelInfoBox.BackgroundImage = value;
            }
        }

        [DisplayName("Information Box Layout"), DefaultValue(typeof(ImageLayout), "None"), Category("Wizard Images"), Description("Layout of Image shown in Information Box (Top Area).")]
        public ImageLayout ImageInfoBoxLayout
        {
            get
            {
                return panelInfoBox.BackgroundImageLayout;
            }
            set
            {
                panelInfoBox.BackgroundImageLayout = value;
            }
        }

        [DefaultValue((string)null), Category("Wizard Images"), Description("Image shown in Command Box (Lower Area)."), DisplayName("Command Box")]
        public Image ImageCommandBox
        {
            get
            {
                return panelCommand.BackgroundImage;
            }
            set
            {
                panelCommand.BackgroundImage = value;
            }
        }

        [DefaultValue(typeof(ImageLayout), "None"), Category("Wizard Images"), DisplayName("Command Box Layout"), Description("Layout of Image shown in Command Box (Lower Area).")]
        public ImageLayout ImageCommandBoxLayout
        {
            get
            {
                return panelCommand.BackgroundImageLayout;
            }
            set
            {
                panelCommand.BackgroundImageLayout = value;
            }
        }

        [DefaultValue((string)null), Category("Wizard Images"), DisplayName("Central Area"), Description("Image shown as the Background (Central Area).")]
        public Image ImageCentralBackground
        {
            get
            {
                return panelPageContainer.BackgroundImage;
            }
            set
            {
                panelPageContainer.BackgroundImage = value;
            }
        }

        [Category("Wizard Images"), Description("Layout of Image shown as the Background (Central Area)."), DefaultValue(typeof(ImageLayout), "Tile"), DisplayName("Central Area Layout")]
        public ImageLayout ImageCentralLayout
        {
            get
            {
                return panelPageContainer.BackgroundImageLayout;
            }
            set
            {
                panelPageContainer.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Both info box colours are stored here and pushed to the panel and the two labels by
        /// WizardUpdateInfoBox, which each setter calls right away.
        /// </summary>
        [DefaultValue(typeof(Color), "White"), Category("Wizard Appearance"), DisplayName("InfoBox BackColor"), Description("Background Color of Information Box.")]
        public Color ColorInfoBoxBackground
        {
            get
            {
                return mColorInfoBoxBackground;
            }
            set
            {
                mColorInfoBoxBackground = value;
                WizardUpdateInfoBox();
            }
        }

        [DefaultValue(typeof(Color), "Black"), Description("Foreground Color of Information Box (Text)."), Category("Wizard Appearance"), DisplayName("InfoBox ForeColor")]
        public Color ColorInfoBoxForeground
        {
            get
            {
                return mColorInfoBoxForeground;
            }
            set
            {
                mColorInfoBoxForeground = value;
                WizardUpdateInfoBox();
            }
        }

        /// <summary>
        /// Reports the control's own Size; it has no setter, so the wizard is resized like any
        /// other control.
        /// </summary>
        [ReadOnly(true), Category("Wizard Dimensions"), Description("Size of the entire Wizard box."), DefaultValue(typeof(Size), "500, 426"), DisplayName("Wizard")]
        public Size WizardSize
        {
            get
            {
                return Size;
            }
        }

        /// <summary>
        /// Setting the info box size runs WizardUpdateInfoBox again so that the page image is
        /// re-centred vertically and kept the same distance from the right edge.
        /// </summary>
        [ReadOnly(false), DefaultValue(typeof(Size), "500, 69"), Category("Wizard Dimensions"), DisplayName("InfoBox"), Description("Size of the entire Information box.")]
        public Size InfoBoxSize
        {
            get
            {
                return panelInfoBox.Size;
            }
            set
            {
                panelInfoBox.Size = value;
                WizardUpdateInfoBox();
            }
        }

        [ReadOnly(true), Category("Wizard Dimensions"), DefaultValue(typeof(Size), "500, 314"), DisplayName("CentralArea"), Description("Size of the entire Central Area.")]
        public Size CentralAreaSize
        {
            get
            {
                return panelPageContainer.Size;
            }
        }

        /// <summary>
        /// Setting the command box size repositions the three buttons against the new right edge
        /// and height.
        /// </summary>
        [ReadOnly(false), Category("Wizard Dimensions"), Description("Size of the Command Box (Previous, Next, Cancel Area)."), DefaultValue(typeof(Size), "500, 43"), DisplayName("CommandBox")]
        public Size CommandBoxSize
        {
            get
            {
                return panelCommand.Size;
            }
            set
            {
                panelCommand.Size = value;
                WizardUpdateCommandButtonPositions();
            }
        }

        /// <summary>
        /// The two separator flags are read in panelPageContainerPaint; Refresh repaints right away
        /// so the change shows at once.
        /// </summary>
        [DefaultValue(true), DisplayName("Show InfoBox Seperator"), ReadOnly(false), Category("Wizard Appearance"), Description("Enable or Disable showing a seperator below the Information Box.")]
        public bool ShowInfoBoxSeperator
        {
            get
            {
                return mShowInfoBoxSeperator;
            }
            set
            {
                mShowInfoBoxSeperator = value;
                Refresh();
            }
        }

        [Description("Enable or Disable showing a seperator above the Command Box."), ReadOnly(false), DisplayName("Show CommandBox Seperator"), DefaultValue(true), Category("Wizard Appearance")]
        public bool ShowCommandBoxSeperator
        {
            get
            {
                return mShowCommandBoxSeperator;
            }
            set
            {
                mShowCommandBoxSeperator = value;
                Refresh();
            }
        }

        /// <summary>
        /// Painted by panelCommand_Paint at the top-left of the command box; the empty default
        /// draws nothing visible.
        /// </summary>
        [Description("Text shown as a company name or brand on the left side of the Command Box."), DisplayName("Brand Text"), ReadOnly(false), Category("Wizard Appearance"), DefaultValue("")]
        public string BrandText
        {
            get
            {
                return mBrandText;
            }
            set
            {
                mBrandText = value;
                Refresh();
            }
        }

        [DefaultValue(typeof(Color), "148, 0, 0, 0"), Category("Wizard Appearance"), ReadOnly(false), DisplayName("Brand Text Color"), Description("Color of Text shown as a company name or brand on the left side of the Command Box.")]
        public Color BrandTextColor
        {
            get
            {
                return mBrandTextColor;
            }
            set
            {
                mBrandTextColor = value;
                Refresh();
            }
        }

        [DefaultValue(typeof(Font), "Verdana, 6.75F, FontStyle.Italic, GraphicsUnit.Point"), DisplayName("Brand Text Font"), Category("Wizard Appearance"), Description("Font for Text shown as a company name or brand on the left side of the Command Box."), ReadOnly(false)]
        public Font BrandTextFont
        {
            get
            {
                return mBrandTextFont;
            }
            // A null font is replaced with the default Verdana 6.75 italic, so the paint handler
            // always has a font to measure with.
            set
            {
                mBrandTextFont = value;
                if (mBrandTextFont == null)
                {
                    mBrandTextFont = new Font("Verdana", 6.75F, FontStyle.Italic, GraphicsUnit.Point);
                }
                Refresh();
            }
        }

        [Category("Wizard Command Buttons"), DisplayName("Text Previous"), Description("Text displayed on the Previous button."), DefaultValue("< &Previous"), ReadOnly(false)]
        public string ButtonTextPrevious
        {
            get
            {
                return mButtonTextPrevious;
            }
            // Null resets to the default text, but an empty string is kept. These wizard-level
            // texts are used only when the active page's own text for that button is empty.
            set
            {
                if (value == null)
                {
                    mButtonTextPrevious = "< &Previous";
                }
                else
                {
                    mButtonTextPrevious = value;
                }
                WizardUpdateCommandButtonText();
            }
        }

        [DisplayName("Text Next"), Description("Text displayed on the Next button."), DefaultValue("&Next >"), ReadOnly(false), Category("Wizard Command Buttons")]
        public string ButtonTextNext
        {
            get
            {
                return mButtonTextNext;
            }
            set
            {
                if (value == null)
                {
                    mButtonTextNext = "&Next >";
                }
                else
                {
                    mButtonTextNext = value;
                }
                WizardUpdateCommandButtonText();
            }
        }

        [DisplayName("Text Cancel"), Description("Text displayed on the Cancel button."), ReadOnly(false), DefaultValue("&Cancel"), Category("Wizard Command Buttons")]
        public string ButtonTextCancel
        {
            get
            {
                return mButtonTextCancel;
            }
            set
            {
                if (value == null)
                {
                    mButtonTextCancel = "&Cancel";
                }
                else
                {
                    mButtonTextCancel = value;
                }
                WizardUpdateCommandButtonText();
            }
        }

        /// <summary>
        /// Raised by the Next button before the page changes; a handler can set Cancel on the
        /// arguments to keep the current page.
        /// </summary>
        [Description("When the Next Button is selected and before the Next Page is displayed."), Category("Wizard"), DisplayName("WizardNext")]
        public event EventWizardNextHandler WizardNextEvent
        {
            // Synchronized accessors lock on the wizard instance while the delegate is combined or
            // removed; the click handlers read the field without that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnWizardNext = (EventWizardNextHandler)Delegate.Combine(mOnWizardNext, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnWizardNext = (EventWizardNextHandler)Delegate.Remove(mOnWizardNext, value);
            }
        }

        [Category("Wizard"), Description("When the Previous Button is selected and before the Previous Page is displayed."), DisplayName("WizardPrevious")]
        public event EventHandler WizardPreviousEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnWizardPrevious = (EventHandler)Delegate.Combine(mOnWizardPrevious, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnWizardPrevious = (EventHandler)Delegate.Remove(mOnWizardPrevious, value);
            }
        }

        [Category("Wizard"), Description("When the Cancel Button is selected."), DisplayName("WizardCancel")]
        public event EventHandler WizardCancelEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnWizardCancel = (EventHandler)Delegate.Combine(mOnWizardCancel, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnWizardCancel = (EventHandler)Delegate.Remove(mOnWizardCancel, value);
            }
        }

        /// <summary>
        /// Raised at the end of each ActivatePage call with the page that is now active, whether
        /// the move came from a button, from code or from loading.
        /// </summary>
        [Category("Wizard"), Description("When a page is activated after a Next or Previous event."), DisplayName("WizardPageActivated")]
        public event EventWizardPageActivatedHandler WizardPageActivatedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnWizardPageActivated = (EventWizardPageActivatedHandler)Delegate.Combine(mOnWizardPageActivated, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnWizardPageActivated = (EventWizardPageActivatedHandler)Delegate.Remove(mOnWizardPageActivated, value);
            }
        }

        /// <summary>
        /// Adds a page without asking the collection to generate a name; the design-time add button
        /// calls the overload with true.
        /// </summary>
        public void WizardAddPage()
        {
            WizardAddPage(false);
        }

        public void WizardAddPage(bool AutoGenerateName)
        {
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // Creation and insertion form one designer transaction, so a single undo reverts both.
            // Outside the designer there are no designer services, and the page is made and added alone.
            DesignerTransaction transaction = host == null ? null : host.CreateTransaction("Add Wizard Page");

            // In the designer the page is created through the host, so it becomes a sited
            // component that the designer can serialize and undo; otherwise it is a plain new
            // instance.
            WizardPage Page = host == null ? new WizardPage() : (WizardPage)host.CreateComponent(typeof(WizardPage));

            // OnComponentChanging and OnComponentChanged bracket the change to the collection so
            // the designer records the wizard as modified and can undo it; they are skipped when
            // no change service exists.
            if (changeService != null) changeService.OnComponentChanging(this, null);
            Pages.Add(Page, AutoGenerateName);
            if (changeService != null) changeService.OnComponentChanged(this, null, null, null);

            if (transaction != null) transaction.Commit();

            // The page count changed, so button states, info box text and the painted placeholder
            // are brought up to date; these calls do not change the active page.
            WizardUpdateCommandButtonAccessibility();
            WizardUpdateInfoBox();
            Refresh();
        }

        /// <summary>
        /// Measures the brand text and draws it in a rectangle anchored one pixel from the left and
        /// at the top of the command box; the brush is disposed after each paint.
        /// </summary>
        private void panelCommand_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush brushBrandText = new SolidBrush(BrandTextColor);
            SizeF renderSizeBrandText = e.Graphics.MeasureString(BrandText, BrandTextFont);
            RectangleF renderRegionBrandText = new RectangleF(1, 0, renderSizeBrandText.Width, renderSizeBrandText.Height);
            e.Graphics.DrawString(BrandText, BrandTextFont, brushBrandText, renderRegionBrandText);
            brushBrandText.Dispose();
        }

        /// <summary>
        /// The command panel fills its table cell, so a resize of the wizard reaches this handler
        /// and the buttons are re-anchored to the new right edge.
        /// </summary>
        private void panelCommand_Resize(object sender, EventArgs e)
        {
            WizardUpdateCommandButtonPositions();
        }

        private void panelInfoBox_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Re-centres the page image and reapplies colours whenever the info box changes size.
        /// </summary>
        private void panelInfoBox_Resize(object sender, EventArgs e)
        {
            WizardUpdateInfoBox();
        }

        /// <summary>
        /// Indexes outside 0 to Count-1, including -1 and any index when there are no pages, are
        /// ignored and the current page stays active.
        /// </summary>
        protected internal void ActivatePage(int index)
        {
            if (index < 0 || index >= mPages.Count)
            {
                return;
            }

            ActivatePage(mPages[index]);
        }

        /// <summary>
        /// Switches the visible page in a fixed order: the new page is told it is activating,
        /// becomes the active page and is docked to fill the container, then the buttons, texts,
        /// background and info box are updated for it. The old page is hidden only after the new
        /// one is visible and on top, and the activated event is raised last.
        /// </summary>
        protected internal void ActivatePage(WizardPage Page)
        {
            Page.OnWizardPageActivating();

            WizardPage OldPage = mActivePage;
            mActivePage = Page;

            if (mActivePage != null)
            {
                // Putting the page inside panelPageContainer and docking it to fill is what makes
                // it take up the whole central area.
                mActivePage.Parent = panelPageContainer;

                if (!this.Contains(mActivePage))
                {
                    panelPageContainer.Container.Add(mActivePage);
                }

                mActivePage.Dock = DockStyle.Fill;
                mActivePage.BringToFront();
                // Moves keyboard focus into the new page so that the user can type without
                // clicking first.
                mActivePage.FocusFirstTabIndex();
            }

            WizardUpdateCommandButtonAccessibility();
            WizardUpdateCommandButtonText();
            WizardUpdatePageAppearance();
            WizardUpdateInfoBox();

            // Pages hidden by an earlier activation are made visible again here.
            if (mActivePage != null && !mActivePage.Visible) mActivePage.Visible = true;
            if (mActivePage != null)
            {
                mActivePage.Invalidate();
            }
            else
            {
                Invalidate();
            }

            // Hiding the previous page after the new one is in front keeps the central area from
            // showing empty between the two.
            if (OldPage != null) OldPage.Visible = false;

            EventWizardPageActivatedArgs args = new EventWizardPageActivatedArgs();
            args.mActivePage = mActivePage;
            if (mOnWizardPageActivated != null) mOnWizardPageActivated(args);

        }

        /// <summary>
        /// On load the first page is shown, which does nothing when Pages is empty; the button and
        /// info box updates after it also cover that empty case. The FormClosing hook is attached
        /// only when the wizard sits on a form.
        /// </summary>
        private void WizardLoad(object sender, EventArgs e)
        {
            ActivatePage(0);
            WizardUpdateCommandButtonPositions();
            WizardUpdateCommandButtonAccessibility();
            WizardUpdateInfoBox();

            if (ParentForm != null)
            {
                ParentForm.FormClosing += new FormClosingEventHandler(ParentFormClosing);
            }
        }

        private void ParentFormClosing(object sender, FormClosingEventArgs e)
        {
            Exiting = true;
        }

        /// <summary>
        /// Applies the info box colours, then fills the name, description and image from the active
        /// page. With no pages or no active page it shows placeholder text instead, which differs
        /// between design time and run time.
        /// </summary>
        protected internal void WizardUpdateInfoBox()
        {
            panelInfoBox.BackColor = ColorInfoBoxBackground;
            labelNameOfPage.ForeColor = ColorInfoBoxForeground;
            labelDescriptionOfPage.ForeColor = ColorInfoBoxForeground;

            if (mPages.Count <= 0 || mActivePage == null)
            {
                if (DesignMode)
                {
                    labelNameOfPage.Text = "No Page Selected";
                    labelDescriptionOfPage.Text = "Add a New Page to Continue Designing.";
                }
                else
                {
                    labelNameOfPage.Text = "Welcome";
                    labelDescriptionOfPage.Text = "Wizard currently has no pages to display.";
                }

                picboxPageImage.Image = null;
            }
            else
            {
                labelNameOfPage.Text = mActivePage.PageName;
                labelDescriptionOfPage.Text = mActivePage.PageDescription;
                picboxPageImage.Image = mActivePage.InfoBoxImage;
            }

            // Centres the image vertically and uses that same top offset as the right margin. With
            // the 69-pixel box and a 60-pixel image: Top = 34 - 30 = 4 and Left = 500 - 60 - 4 =
            // 436.
            picboxPageImage.Top = (panelInfoBox.Height / 2) - (picboxPageImage.Height / 2);
            picboxPageImage.Left = panelInfoBox.Width - picboxPageImage.Width - picboxPageImage.Top;

            // Each page can hide the info box; with no active page, the box keeps whatever
            // visibility it had before.
            if (ActivePage != null)
            {
                panelInfoBox.Visible = !ActivePage.HideInfoBox;
            }

            Invalidate();
        }

        /// <summary>
        /// Uses the active page's background colour for the central area unless that colour is
        /// Transparent, in which case the container stays transparent and its background image
        /// shows through.
        /// </summary>
        protected internal void WizardUpdatePageAppearance()
        {
            if (mActivePage != null && mActivePage.PageBackColor != Color.Transparent)
            {
                panelPageContainer.BackColor = mActivePage.PageBackColor;
            }
            else
            {
                panelPageContainer.BackColor = Color.Transparent;
            }

            if (DesignMode)
            {
                // Shows a one-based position in the designer; PageIndex 1 with five pages gives
                // "Selected Page 2 of 5 Pages."
                labelDesignPageStatus.Text = string.Format("Selected Page {0} of {1} Pages.", PageIndex + 1, mPages.Count);
            }
        }

        /// <summary>
        /// Decides visibility and enabled state for each command button. At run time the active
        /// page's hide and disable flags apply; in design mode they are ignored so the designer can
        /// always step through pages. The design-time panel with add and remove buttons is shown
        /// only in design mode.
        /// </summary>
        protected internal void WizardUpdateCommandButtonAccessibility()
        {
            bool bPageDisablePrevious = false;
            bool bPageDisableNext = false;
            bool bPageDisableCancel = false;
            bool bPageHidePrevious = false;
            bool bPageHideNext = false;
            bool bPageHideCancel = false;

            if (ActivePage != null)
            {
                bPageDisablePrevious = ActivePage.DisablePreviousButton;
                bPageDisableNext = ActivePage.DisableNextButton;
                bPageDisableCancel = ActivePage.DisableCancelButton;

                bPageHidePrevious = ActivePage.ButtonHidePrevious;
                bPageHideNext = ActivePage.ButtonHideNext;
                bPageHideCancel = ActivePage.ButtonHideCancel;
            }

            if (!DesignMode)
            {
                buttonPrevious.Visible = !bPageHidePrevious;
                buttonNext.Visible = !bPageHideNext;
                buttonCancel.Visible = !bPageHideCancel;
            }

            // Previous is enabled only when a page comes before the active one, so the first page
            // always has it disabled.
            if (bPageDisablePrevious == true && DesignMode == false)
            {
                buttonPrevious.Enabled = false;
            }
            else
            {
                if (PageIndex > 0)
                {
                    buttonPrevious.Enabled = true;
                }
                else
                {
                    buttonPrevious.Enabled = false;
                }
            }

            if (bPageDisableNext == true && DesignMode == false)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                // Next is enabled before the last page. On the last page it stays enabled at run
                // time, where a click raises WizardNextEvent but WizardNext does not move, and is
                // disabled in design mode. For example, with three pages and index 2 active, it is
                // enabled at run time and disabled in the designer.
                if (mPages.IndexOf(mActivePage) < mPages.Count - 1)
                {
                    buttonNext.Enabled = true;
                }
                else
                {
                    if (DesignMode == true && mPages.IndexOf(mActivePage) == mPages.Count - 1)
                    {
                        buttonNext.Enabled = false;
                    }
                    else
                    {
                        buttonNext.Enabled = true;
                    }
                }
            }

            // Cancel is enabled unless the active page disables it at run time; it has no position
            // rule.
            if (bPageDisableCancel == true && DesignMode == false)
            {
                buttonCancel.Enabled = false;
            }
            else
            {
                buttonCancel.Enabled = true;
            }

            if (DesignMode)
            {
                panelDesignInfo.Visible = true;
                panelDesignInfo.Enabled = true;

                // Remove is enabled only when there is an active page, because WizardRemovePage()
                // removes the active page.
                if (mPages.Count <= 0 || mActivePage == null)
                {
                    buttonRemovePage.Enabled = false;
                }
                else
                {
                    buttonRemovePage.Enabled = true;
                }
            }
            else
            {
                panelDesignInfo.Visible = false;
                panelDesignInfo.Enabled = false;
            }
        }

        /// <summary>
        /// For each button, a non-empty text set on the active page wins over the wizard-level
        /// text. The buttons auto-size to their text, so their positions are recomputed afterwards.
        /// </summary>
        internal void WizardUpdateCommandButtonText()
        {
            if (ActivePage != null && ActivePage.ButtonTextPrevious.Length > 0)
            {
                buttonPrevious.Text = ActivePage.ButtonTextPrevious;
            }
            else
            {
                buttonPrevious.Text = ButtonTextPrevious;
            }

            if (ActivePage != null && ActivePage.ButtonTextNext.Length > 0)
            {
                buttonNext.Text = ActivePage.ButtonTextNext;
            }
            else
            {
                buttonNext.Text = ButtonTextNext;
            }

            if (ActivePage != null && ActivePage.ButtonTextCancel.Length > 0)
            {
                buttonCancel.Text = ActivePage.ButtonTextCancel;
            }
            else
            {
                buttonCancel.Text = ButtonTextCancel;
            }

            WizardUpdateCommandButtonPositions();
        }

        /// <summary>
        /// Lays the buttons out from right to left. Cancel is centred vertically and kept as far
        /// from the right edge as its bottom is from the panel's bottom; Next and Previous follow
        /// to its left with the configured gaps. For a 500 by 43 panel with 75 by 23 buttons:
        /// Cancel Y = 21 - 11 = 10, X = 425 - 10 = 415; Next X = 415 - 75 - 7 = 333; Previous X =
        /// 333 - 75 - 2 = 256.
        /// </summary>
        private void WizardUpdateCommandButtonPositions()
        {
            Rectangle rectButtonCancel = new Rectangle(0, 0, 0, 0);
            rectButtonCancel.Width = buttonCancel.Width;
            rectButtonCancel.Height = buttonCancel.Height;
            // panelCommand.Right is measured in its parent's coordinates; it equals the panel
            // width here because the panel sits at X 0 in its table cell.
            rectButtonCancel.X = (panelCommand.Right - rectButtonCancel.Width);
            rectButtonCancel.Y = (panelCommand.Height / 2) - (rectButtonCancel.Height / 2);
            rectButtonCancel.X -= panelCommand.Height - (rectButtonCancel.Y + rectButtonCancel.Height);
            buttonCancel.Bounds = rectButtonCancel;

            Rectangle rectButtonNext = new Rectangle(0, 0, 0, 0);
            rectButtonNext.Width = buttonNext.Width;
            rectButtonNext.Height = buttonNext.Height;
            rectButtonNext.X = (rectButtonCancel.X - rectButtonNext.Width) - (mWizardButtonCancelSpace);
            rectButtonNext.Y = rectButtonCancel.Y;
            buttonNext.Bounds = rectButtonNext;

            Rectangle rectButtonPrevious = new Rectangle(0, 0, 0, 0);
            rectButtonPrevious.Width = buttonPrevious.Width;
            rectButtonPrevious.Height = buttonPrevious.Height;
            rectButtonPrevious.X = (rectButtonNext.X - rectButtonPrevious.Width) - (mWizardButtonSpace);
            rectButtonPrevious.Y = rectButtonNext.Y;
            buttonPrevious.Bounds = rectButtonPrevious;

            Refresh();
        }

        /// <summary>
        /// Moves one page forward and returns true, or returns false without changing anything when
        /// there are no pages or the last page is already active.
        /// </summary>
        public bool WizardNext()
        {
            if (mPages.Count <= 0) return false;
            if (PageIndex >= mPages.Count - 1) return false;

            ActivatePage(PageIndex + 1);
            return true;
        }

        /// <summary>
        /// Moves one page back and returns true, or returns false when there are no pages or the
        /// first page is active.
        /// </summary>
        public bool WizardPrevious()
        {
            if (mPages.Count <= 0) return false;
            if (PageIndex <= 0) return false;

            ActivatePage(PageIndex - 1);
            return true;
        }

        /// <summary>
        /// Removes the active page; when no page is active nothing is removed, but the buttons and
        /// info box are still refreshed.
        /// </summary>
        public void WizardRemovePage()
        {
            WizardRemovePage(mActivePage);
        }

        /// <summary>
        /// Pages that are null or not in this wizard are ignored. In the designer, the removal and
        /// the destruction of the page's component are one undoable transaction. The page leaves
        /// the collection before it is destroyed, so if destroying it reaches WizardPageDisposed,
        /// the Contains check there finds the page already gone.
        /// </summary>
        public void WizardRemovePage(WizardPage Page)
        {
            if (Page != null && mPages.Contains(Page))
            {
                IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
                IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                // Outside the designer there are no such services, and the page only leaves the
                // collection.
                DesignerTransaction transaction = host == null ? null : host.CreateTransaction("Remove Page");

                if (changeService != null) changeService.OnComponentChanging(this, null);
                mPages.Remove(Page);
                if (changeService != null) changeService.OnComponentChanged(this, null, null, null);

                if (host != null) host.DestroyComponent(Page);

                if (transaction != null) transaction.Commit();
            }

            WizardUpdateCommandButtonAccessibility();
            WizardUpdateInfoBox();
            Refresh();
        }

        /// <summary>
        /// WizardPreviousEvent is raised before the move and cannot cancel it; it is raised even
        /// when the first page is active and WizardPrevious then does nothing.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (mOnWizardPrevious != null) mOnWizardPrevious(this, new EventArgs());
            WizardPrevious();
        }

        /// <summary>
        /// Fresh arguments are made for each click so that a Cancel set during an earlier click
        /// cannot carry over; the page advances only if no handler set Cancel.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            EventWizardNextArgs args = new EventWizardNextArgs();
            if (mOnWizardNext != null) mOnWizardNext(args);
            if (!args.Cancel) WizardNext();
        }

        /// <summary>
        /// Only raises WizardCancelEvent; any closing of a dialog comes from the button's
        /// DialogResult of Cancel set in the designer code.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (mOnWizardCancel != null) mOnWizardCancel(this, new EventArgs());
        }

        /// <summary>
        /// The design-time add button asks the collection to generate a name for the new page.
        /// </summary>
        private void buttonAddPage_Click(object sender, EventArgs e)
        {
            WizardAddPage(true);
        }

        private void buttonRemovePage_Click(object sender, EventArgs e)
        {
            WizardRemovePage();
        }

        /// <summary>
        /// Drops a disposed page from the collection and refreshes the buttons and info box. Only a
        /// sender whose exact type is WizardPage is handled, so a subclass instance returns early,
        /// as does a page that is not in this wizard.
        /// </summary>
        protected internal void WizardPageDisposed(object sender, EventArgs e)
        {
            if (sender.GetType() != typeof(WizardPage)) return;
            WizardPage Page = (WizardPage)sender;
            if (mPages.Contains(Page))
            {
                mPages.Remove(Page);
                WizardUpdateCommandButtonAccessibility();
                WizardUpdateInfoBox();
                Refresh();
            }
        }

        /// <summary>
        /// Refreshes the buttons and info box when a page of this wizard reports a change, so that
        /// edits to a page's name, texts or flags show at once; the same exact-type check applies.
        /// </summary>
        protected internal void WizardPageChanged(object sender, EventArgs e)
        {
            if (sender.GetType() != typeof(WizardPage)) return;
            WizardPage Page = (WizardPage)sender;
            if (mPages.Contains(Page))
            {
                WizardUpdateCommandButtonAccessibility();
                WizardUpdateInfoBox();
                Refresh();
            }
        }

        /// <summary>
        /// Paints the central area. In design mode it shows a dashed frame and message when there
        /// are no pages, plus a dimensions label; in every mode it draws the etched separators
        /// against the info box and command box.
        /// </summary>
        private void panelPageContainerPaint(object sender, PaintEventArgs e)
        {
            if (DesignMode)
            {
                if (Pages.Count <= 0)
                {
                    // Show text and border for empty wizard.
                    SizeF sizeEmptyMessage = e.Graphics.MeasureString("No wizard pages inside the wizard.", this.Font);
                    RectangleF rectEmptyMessage = new RectangleF(
                        (panelPageContainer.Width - sizeEmptyMessage.Width) / 2, 
                        (panelPageContainer.Height - sizeEmptyMessage.Height) / 2, 
                        sizeEmptyMessage.Width, 
                        sizeEmptyMessage.Height);

                    Color pC;
                    // The hint colour uses the control's ForeColor with alpha 240 when a central
                    // background image is set, so it stays readable over the image, and with alpha
                    // 155 over a plain background.
                    if (ImageCentralBackground != null)
                    {
                        pC = Color.FromArgb(240, ForeColor);
                    }
                    else
                    {
                        pC = Color.FromArgb(155, ForeColor);
                    }

                    Pen borderPen = new Pen(pC);
                    borderPen.DashStyle = DashStyle.Dash;
                    Brush messageBrush = new SolidBrush(pC);
                    // The dashed frame is inset 4 pixels on each side horizontally and 6 pixels
                    // vertically, which is why 8 and 12 are taken from the width and height.
                    e.Graphics.DrawRectangle(borderPen, 4, 6, panelPageContainer.Width - 8, panelPageContainer.Height - 12);
                    e.Graphics.DrawString("No wizard pages inside the wizard.", this.Font, messageBrush, rectEmptyMessage);

                    borderPen.Dispose();
                    borderPen = null;
                    messageBrush.Dispose();
                    messageBrush = null;
                }

                Brush smallTextBrush = new SolidBrush(Color.FromArgb(120, ForeColor));
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                Font fontVerdana8 = new Font("Verdana", 8.0F, FontStyle.Regular, GraphicsUnit.Pixel, Font.GdiCharSet, false);
                string strWizardDim = string.Format("WIZARD DIMENSIONS ({0}, {1})", Width, Height);
                SizeF sizeWizardDim = e.Graphics.MeasureString(strWizardDim, fontVerdana8);
                // Centres the dimensions label horizontally and places its bottom 6 pixels above
                // the bottom edge of the central area.
                RectangleF rectWizardDim = new RectangleF(
                    (panelPageContainer.Width - sizeWizardDim.Width) / 2,
                    (panelPageContainer.Height - sizeWizardDim.Height) - 6, 
                    sizeWizardDim.Width, 
                    sizeWizardDim.Height);
                e.Graphics.DrawString(strWizardDim, fontVerdana8, smallTextBrush, rectWizardDim);
                smallTextBrush.Dispose();
                smallTextBrush = null;
                fontVerdana8.Dispose();
                fontVerdana8 = null;
            }

            // Draws the top separator only when the active page shows the info box: a grey row at
            // y 0 with a white row under it, giving an etched line.
            if (ShowInfoBoxSeperator == true && mActivePage != null && mActivePage.HideInfoBox == false)
            {
                Pen pSeperatorA = new Pen(Color.FromArgb(255, 160, 160, 160));
                Pen pSeperatorB = new Pen(Color.FromArgb(255, 255, 255, 255));
                e.Graphics.DrawLine(pSeperatorA, 0, 0, panelPageContainer.Width, 0);
                e.Graphics.DrawLine(pSeperatorB, 0, 1, panelPageContainer.Width, 1);
                pSeperatorA.Dispose();
                pSeperatorA = null;
                pSeperatorB.Dispose();
                pSeperatorB = null;
            }

            // Draws the bottom separator in the last two pixel rows of the central area, grey
            // above white, just above the command box.
            if (ShowCommandBoxSeperator == true)
            {
                Pen pSeperatorA = new Pen(Color.FromArgb(255, 160, 160, 160));
                Pen pSeperatorB = new Pen(Color.FromArgb(255, 255, 255, 255));
                e.Graphics.DrawLine(pSeperatorA, 0, panelPageContainer.Height - 2, panelPageContainer.Width, panelPageContainer.Height - 2);
                e.Graphics.DrawLine(pSeperatorB, 0, panelPageContainer.Height - 1, panelPageContainer.Width, panelPageContainer.Height - 1);
                pSeperatorA.Dispose();
                pSeperatorA = null;
                pSeperatorB.Dispose();
                pSeperatorB = null;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Renders the whole control, including its non-client area, children and owned windows,
        /// into a new bitmap the size of the control by sending WM_PRINT with the control's window
        /// handle and the bitmap's device context. The device context is released before the
        /// Graphics is disposed, and the caller owns and must dispose the returned bitmap.
        /// </summary>
        public Bitmap Snapshot()
        {
            Bitmap bm = new Bitmap(Width, Height); // Creating a Bitmap variable and initiating its instance
            Graphics gr = Graphics.FromImage(bm); // Using Graphics.FromImage to be able to "draw" to a Bitmap instance
            IntPtr hdc = gr.GetHdc(); // Getting Windows Device Context for our Graphics instance

            // We ask usercontrol to draw itself to Graphics-attached Bitmap via Windows Messaging
            Native.SendMessage(Handle, Messages.WM_PRINT, hdc.ToInt32(), PRF_NONCLIENT | PRF_CLIENT | PRF_CHILDREN | PRF_OWNED);

            gr.ReleaseHdc(); // Releasing Windows Device Context
            gr.Dispose(); // Freeing resources
            return bm; // Returning our Bitmap from the method
        }

    }
}
