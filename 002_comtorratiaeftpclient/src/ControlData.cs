/*
 * Builds an ordered list that pairs display labels with System.Environment.SpecialFolder values,
 * creating a new list on every call.
 */
using System.Collections.Generic;

namespace com.torratia.eftp.client
{
	/// <summary>
	/// Controls the data for etftp client
	/// </summary>
	public class ControlData
	{
		/// <summary>
		/// Each call allocates its own list, so a caller can add or remove entries without
		/// affecting other callers.
		/// </summary>
		public static List<KeyValuePair<string, System.Environment.SpecialFolder>> SpecialFolderChoices()
		{
			var specialFolders = new List<KeyValuePair<string, System.Environment.SpecialFolder>>();
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("Home", System.Environment.SpecialFolder.Personal));
			// "Home" and "My Documents" share the Personal value, so a search by folder value
			// returns "Home" first, and only a search by label tells the two apart.
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Documents", System.Environment.SpecialFolder.Personal));
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Computer", System.Environment.SpecialFolder.MyComputer));
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Desktop", System.Environment.SpecialFolder.Desktop));
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Favorites", System.Environment.SpecialFolder.Favorites));
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Music", System.Environment.SpecialFolder.MyMusic));
			specialFolders.Add(new KeyValuePair<string, System.Environment.SpecialFolder>("My Pictures", System.Environment.SpecialFolder.MyPictures));


			return specialFolders;
		}
	}
}
