namespace TalveRa.Wizard
{
    using System.Collections.Generic;

    /// <summary>
    /// The pages of a Wizard, in the order that Next and Previous move through them.
    /// </summary>
    public class WizardPageCollection
    {
        private Wizard mOwner;
        private List<WizardPage> mPages = new List<WizardPage>();

        public WizardPageCollection(Wizard owner)
        {
            mOwner = owner;
        }

        public int Count
        {
            get { return mPages.Count; }
        }

        public WizardPage this[int index]
        {
            get { return mPages[index]; }
        }

        public int IndexOf(WizardPage page)
        {
            return mPages.IndexOf(page);
        }

        public bool Contains(WizardPage page)
        {
            return page != null && mPages.Contains(page);
        }

        /// <summary>
        /// Adds a page; with autoGenerateName the page is named after its place in the Wizard.
        /// </summary>
        public void Add(WizardPage page, bool autoGenerateName)
        {
            if (Contains(page)) return;
            if (autoGenerateName)
            {
                page.Name = mOwner.Name + "Page" + (mPages.Count + 1);
            }
            mPages.Add(page);
            page.Disposed += mOwner.WizardPageDisposed;
            page.WizardPageChanged += mOwner.WizardPageChanged;
        }

        public void Remove(WizardPage page)
        {
            if (!mPages.Remove(page)) return;
            page.Disposed -= mOwner.WizardPageDisposed;
            page.WizardPageChanged -= mOwner.WizardPageChanged;
        }
    }
}
