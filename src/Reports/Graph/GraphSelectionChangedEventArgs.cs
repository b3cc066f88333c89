using System;

namespace LORRIRIA.Reports.Graph
{
	/// <summary>
	/// Represents data associated with a graph selection change.
	/// </summary>
	public class GraphSelectionChangedEventArgs : EventArgs
	{
		public GraphSelectionChangedEventArgs(int index)
		{
			Index = index;
		}

		/// <summary>
		/// The selection index for this graph event.
		/// </summary>
		int _index;
		/// <summary>
		/// Gets the selection index for this graph event.
		/// </summary>
		public int Index
		{
			get { return _index; }
			private set { _index = value; }
		}
	}
}
