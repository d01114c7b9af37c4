/*
 * Wraps an ARS file record together with the directory path it was listed under, and defines
 * equality and ordering over such files. Comparison first requires the same path-plus-name,
 * ignoring case, then orders by source time, then by local time when both records carry one, then
 * by size. Time gaps under 3700 seconds count as equal. Path must be set before any comparison or
 * hashing, because FullRelativeName combines it with the name.
 */
using System;
using System.IO;

using ARS;

namespace ResourceManager
{
    public class ResourceFile : ARS.File
    {
        private string m_path;

        /// <summary>
        /// Symmetric in its arguments. Example: 10:00 and 11:00 are 3600 s apart and count as
        /// small; 10:00 and 11:05 are 3900 s apart and do not.
        /// </summary>
        private static bool IsSmallTimeDifference(DateTime a, DateTime b)
        {
            TimeSpan ts = a - b;
            double diff = Math.Abs(ts.TotalSeconds);
            return (diff < 3700);
        }

        /// <summary>
        /// Copies the record's fields into a new object; Path stays null until the caller sets it.
        /// </summary>
        public ResourceFile(ARS.File f)
        {
            this.localtime = f.localtime;
            this.localtimeSpecified = f.localtimeSpecified;
            this.sourcetime = f.sourcetime;
            this.size = f.size;
            this.name = f.name;
        }

        public string Path
        {
            set
            {
                m_path = value;
            }
            get
            {
                return m_path;
            }
        }
        /// <summary>
        /// Path.Combine throws ArgumentNullException while Path is null, and that also breaks
        /// equality and hashing. A rooted name makes Combine return the name alone.
        /// </summary>
        public string FullRelativeName
        {
            get
            {
                return System.IO.Path.Combine(m_path, name);
            }
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ResourceFile rf = obj as ResourceFile;
            if ((object)rf == null)
            {
                return false;
            }

            return CompareFileProperties(this, rf);
        }

        public bool Equals(ResourceFile p)
        {
            //If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return CompareFileProperties(this, p);
        }

        public override int GetHashCode()
        {
            // Equal files have the same name, whatever the case.
            return FullRelativeName.ToLower().GetHashCode();
        }

        public static bool operator ==(ResourceFile a, ResourceFile b)
        {
            return CompareFileProperties(a, b);
        }

        public static bool operator !=(ResourceFile a, ResourceFile b)
        {
            return !(a == b);
        }

        /// <summary>
        /// True only for a time difference; a size difference gives FirstIsSmaller or
        /// FirstIsBigger, which neither &lt; nor &gt; reports.
        /// </summary>
        public static bool operator <(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            CompareFileProperties(a, b, out ret);
            return (ret == CompareResult.FirstIsOlder);
        }

        public static bool operator >(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            CompareFileProperties(a, b, out ret);
            return (ret == CompareResult.FirstIsNewer);
        }

        private static bool CompareFileProperties(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            return CompareFileProperties(a, b, out ret);
        }

        /// <summary>
        /// Checks in a fixed order and stops at the first difference, so a file that is both older
        /// and smaller reports only FirstIsOlder. Returns true only for Equal. Example: equal names
        /// with source times 10:00 and 12:00 give FirstIsOlder and false.
        /// </summary>
        private static bool CompareFileProperties(ResourceFile a, ResourceFile b, out CompareResult res)
        {
            if (object.ReferenceEquals(a, b))
            {
                res = CompareResult.Equal;
                return true;
            }
            // The casts to object keep the overloaded operators out of the null test.
            if ((object)a == null || (object)b == null)
            {
                res = CompareResult.NotComparable;
                return false;
            }

            // ToLower uses the current culture, which makes the name match case-insensitive.
            if (a.FullRelativeName.ToLower() != b.FullRelativeName.ToLower())
            {
                res = CompareResult.NotCompatible;
                return false;
            }

            if (a.sourcetime != b.sourcetime && !IsSmallTimeDifference(a.sourcetime, b.sourcetime))
            {
                if (a.sourcetime < b.sourcetime)
                {
                    res = CompareResult.FirstIsOlder;
                }
                else
                {
                    res = CompareResult.FirstIsNewer;
                }

                return false;
            }

            // If either record has no local time, local times are skipped and sizes decide.
            if (a.localtimeSpecified && b.localtimeSpecified)
            {
                if (a.localtime != b.localtime && !IsSmallTimeDifference(a.localtime, b.localtime))
                {
                    if (a.localtime < b.localtime)
                    {
                        res = CompareResult.FirstIsOlder;
                    }
                    else
                    {
                        res = CompareResult.FirstIsNewer;
                    }

                    return false;
                }
            }

            if (a.size != b.size)
            {
                if (a.size < b.size)
                {
                    res = CompareResult.FirstIsSmaller;
                }
                else
                {
                    res = CompareResult.FirstIsBigger;
                }

                return false;
            }

            res = CompareResult.Equal;
            return true;
        }
    }
}
