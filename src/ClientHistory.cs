using System;
using System.Collections;
using Alredor.Common.ClientControl;

namespace Alredor.Common
{
	/// <summary>
	/// One history entry: the view plus whether it is the current position in the history.
	/// </summary>
	public class ClientHistoryParam
	{
		public IClientControl ClientControl; 
		public bool ClientFocused; 
		public bool ClientRemove;

		public ClientHistoryParam (IClientControl clientControl, bool clientFocused)
		{
			ClientControl = clientControl; 
			ClientFocused = clientFocused; 
		}
	}

	/// <summary>
	/// Back/forward history of opened views; at most one entry is focused, and adding a view drops
	/// every entry after the focused one.
	/// </summary>
	public class ClientHistory: System.Collections.CollectionBase
	{
		public event System.EventHandler OnClientChanged;
		public event System.EventHandler OnClientRemoved;

		public ClientHistory()
		{
		}

		/// <summary>
		/// Liefert Eintrag für index
		/// </summary>
		public ClientHistoryParam this[int index]
		{
			get {return (ClientHistoryParam)this.List[index];}
		}

		protected override void OnRemove(int index, object value)
		{
			// The event fires after the entry has left the list, with the removed entry as sender.
			base.OnRemove(index, value);

			if (OnClientRemoved != null)
				OnClientRemoved(value,EventArgs.Empty);
		}

		protected override void OnClear()
		{
			// Fires once per entry before the list is emptied, because the entries are gone after
			// base.OnClear.
			if (OnClientRemoved != null)
				for (int i=0; i < this.List.Count;i++)
					OnClientRemoved(this.List[i],EventArgs.Empty);

			base.OnClear();
		}

		/// <summary>
		/// Setzt den Fokus bei allen Clients auf false
		/// </summary>
		private void ClearStateFocusedClient()
		{
			foreach (ClientHistoryParam cp in this)
				cp.ClientFocused = false;
		}

		/// <summary>
		/// work arround. sometimes an **** systemevent update the
		/// client focus and the datapoolform error function does
		/// not work correct :-( .. normally this bug should not
		/// be here. no time to find it :-(
		/// </summary>
		private void RemoveAllClientsStartByFocusedClient()
		{
			// With fewer than two entries, or no focused entry, nothing is removed.
			if (this.List.Count < 2)
				return;

			int focusedClientIndex = this.FocusedClientIndex;
			if (focusedClientIndex < 0)
				return;

			// Cuts the forward part of the history: with 5 entries and index 2 focused, entries 3
			// and 4 are removed, each firing OnClientRemoved.
			while (this.List.Count-1 > focusedClientIndex)
			{
				this.RemoveAt(focusedClientIndex+1);
			}
		}

		/// <summary>
		/// Fügt einen neuen Client am Ende der Liste.
		/// </summary>
		public int Add (IClientControl clientControl, bool focused)
		{
			int index = this.AddWithoutChangeEvent(clientControl,focused);

			if (OnClientChanged != null)
				OnClientChanged(null,EventArgs.Empty);

			return index;
		}

		/// <summary>
		/// Gleich wie Add aber ohne das OnChangeEvent ausgelöst wird
		/// </summary>
		public int AddWithoutChangeEvent(IClientControl clientControl, bool focused)
		{
			// Trimming happens before the append, so the new entry always follows the focused one.
			RemoveAllClientsStartByFocusedClient();

			ClientHistoryParam cp = new ClientHistoryParam (clientControl,focused);
			int index = this.List.Add(cp);

			// An unfocused add leaves the previous focus as it was.
			if (focused)
			{
				ClearStateFocusedClient();
				this[index].ClientFocused=true;
			}

			return index;
		}

		/// <summary>
		/// Clears through base.List, so OnClear still runs and OnClientRemoved fires for every
		/// entry.
		/// </summary>
		public void Dispose()
		{
			base.List.Clear();
		}

		/// <summary>
		/// Feuert das Event OnClientChanged
		/// </summary>
		public void RefreshClientChanged()
		{
			if (OnClientChanged != null)
				OnClientChanged(null,EventArgs.Empty);
		}

		/// <summary>
		/// Liefert Index des aktiven Client(s), wenn vorhanden oder -1
		/// </summary>
		public int FocusedClientIndex
		{
			get
			{
				int index=-1;

				for (int i=0; i < this.Count; i++)
				{
					ClientHistoryParam cp = this[i];

					if (cp.ClientFocused)
					{
						index=i;
						break;
					}
				}

				return index;
			}
			set
			{
				// An index out of range throws after all focus has already been cleared.
				ClearStateFocusedClient();

				ClientHistoryParam cp = (ClientHistoryParam)this.List[value];
				cp.ClientFocused = true;
			}
		}

		/// <summary>
		/// Liefert vorhergehenden client
		/// </summary>
		public IClientControl GetPrevClient()
		{
			// Throws when there is no earlier entry, including when nothing is focused (index -2).
			ClientHistoryParam cp = this[this.FocusedClientIndex-1];
			return cp.ClientControl;
		}

		/// <summary>
		/// Liefert folgende Client
		/// </summary>
		public IClientControl GetNextClient()
		{
			// Throws when the focused entry is the last one; with nothing focused it returns the
			// first entry.
			ClientHistoryParam cp = this[this.FocusedClientIndex+1];
			return cp.ClientControl;
		}

		public void FocusByClient(IClientControl client)
		{
			// A focused entry that holds the client keeps the focus.
			int focusedIndex = this.FocusedClientIndex;
			if (focusedIndex >= 0 && this[focusedIndex].ClientControl == client)
				return;

			// If the client is not in the history, no entry stays focused.
			this.ClearStateFocusedClient();

			foreach (ClientHistoryParam cp in this.List)
				if (cp.ClientControl == client)
				{
					cp.ClientFocused = true;
					return;
				}
		}
	}
}
