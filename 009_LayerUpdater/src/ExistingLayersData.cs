/*
 * Holds a layer's UID paired with its modification date, as a plain mutable record with no checks.
 */
using System;

namespace LayerUpdater
{
    public class ExistingLayersData
    {
        private string m_id;
        public string UID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        DateTime m_date;
        public DateTime ModificationDate
        {
            get { return m_date; }
            set { m_date = value; }
        }
    }
}
