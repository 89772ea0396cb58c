using System;
using CobaltLibrary.Types;

namespace CobaltLibrary
{
	namespace Events
	{
		/// <summary>
		/// Argument containing information about
		/// a new alert.
		/// </summary>
		public class EventNewAlertArgs : EventArgs
		{
			private Alert mAlert;
			/// <summary>
			/// New Alert Information.
			/// </summary>
			public Alert Alert { get { return mAlert; } }
			public EventNewAlertArgs(Alert a) { mAlert = a; } 
		}

		/// <summary>
		/// Argument containing information about
		/// a remove alert.
		/// </summary>
		public class EventRemoveAlertArgs : EventArgs
		{
			private Alert mAlert;
			/// <summary>
			/// Alert being removed.
			/// </summary>
			public Alert Alert { get { return mAlert; } }
			public EventRemoveAlertArgs(Alert a) { mAlert = a; }
		}
	}
}
