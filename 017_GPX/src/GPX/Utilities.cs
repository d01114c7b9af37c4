using System;
using System.Collections.Generic;
using System.Xml;

namespace GPX
{
    /// <summary>
    /// Each helper replaces the caller's array with a new one, so any other reference to the old
    /// array keeps the old contents and length.
    /// </summary>
    class Utilities
    {

        /// <summary>
        /// Adds an empty element to the end of the array
        /// </summary>
        /// <typeparam name="T">Type of the array</typeparam>
        /// <param name="arr">array to increase size</param>
        public static void IncreaseArraySize<T>(ref T[] arr)
        {
            // The new last slot holds default(T), for example null for reference types. With 3
            // items this gives length 4 with slot 3 empty.
            T[] narr = new T[arr.Length + 1];
            for (int i = 0; i < arr.Length; i++)
            {
                narr[i] = arr[i];
            }
            arr = narr;
        }

        /// <summary>
        /// Adds an empty element anywhere in the array
        /// </summary>
        /// <typeparam name="T">Type of the array</typeparam>
        /// <param name="arr">array to increase size</param>
        /// <param name="index">location of empty element</param>
        public static void IncreaseArraySize<T>(ref T[] arr, int index)
        {
            // An index equal to Length is allowed and appends at the end. Anything beyond that is
            // rejected before allocating.
            if (index < 0 || index > arr.Length)
            {
                throw new InvalidOperationException("Index out of bounds");
            }
            T[] narr = new T[arr.Length + 1];
            int j = 0;
            for (int i = 0; i < narr.Length; i++)
            {
                // Slot index is skipped and left as default(T), and later items shift up by one.
                // For example, [a,b,c] at index 1 becomes [a,default,b,c].
                if (i != index)
                {
                    narr[i] = arr[j];
                    j++;
                }
            }
            arr = narr;
        }

        /// <summary>
        /// Removes a specific element from the list
        /// </summary>
        /// <typeparam name="T">type of the array</typeparam>
        /// <param name="arr">array to remove</param>
        /// <param name="index">index of element to remove</param>
        public static void RemoveElementFromArray<T>(ref T[] arr, Int32 index)
        {
            // Unlike insertion, index must name an existing element, so an empty array always
            // throws here.
            if (index < 0 || index >= arr.Length)
            {
                throw new System.IO.InvalidDataException("index out of bound");
            }
            // Items after index shift down by one. For example, [a,b,c] without index 1 becomes
            // [a,c].
            T[] narr = new T[arr.Length - 1];
            Int32 j = 0;
            for (Int32 i = 0; i < arr.Length; i++)
            {
                if (i != index)
                {
                    narr[j] = arr[i];
                    j++;
                }
            }
            arr = narr;
        }

        /// <summary>
        /// Parsing Point from XML Extension to a Dictionary indexed on the local name of the element tag and holds its inner text for the value
        /// </summary>
        /// <param name="elementList"></param>
        /// <returns></returns>
        public static Dictionary<String, String> ParseExtensions(XmlElement[] elementList)
        {
            Dictionary<String, String> dictonary = new Dictionary<string, string>();

            // A null list yields an empty dictionary rather than null, so callers can index into
            // the result without a null check.
            if (elementList == null)
            {
                return dictonary;
            }

            foreach (XmlElement element in elementList)
            {
                // Only elements whose prefix is "zenrerix" are read. All other extension elements
                // are ignored.
                if (element.Prefix != "zenrerix")
                    continue;

                // Each child element's local name becomes a key; comments and text between them are
                // skipped. Namespaces are dropped, so same-named tags overwrite one another, and
                // the last one wins.
                foreach (XmlNode tag in element.ChildNodes)
                {
                    if (tag is XmlElement)
                        dictonary[tag.LocalName] = tag.InnerText;
                }
            }
            return dictonary;
        }
    }


}
