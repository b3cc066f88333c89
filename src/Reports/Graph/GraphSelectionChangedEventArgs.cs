using System;

namespace LORRIRIA.Reports.Graph
{
	/// <summary>
	/// Represents data associated with a graph selection change.
	/// </summary>
	public class GraphSelectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The selection index for this graph event.
		/// </summary>
		int _index;
		/// <summary>
		/// Gets the selection index for this graph event.
		/// </summary>
		public int Index
		{
			// Index is only set inside this class, so it stays at its default of 0.
			get { return _index; }
			private set { _index = value; }
		}
	}
}
