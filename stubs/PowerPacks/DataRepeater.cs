// Stand-in for the DataRepeater control of the Visual Basic Power Packs, which Cobalt's alerts
// window uses and which is not to be had here. It has only the members that window calls: one
// item per entry of DataSource, each a copy of ItemTemplate's controls whose bindings to DataSource
// are bound to that entry, stacked in a scrolling panel, with a current item chosen by clicking.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
	public delegate void DataRepeaterItemEventHandler(object sender, DataRepeaterItemEventArgs e);

	public class DataRepeaterItemEventArgs : EventArgs
	{
		private DataRepeaterItem mItem;

		public DataRepeaterItemEventArgs(DataRepeaterItem Item)
		{
			mItem = Item;
		}

		public DataRepeaterItem DataRepeaterItem
		{
			get { return mItem; }
		}
	}

	/// <summary>The template of the items, and each item shown: a panel of controls.</summary>
	public class DataRepeaterItem : Panel
	{
	}

	public class DataRepeater : Panel
	{
		// Copied from each template control when it is set (layout, text and look); colours and
		// font only when the template sets them, so the others follow the item.
		private static readonly string[] mCopiedProperties = { "Name", "Text", "Location", "Size", "Dock", "Anchor",
			"AutoSize", "Margin", "Padding", "TabIndex", "TabStop", "Image", "SizeMode", "TextAlign", "FlatStyle",
			"UseVisualStyleBackColor", "ColumnCount", "RowCount", "Font", "ForeColor", "BackColor" };

		private DataRepeaterItem mItemTemplate = new DataRepeaterItem();
		private IList mDataSource;
		private List<DataRepeaterItem> mItems = new List<DataRepeaterItem>();
		private int mCurrentItemIndex = -1;
		private bool mItemHeaderVisible = true;

		public event DataRepeaterItemEventHandler DrawItem;

		public DataRepeater()
		{
			AutoScroll = true;
		}

		public DataRepeaterItem ItemTemplate
		{
			get { return mItemTemplate; }
		}

		public bool ItemHeaderVisible
		{
			get { return mItemHeaderVisible; }
			set { mItemHeaderVisible = value; }
		}

		public object DataSource
		{
			get { return mDataSource; }
			set
			{
				if (mDataSource is IBindingList)
					((IBindingList)mDataSource).ListChanged -= DataSource_ListChanged;
				mDataSource = (IList)value;
				if (mDataSource is IBindingList)
					((IBindingList)mDataSource).ListChanged += DataSource_ListChanged;
				RebuildItems();
			}
		}

		public int ItemCount
		{
			get { return mItems.Count; }
		}

		public int CurrentItemIndex
		{
			get { return mCurrentItemIndex; }
			set
			{
				mCurrentItemIndex = value;
				foreach (DataRepeaterItem Item in mItems)
					Item.Invalidate(true);
			}
		}

		public DataRepeaterItem CurrentItem
		{
			get { return mCurrentItemIndex >= 0 && mCurrentItemIndex < mItems.Count ? mItems[mCurrentItemIndex] : null; }
		}

		protected override void Dispose(bool disposing)
		{
			// The list outlives the window: stop following it.
			if (disposing)
				DataSource = null;
			base.Dispose(disposing);
		}

		private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			// The engine changes the list on its own threads, and a click in an item may change
			// it too: the items are rebuilt later, on the window's thread.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(RebuildItems));
			else
				RebuildItems();
		}

		private void RebuildItems()
		{
			SuspendLayout();
			foreach (DataRepeaterItem Item in mItems)
			{
				Controls.Remove(Item);
				Item.Dispose();
			}
			mItems.Clear();

			int Count = mDataSource == null ? 0 : mDataSource.Count;
			for (int i = 0; i < Count; i++)
				mItems.Add(NewItem(mDataSource[i]));
			// Docked items stack from the last one added, so they are added from the bottom up.
			for (int i = Count - 1; i >= 0; i--)
				Controls.Add(mItems[i]);

			if (mCurrentItemIndex >= Count)
				mCurrentItemIndex = Count - 1;
			ResumeLayout(true);
		}

		private DataRepeaterItem NewItem(object Entry)
		{
			DataRepeaterItem Item = new DataRepeaterItem();
			Item.Size = mItemTemplate.Size;
			Item.BackColor = mItemTemplate.BackColor;
			Item.Dock = DockStyle.Top;
			CopyChildren(mItemTemplate, Item, Item, Entry);
			CopyBindings(mItemTemplate, Item, Entry);
			Item.MouseDown += delegate { CurrentItemIndex = mItems.IndexOf(Item); };
			Item.Paint += delegate
			{
				if (DrawItem != null)
					DrawItem(this, new DataRepeaterItemEventArgs(Item));
			};
			return Item;
		}

		private void CopyChildren(Control From, Control To, DataRepeaterItem Item, object Entry)
		{
			foreach (Control Template in From.Controls)
			{
				Control Copy = (Control)Activator.CreateInstance(Template.GetType());
				PropertyDescriptorCollection Properties = TypeDescriptor.GetProperties(Template);
				foreach (string Name in mCopiedProperties)
				{
					PropertyDescriptor Property = Properties[Name];
					if (Property != null && !Property.IsReadOnly && Property.ShouldSerializeValue(Template))
						Property.SetValue(Copy, Property.GetValue(Template));
				}

				if (Template is TableLayoutPanel)
				{
					foreach (ColumnStyle Style in ((TableLayoutPanel)Template).ColumnStyles)
						((TableLayoutPanel)Copy).ColumnStyles.Add(new ColumnStyle(Style.SizeType, Style.Width));
					foreach (RowStyle Style in ((TableLayoutPanel)Template).RowStyles)
						((TableLayoutPanel)Copy).RowStyles.Add(new RowStyle(Style.SizeType, Style.Height));
				}
				CopyChildren(Template, Copy, Item, Entry);
				CopyBindings(Template, Copy, Entry);

				Copy.MouseDown += delegate { CurrentItemIndex = mItems.IndexOf(Item); };
				if (Copy is ButtonBase)
				{
					// The template's handlers run with the clicked button's item current.
					Copy.Click += delegate(object sender, EventArgs e)
					{
						CurrentItemIndex = mItems.IndexOf(Item);
						InvokeOnClick(Template, e);
					};
				}

				if (From is TableLayoutPanel)
					((TableLayoutPanel)To).Controls.Add(Copy, ((TableLayoutPanel)From).GetColumn(Template), ((TableLayoutPanel)From).GetRow(Template));
				else
					To.Controls.Add(Copy);
			}
		}

		private void CopyBindings(Control From, Control To, object Entry)
		{
			// As in the Power Packs, only a binding to the repeater's own data source follows the item.
			foreach (Binding Template in From.DataBindings)
				To.DataBindings.Add(new Binding(Template.PropertyName, Template.DataSource == mDataSource ? Entry : Template.DataSource, Template.BindingMemberInfo.BindingMember,
					Template.FormattingEnabled, Template.DataSourceUpdateMode));
		}
	}
}
