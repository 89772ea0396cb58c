using CobaltLibrary.Types;
using System.ComponentModel;
using System.Collections.Generic;//for the list of alerts to delete
using TalveRa;
using CobaltLibrary.Events;
namespace CobaltLibrary
{
	/// <summary>
	/// Manages Alert creation/removal at backup run time
	/// </summary>
	public partial class Alerts
    {
		private Engine	Engine;	
		/// <summary>
		/// List of all alerts
		/// </summary>
		public BindingList<Alert> AlertList
		{ get { return mAlertList; } }
		/// <summary>
		/// Signature description of the settings file. It must not be changed since it is used to ensure sure a file is a Cobalt settings file without reading it from end to end.
		/// In each Cobalt file type, the first 8 bytes are the "CBXXXXXX" where XXXXXX depends on the settings type contained into the file.
		/// Don't change this unless you change the file type also (from "CBALERTS" to whatever).
		/// </summary>
		public static ulong Signature 
		{ 
			get { return mSignature; }//Signature of Alerts files. 
		}
		/// <summary>
		/// Should we save the file with the alerts automatically each time the alert list get updated?
		/// </summary>
		public bool AutoSave
		{
			get { return mAutoSave; }
			set { mAutoSave = value; }
		}
		/// <summary>
		/// Gets the file that was loaded.
		/// </summary>
		public string LoadedFile
		{
			get { return mLoadedFile; }
		}

		/// <summary>
		/// Fires when a new alert is added to the alert list.
		/// </summary>
		public event EventNewAlertDelegate EventNewAlert;
		/// <summary>
		/// Raises EventNewAlert for an alert just added to the list; called from the list's change
		/// handler.
		/// </summary>
		private void RunEventNewAlert(Alert Alert)
		{
			EventNewAlertArgs	arg;

			arg = new EventNewAlertArgs(Alert);
			// Handlers are optional, so the event is only invoked when at least one is attached.
			if(EventNewAlert != null)
				EventNewAlert(arg);
		}

		/// <summary>
		/// Fires when an alert is removed from the alert list.
		/// </summary>
		public event EventRemoveAlertDelegate EventRemoveAlert;
		/// <summary>
		/// Raises EventRemoveAlert for an alert just removed from the list; called from
		/// RemoveAlert.
		/// </summary>
		private void RunEventRemoveAlert(Alert Alert)
		{
			EventRemoveAlertArgs	arg;

			arg = new EventRemoveAlertArgs(Alert);
			if(EventRemoveAlert != null)
				EventRemoveAlert(arg);
		}
	}
}
