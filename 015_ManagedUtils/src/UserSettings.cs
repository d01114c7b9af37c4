/*
 * Reads scene folder paths stored in a SQLite settings database under the user's roaming
 * application data folder. GetSceneFolders opens a connection for each call and runs one query
 * through GetDataTable, which needs that connection open. It closes the connection afterwards.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;

namespace ManagedUtils
{
    public class UserSettings
    {
        private SQLiteConnection m_connection;

        private DataTable GetDataTable(string sql)
        {
            // Loads every row of the result into memory, so the reader can be closed before the
            // table is used.
            DataTable table = new DataTable();
            SQLiteCommand command = new SQLiteCommand(m_connection);
            command.CommandText = sql;
            SQLiteDataReader reader = command.ExecuteReader();
            table.Load(reader);
            reader.Close();
            return table;
        }

        public List<string> GetSceneFolders()
        {
            List<string> sceneFolders = new List<string>();
            string dbFile = Path.Combine(@Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Zenrerix\\3D RTE\\Usersettings");
            // A missing database gives an empty list rather than an error. A failure while
            // querying returns the paths read before it.
            if (!File.Exists(dbFile))
            {
                return sceneFolders;
            }
            try
            {
                m_connection = new SQLiteConnection("Data Source=" + dbFile);
                m_connection.Open();
                DataTable table = GetDataTable("SELECT path FROM StartupManager_ScenePath");
                foreach( DataRow row in table.Rows)
                {
                    sceneFolders.Add((string)row.ItemArray[0]);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                m_connection.Close();
            }
            return sceneFolders;
        }
    }
}
