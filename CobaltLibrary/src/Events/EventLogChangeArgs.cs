/*
 * Carries the data of a log change event: the log that changed, the kind of change and, when there
 * is one, the log item involved. The constructors set all three values, and the properties only
 * read them.
 */
using System;

using CobaltLibrary.Types;

namespace CobaltLibrary.Events
{
	public class EventLogChangeArgs : System.EventArgs
	{
		private CobaltLog mCobaltLog;
		private CobaltLibrary.Types.CobaltLogChangeType mChangeType;
		private CobaltLibrary.Types.CobaltLogItem mLogItem;

		public CobaltLog CobaltLog
		{
			get { return mCobaltLog; }
		}

		public CobaltLibrary.Types.CobaltLogChangeType ChangeType
		{
			get { return mChangeType; }
		}

		public CobaltLibrary.Types.CobaltLogItem LogItem
		{
			get { return mLogItem; }
		}


		/// <summary>
		/// Leaves LogItem null, so handlers must check it before use.
		/// </summary>
		public EventLogChangeArgs(CobaltLog log, CobaltLibrary.Types.CobaltLogChangeType type)
		{
			mCobaltLog = log;
			mChangeType = type;
		}


		public EventLogChangeArgs(CobaltLog log, CobaltLibrary.Types.CobaltLogChangeType type,
			CobaltLibrary.Types.CobaltLogItem item)
		{
			mCobaltLog = log;
			mChangeType = type;
			mLogItem = item;
		}
	}
}
