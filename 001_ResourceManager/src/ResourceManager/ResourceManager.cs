/*
 * Builds and holds an in-memory ARS catalog of a scene's raster, vector and model resources, and
 * answers rectangle and type queries over it. The constructor registers GDAL once per process,
 * creates an empty catalog with an encrypted author field, and records the scene folder. Entries
 * come from Load, Merge, AddRasterSources, or LegacyImport, which scans the model folder for grid
 * files and reads their binary headers to get level range and extent. Queries and searches wrap
 * each catalog entry in a fresh Resource or ResourceElement object, and Save serializes the
 * catalog as XML. Paths are resolved against the scene folder through FullPathInScene, and files
 * outside that folder are skipped or rejected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using ARS;
using Messages;
using File = ARS.File;
using OSGeo.GDAL;
using GDALConst = OSGeo.GDAL.Gdal;
using GDALDriver = OSGeo.GDAL.Driver;
using GDALDataset = OSGeo.GDAL.Dataset;
using GDALRasterBand = OSGeo.GDAL.Band;
using System.Windows.Forms;
using ManagedUtils;
using CLIWrappers;
using LoggerCLIWrapper;
using System.Runtime.InteropServices;
using Licensing;
using ConfigurationCLIWrapper;

namespace ResourceManager
{
  /// <summary>
  /// Each instance keeps its own catalog and scene folder, while the GDAL setup flag is static and
  /// shared by all instances.
  /// </summary>
  public class ResourceManager
  {
    /// <summary>
    /// Software id passed to the licensing calls in CreateARS to decide how the catalog's author
    /// field is filled.
    /// </summary>
    private const int IrisHydroSoftwareId = 79;
    /// <summary>
    /// Byte length of one tile record in a .grx file: a 21-byte GRXHeader followed by tile data
    /// that CreateModelElement(string) skips over.
    /// </summary>
    private const long GrxRecordSize = 66585;

    /// <summary>
    /// The catalog that every query, search, save and import works on; CreateARS creates it empty
    /// and Load replaces it wholesale.
    /// </summary>
    private ARS.ARS m_ars;
    /// <summary>
    /// Static, so GDAL registration runs once per process no matter how many managers are built.
    /// </summary>
    private static bool environmentDone;
    /// <summary>
    /// Root against which relative paths are resolved and inside which imported files must lie; set
    /// once in the constructor.
    /// </summary>
    private DirectoryInfo m_sceneFolder;

    /// <summary>
    /// Maps a resource type to message text fetched by numeric id; a type without a case, such as
    /// Location, throws NotImplementedException.
    /// </summary>
    public static string GetResourceString(ResourceType r)
    {
      switch (r)
      {
        case ResourceType.GlobalGrid: return Messages.Messages.Instance.Get(1017);
        case ResourceType.Image: return Messages.Messages.Instance.Get(1016);
        case ResourceType.Model: return Messages.Messages.Instance.Get(409);
        case ResourceType.Raster: return Messages.Messages.Instance.Get(96);
        case ResourceType.Vector: return Messages.Messages.Instance.Get(591);
        default: throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Replaces each character that is invalid in a file name, plus ':', with an underscore;
    /// Regex.Escape keeps characters such as '\' or ']' from breaking the character class. For
    /// example "a:b" becomes "a_b".
    /// </summary>
    public static string MakeValidFileName(string name)
    {
      string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()) + ":");
      string invalidRegStr = string.Format(@"([{0}])", invalidChars);
      return Regex.Replace(name, invalidRegStr, "_");
    }

    public static string FormatByteSize(long bytes)
    {
      string[] suffix = { "GB", "MB", "KB", "Bytes" };
      // Starts at 1024^3 for GB. For example 1,572,864 bytes is at least 1 MB and shows as "1.5 MB".
      // 0 and negatives give "0 Bytes".
      long max = (long)Math.Pow(1024, suffix.Length - 1);
      foreach (string s in suffix)
      {
        if (bytes >= max)
        {
          // The "##.##" format rounds to at most two decimals and drops trailing zeros, so exactly
          // 1024 bytes gives "1 KB" and 1536 gives "1.5 KB".
          return string.Format("{0:##.##} {1}", decimal.Divide(bytes, max), s);
        }
        max /= 1024;
      }
      return "0 Bytes";
    }

    /// <summary>
    /// Returns the name without its last extension: "roads.v2.shp" gives "roads.v2", and a name
    /// with no extension comes back whole.
    /// </summary>
    public static string GetJustFileName(string path)
    {
      FileInfo fi = new FileInfo(path);
      return fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
    }

    /// <summary>
    /// Resolves a path against the scene folder by making that folder the process current directory
    /// while Path.GetFullPath runs; an absolute path comes back normalized but otherwise unchanged.
    /// Throws InvalidOperationException when the scene folder is unset or no longer exists. The
    /// current directory is process-wide, so other threads resolving relative paths during the call
    /// see the scene folder.
    /// </summary>
    private string FullPathInScene(string relPath)
    {
      if (m_sceneFolder == null || !Directory.Exists(m_sceneFolder.FullName))
      {
        throw new InvalidOperationException("void scene folder");
      }
      string oldPath = Environment.CurrentDirectory;
      Environment.CurrentDirectory = m_sceneFolder.FullName;
      string fullpath = Path.GetFullPath(relPath);
      Environment.CurrentDirectory = oldPath;
      return fullpath;
    }

    private bool IsInsideScene(DirectoryInfo di)
    {
      // Case-insensitive test that the path is the scene folder or lies below it: "/s/a2" is not
      // inside "/s/a".
      char separator = Path.DirectorySeparatorChar;
      // The trailing separator on both sides makes the prefix test stop at whole folder names.
      string scene = m_sceneFolder.FullName.TrimEnd(separator) + separator;
      if ((di.FullName.TrimEnd(separator) + separator).ToLower().StartsWith(scene.ToLower())) return true;
      return false;
    }

    /// <summary>
    /// Treats the given path as a directory path even when it names a file, so a file counts as
    /// inside when its full path starts with the scene folder.
    /// </summary>
    public bool IsInsideScene(string path)
    {
      DirectoryInfo di = new DirectoryInfo(path);
      return IsInsideScene(di);
    }

    /// <summary>
    /// When the archive has no default image, takes every .ecw file in its image folder; otherwise
    /// takes only the default image. A file is kept only if it exists and its folder, or the file
    /// itself, lies in the scene, so a missing folder or file gives an empty list.
    /// </summary>
    private IList<string> GetImageList(Raster_archive_managerArchive archive)
    {
      // ritorna la lista dei percorsi assoluti delle immagini
      IList<string> list = new List<string>();
      if (archive.Default_image.Value == null)
      {
        DirectoryInfo directory = new DirectoryInfo(FullPathInScene(archive.ImagePath));
        if (directory.Exists && IsInsideScene(directory))
        {
          foreach (FileInfo fi in directory.GetFiles("*.ecw"))
          {
            string fullFileName = FullPathInScene(fi.FullName);
            if (System.IO.File.Exists(fullFileName))
            {
              list.Add(fullFileName);
            }
          }
        }
      }
      else
      {
        string filename = FullPathInScene(archive.Default_image.Value);
        if (System.IO.File.Exists(filename) && IsInsideScene(filename))
        {
          list.Add(filename);
        }
      }
      return list;
    }

    /// <summary>
    /// Accepts either a folder, giving all of its files of any type, or a single file, each
    /// resolved against the scene folder. A source containing "virtualraster:" gives nothing. Any
    /// exception, such as GetAttributes throwing for a missing path, is swallowed and the list
    /// built so far, usually empty, is returned.
    /// </summary>
    private IList<string> GetImageList(string source)
    {
      IList<string> list = new List<string>();
      try
      {
        if (source.Contains("virtualraster:")) return list;
        FileAttributes attr = System.IO.File.GetAttributes(FullPathInScene(source));

        if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
        {
          DirectoryInfo directory = new DirectoryInfo(FullPathInScene(source));
          if (directory.Exists && IsInsideScene(directory))
          {
            foreach (FileInfo fi in directory.GetFiles("*.*"))
            {
              string fullFileName = FullPathInScene(fi.FullName);
              if (System.IO.File.Exists(fullFileName))
              {
                list.Add(fullFileName);
              }
            }
          }
        }
        else
        {
          string filename = FullPathInScene(source);
          if (System.IO.File.Exists(filename) && IsInsideScene(filename))
          {
            list.Add(filename);
          }
        }
      }
      catch (Exception) { /* do nothing */ }
      return list;
    }

    /// <summary>
    /// Order-sensitive and case-sensitive comparison of two path lists; two empty lists count as
    /// equal.
    /// </summary>
    private bool AreEqual(IList<string> a, IList<string> b)
    {
      if (a.Count != b.Count) return false;

      for (int i = 0; i != a.Count; i++)
      {
        if (a[i] != b[i]) return false;
      }
      return true;
    }

    /// <summary>
    /// Compares every archive with every other one, so the image lists are rebuilt from disk for
    /// each pair. Empty lists compare equal, so two archives whose images are all missing also
    /// count as duplicates and only one survives. Removal waits for the second loop because
    /// ram.Items cannot change while it is being enumerated.
    /// </summary>
    private void RemoveDoubles(Raster_archive_manager ram)
    {
      IList<Raster_archive_managerArchive> toRemove = new List<Raster_archive_managerArchive>();
      foreach (Raster_archive_managerArchive archive in ram.Items)
      {
        IList<string> left = GetImageList(archive);
        foreach (Raster_archive_managerArchive right in ram.Items)
        {
          if (!ReferenceEquals(right, archive))
          {
            IList<string> result = GetImageList(right);
            // Of two archives with the same image list, the one with the longer name is dropped;
            // of two with names of equal length, the first one.
            if (AreEqual(left, result) && archive.Name.Length >= right.Name.Length && !toRemove.Contains(right))
            {
              toRemove.Add(archive);
              break;
            }
          }
        }
      }
      foreach (Raster_archive_managerArchive toRemoveArchive in toRemove)
      {
        ram.Items.Remove(toRemoveArchive);
      }
    }

    /// <summary>
    /// GDAL_DATA is set only when the environment does not already define it, and it then points at
    /// a GDAL_DATA folder beside the executable.
    /// </summary>
    private void SetupGDALEnvironment()
    {
      if (environmentDone) return;
      Gdal.AllRegister();

      if (Environment.GetEnvironmentVariable("GDAL_DATA") == null)
      {
        Environment.SetEnvironmentVariable("GDAL_DATA", Application.StartupPath + @"\GDAL_DATA");
      }

      environmentDone = true;
    }

    /// <summary>
    /// Splits a layers.cfg line on double quotes, trims each piece and drops empty ones, so the
    /// quoted fields become a compact list. For example "a" "b c" gives ["a", "b c"]; an empty
    /// quoted value is dropped as well, which moves every later field down one index.
    /// </summary>
    private IList<string> ScanCFGLine(string s)
    {
      List<string> chunks = new List<string>();
      foreach (string s2 in s.Split('"'))
      {
        string s3 = s2.Trim();
        if (s3.Length == 0) continue;
        chunks.Add(s3);
      }
      return chunks;
    }

    /// <summary>
    /// One group of consecutive layers.cfg lines that share a vector folder, with its shapefile
    /// path and theme.
    /// </summary>
    private class VectorLayer
    {
      public string bin; //directory
      public string shp; // .shp

      public ARSVectorElement_vectorTemat temat;

      public VectorLayer(string b, string s)
      {
        bin = b;
        shp = s;
        temat = new ARSVectorElement_vectorTemat();
      }
    }

    #region paths helpers
    /// <summary>
    /// Returns the folder path relative to the scene, or ".\" for the scene folder itself. With
    /// scene C:\s and folder C:\s\Data\img the result is "Data\img", where the +1 drops the
    /// separator. Throws InvalidDataException for a folder outside the scene.
    /// </summary>
    private string GetRelativePath(DirectoryInfo di)
    {
      if (!IsInsideScene(di)) throw new InvalidDataException("directory is outside scene");
      string childPath = di.FullName;
      if (childPath == m_sceneFolder.FullName) return @".\";

      return childPath.Substring(m_sceneFolder.FullName.Length + 1); //+1 per eliminare il separatore
    }
    #endregion

    /// <summary>
    /// Lettura dei dati dal raster_archive_manager.xml
    /// </summary>
    public Raster_archive_manager DeserializeRasterArchiveManager()
    {
      // The file is looked up under the scene's Data folder; when it is missing, an empty manager
      // is returned instead of an error.
      string raster_archive_manager_path = FullPathInScene(@"Data\raster_archive_manager.xml");
      if (!System.IO.File.Exists(raster_archive_manager_path))
      {
        return new Raster_archive_manager();
      }

      Raster_archive_manager raster_sources = DeserializeRasterArchiveManager(raster_archive_manager_path);
      // Duplicates are removed only on this path, not by the static overload that reads an
      // arbitrary file.
      RemoveDoubles(raster_sources);
      return raster_sources;
    }

    /// <summary>
    /// Reads any raster_archive_manager XML file and hands the deserializer the XSD embedded in
    /// this assembly as a manifest resource; no duplicate removal is done here.
    /// </summary>
    public static Raster_archive_manager DeserializeRasterArchiveManager(string rasterArchive)
    {
      Raster_archive_manager res = new Raster_archive_manager();

      System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
      using (Stream s2 = a.GetManifestResourceStream("ResourceManager.raster_archive_manager.xsd"))
      {
        res = ManagedUtils.XmlUtils.DeserializeFromXml<Raster_archive_manager>(rasterArchive, s2);
      }
      return res;
    }

    /// <summary>
    /// Makes two passes per archive. The first keeps only files that GDAL opens and gives a driver
    /// for, swallowing ApplicationException from unreadable ones. The second reopens each kept file
    /// to read its bands and georeferencing. A raster resource is added for every archive, even
    /// when no file survives the first pass.
    /// </summary>
    private void LegacyImportRaster()
    {
      Raster_archive_manager raster_sources = DeserializeRasterArchiveManager();
      foreach (Raster_archive_managerArchive archive in raster_sources.Items)
      {
        IList<string> fileList = GetImageList(archive);
        IList<string> reallyRaster = new List<string>();
        foreach (string fileName in fileList)
        {
          try
          {
            GDALDataset dataset = Gdal.Open(fileName, Access.GA_ReadOnly);
            if (dataset != null)
            {
              GDALDriver driver = dataset.GetDriver();
              if (driver != null)
              {
                reallyRaster.Add(fileName);
              }
            }
          }
          catch (ApplicationException) { /* do nothing */ }
        }

        ARSRaster r = AddResourceRaster(archive.Name);
        for (int i = 0; i != reallyRaster.Count; i++)
        {
          FileInfo fi = new FileInfo(reallyRaster[i]);
          ARSRasterElement_raster element = new ARSRasterElement_raster();
          // Each file gets its own file group, even when several files share a folder.
          ARS.Files dirList = AddFileGroup(fi.Directory, element);
          AddFile(fi, dirList);
          GDALDataset gd = Gdal.Open(fi.FullName, Access.GA_ReadOnly);
          element.bands = (uint)gd.RasterCount;
          // GDAL geotransform: [0] and [3] are the top-left corner, [1] the pixel width and [5]
          // the pixel height, which is negative for north-up images. With origin (1000, 5000),
          // pixels of 2 by -2 and a 100 by 50 raster, the extent is left 1000, right 1200, top
          // 5000, bottom 4900, and resolutionY becomes 2.
          double[] argout = new double[6];
          gd.GetGeoTransform(argout);
          element.resolutionX = argout[1];
          element.resolutionY = argout[5] * -1;
          element.Georef = new ARS.Georef();
          element.Georef.EPSG = null;
          element.Georef.top = argout[3];
          element.Georef.bottom = argout[3] + argout[5] * gd.RasterYSize;
          element.Georef.left = argout[0];
          element.Georef.right = argout[0] + argout[1] * gd.RasterXSize;
          r.element_raster.Add(element);
        }
        m_ars.raster.Add(r);
      }
    }

    /// <summary>
    /// The order matters: GDAL is set up before any raster import, and the scene folder must be set
    /// before any method that calls FullPathInScene.
    /// </summary>
    public ResourceManager()
    {
      SetupGDALEnvironment();

      CreateARS();
      m_sceneFolder = new DirectoryInfo(SceneI.GetScenePath());
    }

    /// <summary>
    /// Merge reads the other manager's catalog lists through this property.
    /// </summary>
    public ARS.ARS ARS
    {
      get
      {
        return m_ars;
      }
    }

    /// <summary>
    /// Walks a list that QueryResources builds before the loop starts, covering raster, vector and
    /// model resources only; each resource that reports IsEmpty is asked to remove itself.
    /// </summary>
    public void RemoveEmptyResources()
    {
      foreach (Resource r in QueryResources())
      {
        if (r.IsEmpty)
        {
          r.Remove();
        }
      }
    }

    /// <summary>
    /// Starts a catalog at version 1 with an empty list for each of the six categories, so later
    /// Add and AddRange calls never meet null. The author field holds an encrypted string chosen by
    /// licensing: a fixed value for one product class, the activation code for the software id when
    /// that id is enabled (with a fixed fallback when the code is empty), and another fixed value
    /// otherwise.
    /// </summary>
    private void CreateARS()
    {
      m_ars = new ARS.ARS();
      m_ars.globalgrid = new List<ARSGlobalgrid>();
      m_ars.image = new List<ARSImage>();
      m_ars.location = new List<ARSLocation>();
      m_ars.Model = new List<ARS.ARSModel>();
      m_ars.raster = new List<ARSRaster>();
      m_ars.vector = new List<ARSVector>();
      m_ars.version = 1;
      ProductClass classe = (ProductClass)CLIWrappers.Product.GetProductClass();
      if (classe == ProductClass.Zenrerix)
      {
        m_ars.author = ManagedUtils.Cryptography.R_Encrypt("<ZENRERIX_ACTIVATION_ID>");
        return;
      };
      if (Product.IsEnabled(IrisHydroSoftwareId))
      {
        string actCode = Plugin.GetActivationCode1(IrisHydroSoftwareId);
        if (string.IsNullOrEmpty(actCode))
          actCode = "<DEFAULT_ACTIVATION_CODE>";
        m_ars.author = ManagedUtils.Cryptography.R_Encrypt(actCode);
      }
      else
      {
        m_ars.author = ManagedUtils.Cryptography.R_Encrypt("<NO_ACTIVATION_CODE>");
      }
    }

    /// <summary>
    /// The AddResource helpers only build an entry with a description, an empty element list and a
    /// fresh GUID; the caller must add it to the matching m_ars list.
    /// </summary>
    private ARSGlobalgrid AddResourceGlobalGrid(string description)
    {
      ARSGlobalgrid r = new ARSGlobalgrid();
      r.description = description;
      r.element_globalgrid = new List<ARSGlobalgridElement_globalgrid>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    private ARSImage AddResourceImage(string description)
    {
      ARSImage r = new ARSImage();
      r.description = description;
      r.element_image = new List<ARSImageElement_image>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    private ARSLocation AddResourceLocation(string description)
    {
      ARSLocation r = new ARSLocation();
      r.description = description;
      r.element_location = new List<ARSLocationElement_location>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    private ARSModel AddResourceModel(string description)
    {
      ARSModel r = new ARSModel();
      r.description = description;
      r.element_model = new List<ARSModelElement_model>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    private ARSRaster AddResourceRaster(string description)
    {
      ARSRaster r = new ARSRaster();
      r.description = description;
      r.element_raster = new List<ARSRasterElement_raster>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    private ARSVector AddResourceVector(string description)
    {
      ARSVector r = new ARSVector();
      r.description = description;
      r.element_vector = new List<ARSVectorElement_vector>();
      r.UUID = Guid.NewGuid().ToString();
      return r;
    }

    /// <summary>
    /// Appends a new file group for the folder on each call and creates the element's list on first
    /// use. Throws FileNotFoundException for a missing folder and, through GetRelativePath,
    /// InvalidDataException for a folder outside the scene.
    /// </summary>
    private ARS.Files AddFileGroup(DirectoryInfo di, ARSModelElement_model element)
    {
      if (!di.Exists) throw new System.IO.FileNotFoundException("directory does not exist");
      if (element.Files == null) element.Files = new List<ARS.Files>();
      ARS.Files files = new ARS.Files();
      files.path = GetRelativePath(di);
      element.Files.Add(files);
      return files;
    }

    private ARS.Files AddFileGroup(DirectoryInfo di, ARSRasterElement_raster element)
    {
      if (!di.Exists) throw new System.IO.FileNotFoundException("directory does not exist");
      if (element.Files == null) element.Files = new List<ARS.Files>();
      ARS.Files files = new ARS.Files();
      files.path = GetRelativePath(di);
      element.Files.Add(files);
      return files;
    }

    private ARS.Files AddFileGroup(DirectoryInfo di, ARSVectorElement_vector element)
    {
      if (!di.Exists) throw new System.IO.FileNotFoundException("directory does not exist");
      ARS.Files files = new ARS.Files();
      files.path = GetRelativePath(di);
      if (element.Files == null) element.Files = new List<ARS.Files>();
      element.Files.Add(files);
      return files;
    }

    /// <summary>
    /// Records the name, the size and the last write time in UTC; sourcetime starts equal to
    /// localtime.
    /// </summary>
    private void AddFile(FileInfo fi, ARS.Files list)
    {
      File f = new File();
      f.name = fi.Name;
      f.localtime = fi.LastWriteTimeUtc;
      f.size = fi.Length;
      f.sourcetime = f.localtime;

      if (list.File == null) list.File = new List<File>();
      list.File.Add(f);
    }

    #region metodi pubblici rilevanti

    /// <summary>
    /// Element and resource queries cover raster, vector and model only, in that order; image,
    /// location and global grid entries are never returned.
    /// </summary>
    public IList<ResourceElement> QueryElements()
    {
      return QueryElements(Rect.InfiniteRect());
    }

    public IList<ResourceElement> QueryElements(Rect rect)
    {
      List<ResourceElement> res = new List<ResourceElement>();
      res.AddRange(QueryElements(rect, ResourceType.Raster));
      res.AddRange(QueryElements(rect, ResourceType.Vector));
      res.AddRange(QueryElements(rect, ResourceType.Model));
      return res;
    }

    public IList<ResourceElement> QueryElements(ResourceType type)
    {
      return QueryElements(Rect.InfiniteRect(), type);
    }

    /// <summary>
    /// Builds a fresh wrapper for every catalog entry on each call and keeps each element whose own
    /// rectangle intersects rect, so an element can be returned while others in its resource are
    /// not. Any other type throws NotImplementedException.
    /// </summary>
    public IList<ResourceElement> QueryElements(Rect rect, ResourceType type)
    {
      IList<ResourceElement> res = new List<ResourceElement>();
      switch (type)
      {
        case ResourceType.Raster:
          foreach (ARSRaster ars in m_ars.raster)
          {
            RasterResource r = new RasterResource(ars, m_ars);
            foreach (ResourceElement e in r.Elements)
            {
              if (e.Rect.Intersects(rect))
              {
                res.Add(e);
              }
            }
          }
          break;

        case ResourceType.Vector:
          foreach (ARSVector ars in m_ars.vector)
          {
            VectorResource r = new VectorResource(ars, m_ars);
            foreach (ResourceElement e in r.Elements)
            {
              if (e.Rect.Intersects(rect))
              {
                res.Add(e);
              }
            }
          }
          break;

        case ResourceType.Model:
          foreach (ARSModel ars in m_ars.Model)
          {
            ModelResource r = new ModelResource(ars, m_ars);
            foreach (ResourceElement e in r.Elements)
            {
              if (e.Rect.Intersects(rect))
              {
                res.Add(e);
              }
            }
          }
          break;

        default:
          throw new NotImplementedException();
      }
      return res;
    }

    /// <summary>
    /// Ritorna la lista di tutte le risorse.
    /// </summary>
    /// <returns>lista delle risorse</returns>
    public IList<Resource> QueryResources()
    {
      return QueryResources(Rect.InfiniteRect());
    }

    /// <summary>
    /// Ritorna la lista delle risorse che intersecano i limiti passati.
    /// </summary>
    /// <param name="rect">limiti di ricerca</param>
    /// <returns>lista delle risorse</returns>
    public IList<Resource> QueryResources(Rect rect)
    {
      List<Resource> res = new List<Resource>();
      res.AddRange(QueryResources(rect, ResourceType.Raster));
      res.AddRange(QueryResources(rect, ResourceType.Vector));
      res.AddRange(QueryResources(rect, ResourceType.Model));
      return res;
    }

    /// <summary>
    /// Ritorna la lista delle risorse del tipo passato.
    /// </summary>
    /// <param name="type">tipo di risorsa</param>
    /// <returns>lista delle risorse</returns>
    public IList<Resource> QueryResources(ResourceType type)
    {
      return QueryResources(Rect.InfiniteRect(), type);
    }

    /// <summary>
    /// Ritorna la lista delle risorse del tipo passato che intersecano i limiti passati.
    /// </summary>
    /// <param name="rect">limiti di ricerca</param>
    /// <param name="type">tipo di risorsa</param>
    /// <returns>lista delle risorse</returns>
    public IList<Resource> QueryResources(Rect rect, ResourceType type)
    {
      // Filters on each resource's own Rect rather than on its elements; any other type throws
      // NotImplementedException.
      IList<Resource> res = new List<Resource>();
      switch (type)
      {
        case ResourceType.Raster:

          foreach (ARSRaster ars in m_ars.raster)
          {
            RasterResource r = new RasterResource(ars, m_ars);
            if (r.Rect.Intersects(rect))
            {
              res.Add(r);
            }
          }
          break;

        case ResourceType.Vector:

          foreach (ARSVector ars in m_ars.vector)
          {
            VectorResource r = new VectorResource(ars, m_ars);
            if (r.Rect.Intersects(rect))
            {
              res.Add(r);
            }
          }
          break;

        case ResourceType.Model:

          foreach (ARSModel ars in m_ars.Model)
          {
            ModelResource r = new ModelResource(ars, m_ars);
            if (r.Rect.Intersects(rect))
            {
              res.Add(r);
            }
          }
          break;

        default:
          throw new NotImplementedException();
      }
      return res;
    }

    /// <summary>
    /// Returns the resource, not the element, that holds an element with the given compressed UUID.
    /// It searches rasters, then vectors, then models and stops at the first match. Elements
    /// without a compressed UUID are skipped, and null means no match.
    /// </summary>
    public Resource QueryResources(Guid elementCompressedUUID)
    {
      foreach (ARSRaster ars in m_ars.raster)
      {
        RasterResource r = new RasterResource(ars, m_ars);
        foreach (ResourceElement e in r.Elements)
        {
          if (e.HasCompressedUUID && e.CompressedUUID == elementCompressedUUID) return r;
        }
      }
      foreach (ARSVector ars in m_ars.vector)
      {
        VectorResource r = new VectorResource(ars, m_ars);
        foreach (ResourceElement e in r.Elements)
        {
          if (e.HasCompressedUUID && e.CompressedUUID == elementCompressedUUID) return r;
        }
      }
      foreach (ARSModel ars in m_ars.Model)
      {
        ModelResource r = new ModelResource(ars, m_ars);
        foreach (ResourceElement e in r.Elements)
        {
          if (e.HasCompressedUUID && e.CompressedUUID == elementCompressedUUID) return r;
        }
      }
      return null;
    }

    public void Save(string filename)
    {
      // FileMode.Create truncates an existing file.
      using (FileStream fs = new FileStream(filename, System.IO.FileMode.Create))
      {
        Save(fs);
      }
    }

    /// <summary>
    /// Serializes the whole catalog with XmlSerializer; disposing the StreamWriter also closes the
    /// caller's stream, so the stream cannot be used after this call.
    /// </summary>
    public void Save(Stream xmlfile)
    {
      System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(ARS.ARS));
      using (TextWriter writer = new StreamWriter(xmlfile))
      {
        xs.Serialize(writer, m_ars);
      }
    }

    /// <summary>
    /// Importazione dei vettoriali da layers.cfg
    /// </summary>
    private void LegacyImportVector()
    {
      // Reads Data\layers.cfg from the scene; without that file nothing is imported.
      string layerCfgPath = FullPathInScene(@"Data\layers.cfg");
      if (!System.IO.File.Exists(layerCfgPath))
      {
        return;
      }

      // t collects layers in file order; bitmain holds the vector folder of the current group and
      // starts as "?" so the first line always opens a group.
      List<VectorLayer> t = new List<VectorLayer>();
      string bitmain = "?";

      using (StreamReader sr = new StreamReader(layerCfgPath, Encoding.Default))
      {
        string s;
        List<string> temaValues = new List<string>();

        while ((s = sr.ReadLine()) != null)
        {
          // Fields used: 1 is the shapefile name, 2 its folder, 5 the theme field, 6 the theme
          // value and 8 the vector folder; a line with fewer than nine fields throws
          // ArgumentOutOfRangeException.
          IList<string> chunks = ScanCFGLine(s);
          string shapeRelPath = Path.Combine(chunks[2], chunks[1]);
          string shape = FullPathInScene(shapeRelPath);
          string binRelPath = chunks[8];
          string bin = FullPathInScene(binRelPath);

          // A new group starts whenever the vector folder differs from the previous line's, so
          // grouping is only by adjacency. Lines with folders A, A, B, A give three layers: A with
          // two values, B with one and A with one.
          if (bin != bitmain)
          {
            if (t.Count != 0)
            {
              // il blocco va eseguito sull'oggetto precedente
              // A copy is stored because temaValues is cleared and reused for the next layer.
              t[t.Count - 1].temat.value = new List<string>(temaValues);
              temaValues.Clear();
            }

            bitmain = bin;
            VectorLayer el = new VectorLayer(bin, shape);
            t.Add(el);

            t[t.Count - 1].bin = bin;
            t[t.Count - 1].shp = shape;

            t[t.Count - 1].temat = new ARSVectorElement_vectorTemat();
            t[t.Count - 1].temat.value = null;
            t[t.Count - 1].temat.field = chunks[5];
          }

          // The value is added after any group switch, so it belongs to the group just opened or
          // continued.
          temaValues.Add(chunks[6]); // per il prossimo
        }

        // The last group's values are attached after the loop, because no later line triggers the
        // switch for it.
        if (t.Count != 0 && temaValues.Count != 0)
        {
          t[t.Count - 1].temat.value = temaValues;
        }
        sr.Close();
      }

      foreach (VectorLayer el in t)
      {
        string vecBin = Path.Combine(el.bin, "vector.bin");
        // A layer is kept only when its folder is inside the scene, exists and contains
        // vector.bin.
        if (IsInsideScene(el.bin) && Directory.Exists(el.bin) && System.IO.File.Exists(vecBin))
        {
          ARSVectorElement_vector m = new ARSVectorElement_vector();
          m.temat = el.temat;
          // No extent is read from the vector files, so the georef spans the full double range.
          m.Georef = new Georef();
          m.Georef.left = Double.MinValue;
          m.Georef.top = Double.MaxValue;
          m.Georef.right = Double.MaxValue;
          m.Georef.bottom = Double.MinValue;
          m.Georef.EPSG = null;

          // Only these names, compared after lower-casing, are recorded; any other file in the
          // folder logs a warning and is left out.
          List<string> fileNames = new List<string>();
          fileNames.Add("vector.bin");
          fileNames.Add("vector.btx");
          fileNames.Add("vector.flg");
          fileNames.Add("vector.grd");
          fileNames.Add("vector.htx");
          fileNames.Add("vector.idx");
          fileNames.Add("vector.sd");
          fileNames.Add("vector.txt");
          fileNames.Add("vector.hei");

          fileNames.Add("layertable.txt");

          DirectoryInfo dinfo = new DirectoryInfo(FullPathInScene(el.bin));
          ARS.Files dlist = AddFileGroup(dinfo, m);
          foreach (FileInfo fi in dinfo.GetFiles("*.*"))
          {
            if (!fileNames.Contains(fi.Name.ToLower()))
            {
              Logger.Warn(this.GetType().Name, this.ToString());
              continue;
            }

            AddFile(fi, dlist);
          }

          // The resource is named after the shapefile without its extension, and each such
          // resource holds exactly one element.
          ARSVector v1 = AddResourceVector(ResourceManager.GetJustFileName(el.shp));
          v1.element_vector = new List<ARSVectorElement_vector>();
          v1.element_vector.Add(m);

          m_ars.vector.Add(v1);
        }
      }
    }

    public void Load(string filename)
    {
      using (FileStream fs = new FileStream(filename, System.IO.FileMode.Open))
      {
        Load(fs);
      }
    }

    /// <summary>
    /// Replaces the whole catalog and discards anything built or merged before; no schema stream is
    /// passed.
    /// </summary>
    public void Load(Stream xmlfile)
    {
      m_ars = ManagedUtils.XmlUtils.DeserializeFromXml<ARS.ARS>(xmlfile, null);
    }

    /// <summary>
    /// Runs the model import and rethrows its InvalidOperationException and InvalidDataException as
    /// InvalidDataException, keeping the original as the inner exception; other exceptions pass
    /// through unchanged.
    /// </summary>
    public void LegacyImport()
    {
      try
      {
        LegacyImportModel();
      }
      catch (InvalidOperationException exc)
      {
        throw new InvalidDataException("Failed reading GDAL format raster data", exc);
      }
      catch (InvalidDataException exc)
      {
        throw new InvalidDataException("Found corrupted model files", exc);
      }
    }

    /// <summary>
    /// Each key becomes a resource description, and each value is a source path, folder or file,
    /// that GetImageList expands. A source with no files adds nothing, while a source whose files
    /// GDAL cannot open still adds a resource with no elements. Each file is opened twice: once to
    /// filter it and once to read its bands and extent.
    /// </summary>
    public void AddRasterSources(Dictionary<string, string> rasterSources)
    {
      // dove per ogni percorso ci sono potenzialmente più file raster
      foreach (KeyValuePair<string, string> item in rasterSources)
      {
        IList<string> fileList = GetImageList(item.Value);
        if (fileList.Count != 0)
        {
          IList<string> reallyRaster = new List<string>();
          foreach (string fileName in fileList)
          {
            try
            {
              GDALDataset dataset = Gdal.Open(fileName, Access.GA_ReadOnly);
              // A null result from Gdal.Open skips the file, and the ApplicationException raised
              // for unreadable files is swallowed below.
              if (dataset == null) continue;
              GDALDriver driver = dataset.GetDriver();
              if (driver != null)
              {
                reallyRaster.Add(fileName);
              }
            }
            catch (ApplicationException) { /* do nothing */ }
          }

          ARSRaster r = AddResourceRaster(item.Key);
          for (int i = 0; i != reallyRaster.Count; i++)
          {
            FileInfo fi = new FileInfo(reallyRaster[i]);
            GDALDataset dataset = Gdal.Open(fi.FullName, Access.GA_ReadOnly);
            if (dataset != null)
            {
              ARSRasterElement_raster element = new ARSRasterElement_raster();
              ARS.Files dirList = AddFileGroup(fi.Directory, element);
              AddFile(fi, dirList);
              element.bands = (uint)dataset.RasterCount;
              double[] transform = new double[6];
              dataset.GetGeoTransform(transform);
              element.resolutionX = transform[1];
              element.resolutionY = transform[5] * -1;
              element.Georef = new ARS.Georef();
              element.Georef.EPSG = null;
              element.Georef.top = transform[3];
              // Bottom and right are the origin plus the pixel size times the row or column count,
              // as in LegacyImportRaster.
              element.Georef.bottom = transform[3] + transform[5] * dataset.RasterYSize;
              element.Georef.left = transform[0];
              element.Georef.right = transform[0] + transform[1] * dataset.RasterXSize;
              r.element_raster.Add(element);
            }
          }
          m_ars.raster.Add(r);
        }
      }
    }

    /// <summary>
    /// Appends the other manager's six lists to this catalog in place, with no check for entries
    /// that are already present.
    /// </summary>
    public void Merge(ResourceManager rm)
    {
      m_ars.globalgrid.AddRange(rm.ARS.globalgrid);
      m_ars.image.AddRange(rm.ARS.image);
      m_ars.location.AddRange(rm.ARS.location);
      m_ars.Model.AddRange(rm.ARS.Model);
      m_ars.raster.AddRange(rm.ARS.raster);
      m_ars.vector.AddRange(rm.ARS.vector);
    }

    /// <summary>
    /// Returns the first element, in QueryResources order, that the ResourceElement == operator
    /// matches; null when none does.
    /// </summary>
    public ResourceElement SearchElement(ResourceElement e)
    {
      return SearchElement(e, QueryResources(e.Type));
    }

    public ResourceElement SearchElement(ResourceElement e, IList<Resource> resources)
    {
      foreach (Resource r in resources)
      {
        if (r.Type == e.Type)
        {
          foreach (ResourceElement re in r.Elements)
          {
            // operator== definition
            if (e == re)
            {
              return re;
            }
          }
        }
      }
      return null;
    }

    public ResourceElement SearchElement(ResourceElement e, out CompareResult res)
    {
      return SearchElement(e, QueryResources(e.Type), out res);
    }

    /// <summary>
    /// For each element of the same type, it tests equal, then re &lt; e (FirstIsOlder), then re
    /// &gt; e (FirstIsNewer), and returns the first element that passes any test. An earlier older
    /// or newer element therefore wins over a later equal one. NotCompatible with null is returned
    /// only when no element passes any test.
    /// </summary>
    public ResourceElement SearchElement(ResourceElement e, IList<Resource> resources, out CompareResult res)
    {
      foreach (Resource r in resources)
      {
        if (r.Type == e.Type)
        {
          foreach (ResourceElement re in r.Elements)
          {
            if (e == re)
            {
              res = CompareResult.Equal;
              return re;
            }
            if (re < e)
            {
              res = CompareResult.FirstIsOlder;
              return re;
            }
            if (re > e)
            {
              res = CompareResult.FirstIsNewer;
              return re;
            }
          }
        }
      }

      res = CompareResult.NotCompatible;
      return null;
    }

    /// <summary>
    /// Scans every raster, vector and model resource and returns the first one of the same type
    /// that the Resource == operator matches, or null.
    /// </summary>
    public Resource SearchResource(Resource r)
    {
      foreach (Resource r2 in QueryResources())
      {
        if (r2.Type == r.Type && r2 == r) // operator== definition
        {
          return r2;
        }
      }
      return null;
    }

    #endregion

    /// <summary>
    /// Finds model files under the folder named by the modelPath parameter, resolved in the scene;
    /// a path outside the scene or a missing folder ends the import without error.
    /// </summary>
    private void LegacyImportModel()
    {
      string path = (string)(ApplicationParametersI.Value(SceneParams.modelPath));
      path = FullPathInScene(path);
      if (!IsInsideScene(path) || !Directory.Exists(path))
      {
        return;
      }

      List<string> these_grd = new List<string>();
      List<string> these_hdr = new List<string>();
      List<string> these_grx = new List<string>();

      DirectoryInfo dinfo = new DirectoryInfo(path);
      // All searches are recursive, and .grz files are used only when no .grd file exists.
      foreach (FileInfo fi in dinfo.GetFiles("*.grx", SearchOption.AllDirectories))
      {
        these_grx.Add(FullPathInScene(fi.FullName));
      }
      foreach (FileInfo fi in dinfo.GetFiles("*.grd", SearchOption.AllDirectories))
      {
        these_grd.Add(FullPathInScene(fi.FullName));
      }
      if (these_grd.Count == 0)
      {
        foreach (FileInfo fi in dinfo.GetFiles("*.grz", SearchOption.AllDirectories))
        {
          these_grd.Add(FullPathInScene(fi.FullName));
        }
      }

      foreach (FileInfo fi in dinfo.GetFiles("*.hdr", SearchOption.AllDirectories))
      {
        these_hdr.Add(FullPathInScene(fi.FullName));
      }

      // Sorting pairs each grid with its header: these_hdr[i] is matched with these_grd[i] by
      // position. Both lists must therefore sort into matching order, and there must be at least
      // as many headers as grids, or the indexing throws.
      these_grx.Sort();
      these_grd.Sort();
      these_hdr.Sort();

      // Every element goes under the same key, so at most one model resource is created, and none
      // when no files were found.
      Dictionary<string, List<ARSModelElement_model>> dict = new Dictionary<string, List<ARSModelElement_model>>();

      for (int i = 0; i != these_grx.Count; i++)
      {
        ARSModelElement_model e = CreateModelElement(these_grx[i]);
        string n = "Modello a multirisoluzione";
        if (!dict.ContainsKey(n)) dict.Add(n, new List<ARSModelElement_model>());
        dict[n].Add(e);
      }

      for (int i = 0; i != these_grd.Count; i++)
      {
        ARSModelElement_model e = CreateModelElement(these_hdr[i], these_grd[i]);
        string n = "Modello a multirisoluzione";
        if (!dict.ContainsKey(n)) dict.Add(n, new List<ARSModelElement_model>());
        dict[n].Add(e);
      }

      foreach (KeyValuePair<string, List<ARSModelElement_model>> pair in dict)
      {
        ARSModel r = AddResourceModel(pair.Key);
        foreach (ARSModelElement_model elem in pair.Value)
        {
          r.element_model.Add(elem);
        }
        m_ars.Model.Add(r);
      }
    }

    /// <summary>
    /// Layout of one record in a .hdr file; with Pack = 1 the fields sit back to back, 4 + 8 + 8 +
    /// 6 × 4 = 44 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GridHeader
    {
      public int Level;
      public double I, J;
      public int IDProg;
      public int IDProgParent;
      public int IDProgNEChild;
      public int IDProgNWChild;
      public int IDProgSEChild;
      public int IDProgSWChild;
    }

    /// <summary>
    /// Layout of the header at the start of each .grx tile record; with Pack = 1 it is 1 + 4 + 4 +
    /// 2 + 2 + 4 + 4 = 21 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GRXHeader
    {
      public byte level;  // livello
      public int xIndex;  // indice colonna
      public int yIndex;  // indice riga
      public ushort w;    // numero colonna
      public ushort h;    // numero riga
      public float min;   // valore minimo zeta
      public float max;   // valore massimo zeta
    }

    /// <summary>
    /// Reads exactly one header-sized block, looping because Read may return fewer bytes than
    /// asked, and throws InvalidDataException if the stream ends first. The bytes are then copied
    /// into the struct through a pinned handle, in host byte order.
    /// </summary>
    public static GridHeader GetGridHeaderFromFileStream(FileStream fs)
    {
      byte[] buffer = new byte[Marshal.SizeOf(typeof(GridHeader))];

      int i = 0;
      while (i < buffer.Length)
      {
        int read = fs.Read(buffer, i, buffer.Length - i);
        if (read == 0) throw new InvalidDataException("unexpected end of file");
        i += read;
      }

      // Pin the managed memory while, copy it out the data, then unpin it
      GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
      // place all the bytes into a structure in a single swoop
      GridHeader n = (GridHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(GridHeader));
      handle.Free();
      return n;
    }

    /// <summary>
    /// Same as GetGridHeaderFromFileStream for the 21-byte GRXHeader; the stream is left just past
    /// the header.
    /// </summary>
    public static GRXHeader GetGRXHeaderFromFileStream(FileStream fs)
    {
      byte[] buffer = new byte[Marshal.SizeOf(typeof(GRXHeader))];

      int i = 0;
      while (i < buffer.Length)
      {
        int read = fs.Read(buffer, i, buffer.Length - i);
        if (read == 0) throw new InvalidDataException("unexpected end of file");
        i += read;
      }

      // Pin the managed memory while, copy it out the data, then unpin it
      GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
      // place all the bytes into a structure in a single swoop
      GRXHeader n = (GRXHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(GRXHeader));
      handle.Free();
      return n;
    }

    /// <summary>
    /// Returns 2 to the power Level by repeated doubling, and the +.1 before Floor keeps each step
    /// an exact integer. Level 0 gives 1, level 3 gives 8, and a negative level also gives 1.
    /// </summary>
    private static double GetGridSize(int Level)
    {
      double GridSize = 1;
      for (int i = 0; i < Level; i++)
      {
        GridSize = Math.Floor(2.0 * GridSize + .1);
      }
      return GridSize;
    }

    /// <summary>
    /// Builds a model element from a .grx file, accumulating level range, maximum point density and
    /// extent over all tile headers. The first tile replaces the sentinel starting values, and a
    /// file with no records leaves the sentinels in place.
    /// </summary>
    private ARSModelElement_model CreateModelElement(string grx)
    {
      ARSModelElement_model e = new ARSModelElement_model();
      FileInfo grxInfo = new FileInfo(grx);
      ARS.Files files = AddFileGroup(grxInfo.Directory, e);
      AddFile(grxInfo, files);

      e.Georef = new Georef();
      e.levelMin = int.MaxValue;
      e.levelMax = int.MinValue;
      e.Georef.left = double.MaxValue;
      e.Georef.right = double.MinValue;
      e.Georef.top = double.MinValue;
      e.Georef.bottom = double.MaxValue;
      e.pointPerMeterMax = double.MinValue;

      using (System.IO.FileStream stm = new FileStream(grx, FileMode.Open, FileAccess.Read))
      {
        Logger.Trace("MosaicMaker", "CreateModelElement: " + grx);
        // numero globale di tiles
        byte[] ba = new byte[4];
        stm.Read(ba, 0, 4);
        // The first four bytes give a count, which is then used as the number of bytes to skip
        // before the tile records begin.
        int totalTiles = BitConverter.ToInt32(ba, 0);

        // Integer division gives the number of whole records after that prefix. For a count of 100
        // and a length of 104 + 2 × 66585 = 133274 bytes it is 2, and any trailing partial record
        // is ignored.
        long xy = (stm.Length - (totalTiles + 4)) / GrxRecordSize;

        // Vado all'inizio dei dati delle tiles
        stm.Seek(totalTiles, SeekOrigin.Current);

        // Only the header at the start of each record is read; the rest of the record is
        // skipped, so the next header is read at the start of the next record.
        for (int i = 0; i < xy; i++)
        {
          GRXHeader th = GetGRXHeaderFromFileStream(stm);
          stm.Seek(GrxRecordSize - Marshal.SizeOf(typeof(GRXHeader)), SeekOrigin.Current);

          // Extent in grid units: a tile at level 2 has size 4, so xIndex 3 spans 12 to 16 and
          // yIndex 1 spans 4 to 8; top takes the upper y bound and bottom the lower one.
          int grid_level = Math.Abs(th.level);
          double dGridSize = GetGridSize(grid_level);
          double di = Math.Floor(dGridSize * th.xIndex + 0.1);
          double dJ = Math.Floor(dGridSize * th.yIndex + 0.1);
          double di1 = Math.Floor(dGridSize * (th.xIndex + 1) + 0.1);
          double dj1 = Math.Floor(dGridSize * (th.yIndex + 1) + 0.1);

          // set the model info
          e.levelMin = Math.Min(e.levelMin, grid_level);
          e.levelMax = Math.Max(e.levelMax, grid_level);
          // Uses the running levelMin, so the density is 128 divided by the grid size of the
          // smallest level seen so far: 128 at level 0 and 32 at level 2.
          e.pointPerMeterMax = Math.Max(e.pointPerMeterMax, 128.0 / GetGridSize(e.levelMin));
          e.Georef.left = Math.Min(e.Georef.left, di);
          e.Georef.right = Math.Max(e.Georef.right, di1);
          e.Georef.top = Math.Max(e.Georef.top, dj1);
          e.Georef.bottom = Math.Min(e.Georef.bottom, dJ);
        }
      }

      return e;
    }

    /// <summary>
    /// Does the same accumulation as the .grx overload, but over the consecutive 44-byte GridHeader
    /// records that make up the whole .hdr file. The grid and header are recorded in one file group
    /// for the grid's folder. A trailing partial record makes GetGridHeaderFromFileStream throw
    /// InvalidDataException, which LegacyImport reports as corrupted model files.
    /// </summary>
    private ARSModelElement_model CreateModelElement(string hdr, string grd)
    {
      ARSModelElement_model e = new ARSModelElement_model();
      FileInfo grdInfo = new FileInfo(grd);
      FileInfo hdrInfo = new FileInfo(hdr);
      ARS.Files files = AddFileGroup(grdInfo.Directory, e);
      AddFile(grdInfo, files);
      AddFile(hdrInfo, files);

      e.levelMin = int.MaxValue;
      e.levelMax = int.MinValue;
      e.Georef = new Georef();
      e.Georef.left = double.MaxValue;
      e.Georef.right = double.MinValue;
      e.Georef.top = double.MinValue;
      e.Georef.bottom = double.MaxValue;
      e.pointPerMeterMax = double.MinValue;

      using (System.IO.FileStream stm = new FileStream(hdr, FileMode.Open, FileAccess.Read))
      {
        while (stm.Position < stm.Length)
        {
          GridHeader th = GetGridHeaderFromFileStream(stm);

          int grid_level = Math.Abs(th.Level);
          double dGridSize = GetGridSize(grid_level);
          double d = Math.Floor(dGridSize * th.I + 0.1);
          double dJ = Math.Floor(dGridSize * th.J + 0.1);
          double d1 = Math.Floor(dGridSize * (th.I + 1) + 0.1);
          double dj1 = Math.Floor(dGridSize * (th.J + 1) + 0.1);

          // set the model info
          e.levelMin = Math.Min(e.levelMin, grid_level);
          e.levelMax = Math.Max(e.levelMax, grid_level);
          e.pointPerMeterMax = Math.Max(e.pointPerMeterMax, 128.0 / GetGridSize(e.levelMin));
          e.Georef.left = Math.Min(e.Georef.left, d);
          e.Georef.right = Math.Max(e.Georef.right, d1);
          e.Georef.top = Math.Max(e.Georef.top, dj1);
          e.Georef.bottom = Math.Min(e.Georef.bottom, dJ);
        }
      }

      return e;
    }

    #region removers

    /// <summary>
    /// Looks up an element equal to e in this manager and removes that element; nothing happens
    /// when there is no match.
    /// </summary>
    public void Remove(ResourceElement e)
    {
      ResourceElement toremove = SearchElement(e);
      if (toremove == null) return;
      toremove.Remove();
    }

    /// <summary>
    /// Same for a whole resource, found through SearchResource.
    /// </summary>
    public void Remove(Resource r)
    {
      Resource toremove = SearchResource(r);
      if (toremove == null) return;
      toremove.Remove();
    }

    #endregion removers
  }
}
