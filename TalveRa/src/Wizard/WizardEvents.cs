namespace TalveRa.Wizard
{
    using System.Windows.Forms.Design;

    public delegate void EventWizardNextHandler(EventWizardNextArgs e);

    public delegate void EventWizardPageActivatedHandler(EventWizardPageActivatedArgs e);

    /// <summary>
    /// Passed to WizardNextEvent before the next page is shown; Cancel keeps the current page.
    /// </summary>
    public class EventWizardNextArgs
    {
        public bool Cancel = false;
    }

    /// <summary>
    /// Passed to WizardPageActivatedEvent once a page is shown.
    /// </summary>
    public class EventWizardPageActivatedArgs
    {
        internal WizardPage mActivePage = null;

        public WizardPage ActivePage
        {
            get { return mActivePage; }
        }
    }

    /// <summary>
    /// Lets the designer place controls on the Wizard's pages.
    /// </summary>
    public class WizardControlDesigner : ParentControlDesigner
    {
    }
}
