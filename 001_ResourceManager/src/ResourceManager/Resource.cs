/*
 * Wraps entries of a loaded ARS catalogue as Resource objects. Each concrete subclass holds one
 * ARSRaster, ARSVector or ARSModel together with the ARS that owns it, and its constructor wraps
 * every element of that entry in a ResourceElement subclass. The base class derives size,
 * compressed size, file list and extent by walking those element wrappers on each access, so
 * nothing is cached. Equals and GetHashCode go by UUID, while operator == also accepts resources
 * whose element sets match. ContainsCompatible decides from UUID, type, file paths and
 * descriptions whether a list already holds a matching resource, and Remove edits the parent
 * catalogue's list directly.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using ARS;
using MU = ManagedUtils;

namespace ResourceManager
{
    public abstract class Resource
    {
        /// <summary>
        /// The catalogue whose kind lists Remove edits; each subclass constructor sets it together
        /// with m_elements.
        /// </summary>
        protected ARS.ARS m_parentARS;
        /// <summary>
        /// Built once in each subclass constructor, with one wrapper per element of the wrapped
        /// entry. The derived totals below all read it, so it must be set before they are used.
        /// </summary>
        protected IList<ResourceElement> m_elements;

        public abstract ResourceType Type
        {
            get;
        }
        public abstract string Description
        { 
            get;
        }
        public abstract string UserDescription
        {
            get;
            set;
        }
        public abstract Guid UUID
        {
            get;
        }

        /// <summary>
        /// Each subclass removes its wrapped entry from the matching list of m_parentARS;
        /// m_elements is left as it is.
        /// </summary>
        public abstract void Remove();

        public ARS.ARS ParentARS
        {
            get
            {
                return m_parentARS;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Resource r = obj as Resource;
            // Casting to object before the null test keeps the overloaded == below from being
            // called.
            if ((object)r == null)
            {
                return false;
            }

            // Equality here is by UUID only, while operator == can also match resources with
            // different UUIDs when their elements match, so the two can disagree.
            return (this.UUID == r.UUID);
        }

        public bool Equals(Resource p)
        {
            //If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return (this.UUID == p.UUID);
        }

        public override int GetHashCode()
        {
            // Uses the same UUID as Equals, so equal resources hash alike in dictionaries and
            // sets.
            return UUID.GetHashCode();
        }

        public static bool operator ==(Resource a, Resource b)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // if contains uuid use it to compare
            if (a.UUID != Guid.Empty && b.UUID != Guid.Empty && a.UUID == b.UUID)
            {
                return true;
            }

            // Reached when either UUID is Guid.Empty or the UUIDs differ. The resources are then
            // equal when they have the same element count and every element of a matches some
            // element of b under ResourceElement ==. Matches are not used up, so a with elements
            // [x, x] and b with [x, y] compare equal.
            if (a.Elements.Count != b.Elements.Count)
            {
                return false;
            }

            bool found;
            foreach (ResourceElement ea in a.Elements)
            {
                found = false;
                foreach (ResourceElement eb in b.Elements)
                {
                    if (ea == eb)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator !=(Resource a, Resource b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Sums Size over every element on each read; an empty resource gives 0.
        /// </summary>
        public Int64 Size
        {
            get
            {
                Int64 size = 0;
                foreach (ResourceElement el in m_elements)
                {
                    size += el.Size;
                }
                return size;
            }
        }

        public Int64 CompressedSize
        {
            get
            {
                Int64 size = 0;
                foreach (ResourceElement el in m_elements)
                {
                    // Elements without a compressed UUID add nothing, so a resource with no zip
                    // fragments reports 0.
                    if (el.HasCompressedUUID)
                    {
                        size += el.CompressedSize;
                    }
                }
                return size;
            }
        }

        public IList<ResourceFile> Files
        {
            get
            {
                // A new list on each read, concatenating the elements' files in element order;
                // adding to or removing from it does not change the elements' own lists.
                List<ResourceFile> list = new List<ResourceFile>();
                foreach (ResourceElement el in m_elements)
                {
                    list.AddRange(el.Files);
                }
                return list;
            }
        }

        public string SizeString
        {
            get
            {
                return ResourceManager.FormatByteSize(Size);
            }
        }

        public string CompressedSizeString
        {
            get
            {
                return ResourceManager.FormatByteSize(CompressedSize);
            }
        }

        public ManagedUtils.Rect Rect
        {
            get
            {
                // Starts from ManagedUtils.Rect.InverseRect() and adds each element's Rect with
                // +=; with no elements, that starting value is returned unchanged.
                ManagedUtils.Rect rect = ManagedUtils.Rect.InverseRect();
                foreach (ResourceElement el in m_elements)
                {
                    rect += el.Rect;
                }
                return rect;
            }
        }

        public IList<ResourceElement> Elements
        {
            get
            {
                return m_elements;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return (m_elements.Count == 0);
            }
        }

        /// <summary>
        /// Returns true at once for any entry with the same UUID; otherwise only entries of the
        /// same Type are examined. When either side has no files, a case-insensitive Description
        /// match is only remembered and the search goes on. When both have files, every file Path
        /// of the side with fewer files (r on a tie) must appear, case-insensitively, on the other
        /// side, and vectors also need equal descriptions. Example: input files a.tif and b.tif
        /// against r with A.TIF gives true for a raster.
        /// </summary>
        public static bool ContainsCompatible(IList<Resource> list, Resource input)
        {
            bool compatibleByName = false;
            foreach (Resource r in list)
            {
                if (r.UUID == input.UUID)
                {
                    return true;
                }
                if (r.Type == input.Type)
                {
                    // Files rebuilds its list on every access, so these counts and the loops below
                    // walk fresh copies each time. Both Descriptions must be non-null wherever
                    // they are compared, since ToLower is called on them.
                    if (input.Files.Count == 0 || r.Files.Count == 0)
                    {
                        // there are no files on which heuristic
                        // compatibility search could be performed,
                        // so we suppose that compatibility is by name
                        if (input.Description.ToLower() == r.Description.ToLower())
                        {
                            // Not returned at once, so a later UUID or file-path match can still
                            // be found; the flag decides only when nothing else matches.
                            compatibleByName = true;
                        }
                    }
                    else
                    {
                        // Both branches run the same subset test and differ only in which side
                        // counts as larger; equal counts fall to the else branch.
                        if (input.Files.Count > r.Files.Count)
                        {
                            IList<ResourceFile> largerFiles = input.Files;
                            IList<ResourceFile> smallerFiles = r.Files;
                            bool found = true;
                            foreach (ResourceFile smallerFile in smallerFiles)
                            {
                                bool pathFound = false;
                                foreach (ResourceFile largerFile in largerFiles)
                                {
                                    if (smallerFile.Path.ToLower() == largerFile.Path.ToLower())
                                    {
                                        pathFound = true;
                                        break;
                                    }
                                }
                                if (!pathFound)
                                {
                                    found = false;
                                    break;
                                }
                            }
                            if (found)
                            {
                                // A vector whose paths match but whose description differs skips
                                // to the next entry in list instead of returning.
                                if (input.Type == ResourceType.Vector)
                                {
                                    if (input.Description.ToLower() != r.Description.ToLower())
                                        continue;
                                }
                                return true;
                            }
                        }
                        else
                        {
                            IList<ResourceFile> largerFiles = r.Files;
                            IList<ResourceFile> smallerFiles = input.Files;
                            bool found = true;
                            foreach (ResourceFile smallerFile in smallerFiles)
                            {
                                bool pathFound = false;
                                foreach (ResourceFile largerFile in largerFiles)
                                {
                                    if (smallerFile.Path.ToLower() == largerFile.Path.ToLower())
                                    {
                                        pathFound = true;
                                        break;
                                    }
                                }
                                if (!pathFound)
                                {
                                    found = false;
                                    break;
                                }
                            }
                            if (found)
                            {
                                if (input.Type == ResourceType.Vector)
                                {
                                    if (input.Description.ToLower() != r.Description.ToLower())
                                        continue;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached only when no entry matched by UUID or by file paths; an empty list gives
            // false.
            return compatibleByName;
        }
    }

    /// <summary>
    /// Wraps one ARSRaster entry of the catalogue, and Type is always ResourceType.Raster.
    /// </summary>
    public class RasterResource : Resource
    {
        private ARSRaster m_resource;

        public RasterResource(ARSRaster resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            // m_elements must be assigned before this loop, since Elements returns that field;
            // element_raster must be non-null or the foreach throws.
            foreach (ARSRasterElement_raster element in m_resource.element_raster)
            {
                Elements.Add(new RasterElement(element, this));
            }
        }

        public override void Remove()
        {
            // List.Remove finds the entry with Equals, which ARSRaster does not override, so only
            // this exact object is removed.
            m_parentARS.raster.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Raster;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                // A null or empty user_description falls back to Description, so setting an empty
                // string also shows the catalogue description again.
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                // Parsed from the stored string on every read; new Guid throws on a null or
                // malformed value.
                return new Guid(m_resource.UUID);
            }
        }

        public ARSRaster ARSResource
        {
            get
            {
                return m_resource;
            }
        }

        /// <summary>
        /// Compares only the archive Name with Description. Both null or empty gives true, only one
        /// empty gives false, and otherwise a case-insensitive match decides. Example: Name "Ortho"
        /// and Description "ortho" give true; other archive fields are not looked at.
        /// </summary>
        public bool IsEqualTo(Raster_archive_managerArchive rama)
        {
            if (string.IsNullOrEmpty(rama.Name) != string.IsNullOrEmpty(this.Description))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(rama.Name) && !string.IsNullOrEmpty(this.Description))
            {
                if (rama.Name.ToLower() != this.Description.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Wraps one ARSVector entry the same way as RasterResource; ContainsCompatible also demands
    /// equal descriptions for this type.
    /// </summary>
    public class VectorResource : Resource
    {
        private ARSVector m_resource;

        public VectorResource(ARSVector resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            foreach (ARSVectorElement_vector element in m_resource.element_vector)
            {
                Elements.Add(new VectorElement(element, this));
            }
        }

        public override void Remove()
        {
            // Removes this exact ARSVector object from the parent's vector list.
            m_parentARS.vector.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Vector;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                return new Guid(m_resource.UUID);
            }
        }

        public ARSVector ARSResource
        {
            get
            {
                return m_resource;
            }
        }
    }

    /// <summary>
    /// Wraps one ARSModel entry the same way; entries are read from and removed from the parent's
    /// Model list.
    /// </summary>
    public class ModelResource : Resource
    {
        private ARSModel m_resource;

        public ModelResource(ARSModel resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            foreach (ARSModelElement_model element in m_resource.element_model)
            {
                Elements.Add(new ModelElement(element, this));
            }
        }

        public override void Remove()
        {
            m_parentARS.Model.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Model;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                return new Guid(m_resource.UUID);
            }
        }

        public ARSModel ARSResource
        {
            get
            {
                return m_resource;
            }
        }
    }
}
