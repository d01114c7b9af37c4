/*
 * A single shared table of user-interface texts. It holds three lookups: by numeric id, by the Key
 * enum for login and registration texts, and by the Msg enum for layer selector texts. Callers
 * reach it through Messages.Instance and call the Get overload that matches the kind of key they
 * hold. An id with no text comes back as a visible placeholder, while a missing Key or Msg entry
 * throws.
 */
using System.Collections.Generic;

namespace Messages
{
    /// <summary>
    /// Keys of the login and registration texts.
    /// </summary>
    public enum Key
    {
        kCancel,
        kOk,
        kUsername,
        kPassword,
        kRicorda,
        kGoToRegistrationProc,
        kPageRegistrationNotFound
    }

    /// <summary>
    /// Names of the layer selector texts.
    /// </summary>
    public enum Msg
    {
        ResSel_AddTagWarning,
        ResSel_ButtonFragmenter,
        ResSel_Title,
        ResSel_SelectAll,
        General_Layer,
        ResSel_Date,
        ResSel_Size,
        ResSel_Date_Unspecified,
        ResSel_Size_Small,
        ResSel_Size_Medium,
        ResSel_Size_Large
    }

    /// <summary>
    /// Numeric ids of common texts, for callers that ask by (int).
    /// </summary>
    public enum MESS
    {
        /// <summary>
        /// Casting this member to int gives 440, which m_texts maps to "Cancel". That is a separate
        /// entry from the one with the same text under 157.
        /// </summary>
        CANCEL = 440
    }

    /// <summary>
    /// The message table of the user interface: one text per numeric id, Key and Msg.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Created once, when the type is initialized. Because the class declares no constructor,
        /// new Messages() still builds another independent table.
        /// </summary>
        private static readonly Messages s_instance = new Messages();

        public static Messages Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// The collection initializer calls Add for each pair, so an id written twice throws
        /// ArgumentException while s_instance is being built. The type then fails to initialize.
        /// Ids need not be contiguous, and different ids may share a text, as 876 and 877 do.
        /// </summary>
        private readonly Dictionary<int, string> m_texts = new Dictionary<int, string>
        {
            { 96, "raster" },
            { 157, "Cancel" },
            { 259, "Type" },
            { 403, "Location" },
            { 407, "The location is outside the scene." },
            { 409, "models" },
            { 419, "Search" },
            { 430, "Description" },
            { 440, "Cancel" },
            { 511, "No layer is newer than the ones you have." },
            { 591, "vector" },
            { 786, "You are going to download" },
            { 805, "Select resources" },
            { 808, "User" },
            { 825, "All" },
            { 850, "Size" },
            { 873, "Resources to download" },
            { 874, "resource" },
            { 875, "resources" },
            { 876, "still to download" },
            { 877, "still to download" },
            { 880, "Remaining" },
            { 881, "Download" },
            { 882, "Space needed on disk:" },
            { 883, "Download size:" },
            { 889, "Do you want to continue?" },
            { 891, "Drag a rectangle over the area you want" },
            { 892, "A download session was not completed." },
            { 893, "Delete session" },
            { 894, "Do you want to delete the download session?" },
            { 895, "can still download" },
            { 896, "Select the resources to fragment" },
            { 897, "Choose the output folder" },
            { 898, "No resources are available for this scene." },
            { 899, "The model path is not inside the scene folder." },
            { 900, "The model path of the scene does not exist." },
            { 902, "Scene" },
            { 905, "Add to a saved catalogue (ARS.xml)..." },
            { 909, "not enough free disk space" },
            { 910, "over your download quota" },
            { 978, "The scene folder does not exist." },
            { 980, "The download is complete. Do you want to open the scene?" },
            { 981, "There is nothing to download." },
            { 982, "Another download is already running for this scene." },
            { 992, "Restart" },
            { 1016, "images" },
            { 1017, "global grid" },
            { 1223, "Drag with the left button to select an area" },
            { 1224, "Right-click to select the whole scene" },
            { 1225, "Type a place or coordinates and press Search" },
            { 1226, "The diameter sets the size of the area found" },
        };

        /// <summary>
        /// Holds one entry for each of the seven Key members. A Key added to the enum without a
        /// line here makes Get(Key) throw for it.
        /// </summary>
        private readonly Dictionary<Key, string> m_keys = new Dictionary<Key, string>
        {
            { Key.kCancel, "Cancel" },
            { Key.kOk, "OK" },
            { Key.kUsername, "User name" },
            { Key.kPassword, "Password" },
            { Key.kRicorda, "Remember me" },
            { Key.kGoToRegistrationProc, "Create an account" },
            { Key.kPageRegistrationNotFound, "The registration page could not be opened." },
        };

        /// <summary>
        /// Holds one entry for each of the eleven Msg members. The same rule applies as for m_keys.
        /// </summary>
        private readonly Dictionary<Msg, string> m_msgs = new Dictionary<Msg, string>
        {
            { Msg.ResSel_AddTagWarning, "Log in to download the layers you choose." },
            { Msg.ResSel_ButtonFragmenter, "Resources..." },
            { Msg.ResSel_Title, "Update layers" },
            { Msg.ResSel_SelectAll, "Select all" },
            { Msg.General_Layer, "Layer" },
            { Msg.ResSel_Date, "Date" },
            { Msg.ResSel_Size, "Size" },
            { Msg.ResSel_Date_Unspecified, "Unspecified" },
            { Msg.ResSel_Size_Small, "Small" },
            { Msg.ResSel_Size_Medium, "Medium" },
            { Msg.ResSel_Size_Large, "Large" },
        };

        /// <summary>
        /// An id with no text gives "#id", so a missing entry shows on screen.
        /// </summary>
        public string Get(int id)
        {
            string text;
            // For example, Get(440) returns "Cancel", and Get(1) returns "#1" because no entry has
            // id 1.
            return m_texts.TryGetValue(id, out text) ? text : "#" + id;
        }

        public string Get(Key key)
        {
            // Unlike Get(int), this overload has no fallback. A key with no entry, such as an int
            // cast to Key outside the enum, throws KeyNotFoundException.
            return m_keys[key];
        }

        public string Get(Msg msg)
        {
            return m_msgs[msg];
        }
    }
}
