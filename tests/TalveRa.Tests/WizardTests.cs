/*
 * Drives a three-page Wizard inside a shown form by clicking its Next and Previous buttons and by
 * setting ActivePage, recording each page activation and Next event. A Next handler can cancel the
 * move. Pages are then added and removed with the wizard's own methods, outside the designer.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TalveRa.Wizard;
using Xunit;

namespace TalveRa.Tests
{
	public class WizardTests
	{
		[Fact]
		public void ButtonsAndActivePageMoveThroughPagesAndRaiseEvents()
		{
			Form Window = new Form();
			TalveRa.Wizard.Wizard Steps = new TalveRa.Wizard.Wizard();
			WizardPage[] Page = { new WizardPage(), new WizardPage(), new WizardPage() };
			foreach (WizardPage p in Page)
				Steps.Pages.Add(p, false);
			Window.Controls.Add(Steps);
			List<WizardPage> Activated = new List<WizardPage>();
			bool CancelNext = true;
			int NextEvents = 0;
			Steps.WizardPageActivatedEvent += e => Activated.Add(e.ActivePage);
			Steps.WizardNextEvent += e => { NextEvents++; e.Cancel = CancelNext; };
			// PerformClick only clicks a button that is visible and enabled, so the form is shown
			// first.
			Window.Show();
			Button Next = (Button)Steps.Controls.Find("buttonNext", true)[0];
			Button Previous = (Button)Steps.Controls.Find("buttonPrevious", true)[0];

			Next.PerformClick();
			// Cancelling the first Next leaves only the first page's activation recorded.
			Assert.Equal(new[] { Page[0] }, Activated);
			CancelNext = false;
			Next.PerformClick();
			Next.PerformClick();
			Previous.PerformClick();
			Steps.ActivePage = Page[0];

			// Three Next events are counted: the cancelled one and the two that moved. Previous
			// and setting ActivePage raise none.
			Assert.Equal(3, NextEvents);
			Assert.Equal(new[] { Page[0], Page[1], Page[2], Page[1], Page[0] }, Activated);
			Assert.True(Page[0].Visible);
			Assert.False(Page[1].Visible);

			// Outside the designer pages are added and removed without its services.
			Steps.WizardAddPage();
			// WizardAddPage adds a fourth page to the three.
			Assert.Equal(4, Steps.Pages.Count);
			Steps.WizardRemovePage(Page[1]);
			Assert.False(Steps.Pages.Contains(Page[1]));
			Window.Close();
		}
	}
}
