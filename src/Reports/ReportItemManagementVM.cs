/*
 * Base view model for listing and managing a report's items. The constructor stores the report,
 * wraps each current item with GetItemVM into Items, lets subclasses add entries, then selects the
 * first entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.DataGrid;
using LORRIRIA.Properties;
using MTCommon;
using LORRIRIA.Helper_Classes;
using MTCommon.Extensions;
using LORRIRIA.Database;

namespace LORRIRIA.Reports
{
	public abstract class ReportItemManagementVM<TItem, TReport> : ItemManagementVM<TItem>
		where TReport : MTReport
		where TItem : class, IComparable
	{
		private readonly TReport _report;

		protected ReportItemManagementVM(TReport report, string displayMemberPath, bool canRearrange = false)
			: base(displayMemberPath, canRearrange)
		{
			_report = report;
			// This runs inside the base constructor, before a derived constructor's body, so
			// overrides called from here cannot rely on fields set in that body.
			PopulateItems();
		}

		public TReport Report
		{
			get { return _report; }
		}

		protected abstract IEnumerable<TItem> GetCurrentReportItems();

		private void PopulateItems()
		{
			var items = GetCurrentReportItems();
			// A null sequence is skipped. Items then stays empty unless the override adds entries,
			// and SelectedItem gets the default value.
			if (items != null)
			{
				foreach (var item in items)
				{
					this.Items.Add(GetItemVM(item));
				}
			}
			PopulateItemsOverride();
			SelectedItem = Items.FirstOrDefault();
		}

		protected virtual void PopulateItemsOverride()
		{

		}
	}
}
