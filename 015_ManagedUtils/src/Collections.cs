/*
 * Joins a list's items into one string with the delimiter only between neighbours, so an empty
 * list gives an empty string.
 */
using System.Collections.Generic;

namespace ManagedUtils
{
	/// <summary>
	/// Summary description for Collections.
	/// </summary>
	public static class Collections
	{
        public static string ArrayToStringGeneric <T> (IList <T> array, string delimeter)
		{
			string text = "";
			for (int i = 0; i < array.Count; i++)
			{
				text += array[i];
				if (i != array.Count - 1)
				{
					text += delimeter;
				}
			}
			return text;
        }
	}
}
