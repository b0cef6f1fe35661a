// Class to handle the mapping of callsigns to identification numbers

using System;

namespace QuavaVan
{
	internal abstract class LookupBase
	{
		protected System.Collections.Specialized.StringDictionary list = null;

		protected abstract DateTime initializeList();

		/// <summary>
		/// Finds nothing: it always returns false with null name and number and '_' status.
		/// </summary>
		protected bool InternalLookUp(char splitCharacter, string callsign, out string name, out string number, out char status)
		{
			name = null;
			number = null;
			status = '_';
			return false;
		}
	}
}
