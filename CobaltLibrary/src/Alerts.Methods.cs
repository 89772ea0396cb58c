using System;
using CobaltLibrary.Types;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;//for the list of alerts to delete
using TalveRa;

namespace CobaltLibrary
{
	public partial class Alerts
	{
		private static ulong mSignature = TalveRa.Tools.MakeSignature("CBALERTS");
		private BindingList<Alert> mAlertList			= new BindingList<Alert>();
		private bool			mAutoSave 				= true;
		private string			mLoadedFile				= "";

		public Alerts(Engine Engine)
		{
			this.Engine = Engine;
			// Every add and remove goes through this handler, which raises the add event and does the
			// autosave, so callers never have to.
			mAlertList.ListChanged += new ListChangedEventHandler(mAlertList_ListChanged);
		}
		private void mAlertList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			Alert	ra = null;

			// For ItemDeleted, NewIndex points at where the removed item was, so RemoveAlert, which
			// knows the removed alert, raises EventRemoveAlert.
			if(e.NewIndex >= 0 && e.NewIndex < mAlertList.Count)
				ra = mAlertList[e.NewIndex];

			switch(e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					RunEventNewAlert(ra);
					// Nothing is saved until Save or Load has set LoadedFile, so autosave stays
					// off for a list that has no file yet.
					if(AutoSave && LoadedFile.Length > 0)
						Save(LoadedFile);
					return;
				case ListChangedType.ItemDeleted:
					if(AutoSave && LoadedFile.Length > 0)
						Save(LoadedFile);
					return;
			}
		}
		/// <summary>
		/// Gets an alert based on backup and alert type. Note: must be unique or not exist.
		/// </summary>
		/// <param name="b">Alert backup</param>
		/// <param name="t">Alert type</param>
		/// <returns>The alert that correspond. If none, returns null.</returns>
		public Alert GetAlert(Backup b, AlertType t)
		{
			foreach(Alert ra in mAlertList)
				if(ra.Backup == b && ra.Type == t)
					return ra;
			return null;
		}
		/// <summary>
		/// Creates a new alert and insert it in the alert list. Alerts are unique based on type and backup.
		/// </summary>
		/// <param name="RelatedBackupObject">Backup this alert is related to</param>
		/// <param name="AlertType">Type of alert to be created</param>
		/// <returns>Alert newly created and added to the list</returns>
		public Alert NewAlert(Backup RelatedBackupObject, AlertType AlertType)
		{ return NewAlert(RelatedBackupObject, AlertType, 0); }
		/// <summary>
		/// Creates a new alert and insert it in the alert list. Alerts are unique based on type and backup.
		/// </summary>
		/// <param name="RelatedBackupObject">Backup this alert is related to</param>
		/// <param name="AlertType">Type of alert to be created</param>
		/// <param name="NeededFreeSpace">An error of type LowFreeSpace can be supplied an amount of space that should be free.</param>
		/// <returns>Alert newly created and added to the list</returns>
		public Alert NewAlert(Backup RelatedBackupObject, AlertType AlertType, ulong NeededFreeSpace)
		{
			Alert	ra;

			// NeededFreeSpace is 0 when the two-argument overload is used. No check against
			// GetAlert is made, so adding the same backup and type twice gives two entries.
			ra = new Alert(RelatedBackupObject, AlertType, System.DateTime.Now, NeededFreeSpace);
			mAlertList.Add(ra);
			return ra;
		}
		/// <summary>
		/// Removes alert from the list. If autosave is on, will save in. So many alerts that where automatically added to the file will be then removed.
		/// </summary>
		/// <param name="AlertToDelete">Alert to remove</param>
		/// <returns>True for OK, false if the alert given is not in the list of exists already.</returns>
		public bool RemoveAlert(Alert AlertToDelete)
		{
			if(AlertToDelete == null)
				return false;
			// A missing alert returns false before Remove, so no event fires and no autosave
			// happens.
			if(!mAlertList.Contains(AlertToDelete))
				return false;
			//Removes alert from the list.
			mAlertList.Remove(AlertToDelete);
			RunEventRemoveAlert(AlertToDelete);
			return true;
		}
		/// <summary>
		/// Clears all alerts from the list. If autosave is on, will save in. So many alerts that where automatically added to the file will be then removed.
		/// </summary>
		/// <returns>True for OK</returns>
		public bool RemoveAllAlerts()
		{ return RemoveAllAlerts(null); }
		/// <summary>
		/// Clears all alerts from the list. If autosave is on, will save in. So many alerts that where automatically added to the file will be then removed.
		/// </summary>
		/// <returns>True for OK</returns>
		public bool RemoveAllAlerts(Backup b)
		{
			if(b == null)
			{
				//Removes alert from the list.
				Alert[]		alertsToDelete;
				// Copies the list first because removing while enumerating the BindingList would
				// throw; each removal still fires an event and, with autosave on, rewrites the
				// file once per alert.
				alertsToDelete = new Alert[AlertList.Count];
				AlertList.CopyTo(alertsToDelete, 0);
				foreach(Alert ra in alertsToDelete)
					RemoveAlert(ra);
			}
			else
			{
				List<Alert>	alertsToDelete;
				alertsToDelete = new List<Alert>();
				// Collected into a separate list for the same reason: the list cannot change while
				// it is being enumerated.
				foreach(Alert ra in AlertList)
					if(ra.Backup == b)
						alertsToDelete.Add(ra);
				foreach(Alert ra in alertsToDelete)
					RemoveAlert(ra);
			}
			if(AutoSave && LoadedFile.Length > 0)
				Save(LoadedFile);
			return true;
		}
		/// <summary>
		/// Saves alerts to file
		/// </summary>
		/// <param name="File">File where to save.</param>
		public bool Save(string File)
		{
			FileStream				outFile			= null;
			BinaryWriter			bw				= null;

			try
			{
				// FileMode.Create truncates an existing file, so a write that fails partway leaves
				// a cut-off file and returns false.
				outFile = new FileStream(File, FileMode.Create, FileAccess.Write, FileShare.Read);
				bw = new BinaryWriter(outFile);
			}
			catch	{ return false; }

			try { bw.Write(Signature); }
			catch { if(bw != null) bw.Close(); outFile = null; bw = null; return false; }
			try { bw.Write(AlertList.Count); }
			catch { if(bw != null) bw.Close(); outFile = null; bw = null; return false; }
			// Record layout per alert: backup name string, type as int32, time as
			// DateTime.ToBinary int64, needed free space as uint64. Load reads the same order.
			foreach(Alert ra in AlertList)
			{
				try
				{
					if(ra.Backup != null)
						bw.Write(ra.Backup.Name);
					else
						bw.Write("");
					bw.Write((int)ra.Type);
					bw.Write(ra.Time.ToBinary());
					bw.Write(ra.NeededFreeSpace);
				} catch { if(bw != null) bw.Close(); outFile = null; bw = null; return false; }
			}

			if(bw != null)
				bw.Close();
			outFile = null;
			bw = null;
			// LoadedFile is only updated after a full write, which is what turns on autosave to
			// this path.
			mLoadedFile = File;
			return true;
		}
		/// <summary>
		/// Loads file
		/// </summary>
		/// <param name="File">File where to load.</param>
		public bool Load(string File)
		{
			FileStream				inFile			= null;
			BinaryReader			br				= null;
			ulong					Signature		= 0;
			int						AlertCount		= 0;
			
			// Backups are resolved by name through the open Cobalt file, so loading without one is
			// refused.
			if(Engine == null || !Engine.CobaltFile.IsOpen)
				return false;

			try
			{
				inFile = new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.Read);
				br = new BinaryReader(inFile);
			}
			catch	{ if(br != null) br.Close(); inFile = null; Save(File); try { inFile = new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.Read); br = new BinaryReader(inFile); }
			catch { return false; }}

			try { Signature = br.ReadUInt64(); }
			catch {}
			if(Signature != mSignature)//if the file signature is wrong, return false and continue;
			{ if(br != null) br.Close(); inFile = null; br = null; return false; }

			try { AlertCount = br.ReadInt32(); }
			catch { if(br != null) br.Close(); inFile = null; br = null; return false; }

			// The list is cleared only after signature and count are read, so a bad header leaves
			// current alerts untouched. Clearing fires ItemReset, which does not autosave. The list
			// no longer holds the earlier file, so autosave stays off until this one is loaded.
			AlertList.Clear();
			mLoadedFile = "";
			for(int i = 0 ; i < AlertCount ; i++)
			{
				Backup		b					= null;
				AlertType	t					= AlertType.Unknown;
				DateTime	d					= new DateTime();
				ulong		f					= 0;
				try
				{
					b = Engine.CobaltFile.GetBackup(br.ReadString());
					t = (AlertType)br.ReadInt32();
					d = DateTime.FromBinary(br.ReadInt64());
					f = br.ReadUInt64();
				}
				catch
				{
					// A truncated record discards everything read so far rather than keeping a
					// partial list.
					AlertList.Clear();
					if(br != null) br.Close(); inFile = null; br = null; 
					return false;
				}
				// Alerts whose backup name no longer resolves are dropped silently; with autosave
				// on, the next save removes them from the file.
				if(b != null)
				{
					AlertList.Add(new Alert(b, t, d, f));
				}
			}

			if(br != null)
				br.Close();
			inFile = null;
			br = null;
			mLoadedFile = File;
			return true;
		}

	}
}
