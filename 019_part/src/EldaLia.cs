/// <summary>
/// Renders MapServer mapfiles to raster images and builds mapfiles from line shapefiles to render
/// them. Main picks one of four paths from its first argument. The shapefile paths write a
/// temporary .map beside the shapefile, pass it to createImageFromMapFile, then delete it.
/// createImageFromMapFile draws the map in blocks of at most 8000 by 8000 pixels and saves each
/// block to its own file. It then renames a single block, or mosaics the blocks with gdalBuildVRT
/// and gdal_translate taken from the executable's folder, and can convert the result to ECW. Every
/// output path is the input path with its extension changed.
/// </summary>
internal class EldaLia {
    /// <summary>
    /// Called by createImageFromMapFile once the full raster exists at fullNameRAW. The ECW driver
    /// must be registered first, which Main does with Gdal.AllRegister before any function runs.
    /// </summary>
    private static void image_to_ecw(string fullNameRAW, string fullNameECW) {
        // Converts the saved raster to ECW at quality target 90. large_ok=yes lets the driver
        // write large images. The copy is closed at once, so that its file is complete, and the
        // input dataset only after it.
        OSGeo.GDAL.Dataset inDS = OSGeo.GDAL.Gdal.Open(fullNameRAW, OSGeo.GDAL.Access.GA_ReadOnly);
        OSGeo.GDAL.Driver drECW = OSGeo.GDAL.Gdal.GetDriverByName("ECW");
        drECW.CreateCopy(fullNameECW, inDS, 0, new string[] {
        "large_ok=yes",
        "target=90"
    }, null, null).Dispose();
        inDS.Dispose();
    }
    /// <summary>
    /// Outputs go beside inFileMAP with the map's output extension, or .ecw when b_createECW is
    /// true. The per-block loop overwrites mapobj's extent, width and height, so only outputformat
    /// is read from mapobj after the loop.
    /// </summary>
    private static void createImageFromMapFile(string inFileMAP, bool b_createECW) {
        // Block files in drawing order, row by row from the top and left to right within a row.
        // This order is the order written to the gdalBuildVRT list file.
        System.Collections.Generic.List<string> listaFilesParziali = new System.Collections.Generic.List<string>();
        OSGeo.MapServer.mapObj mapobj = new OSGeo.MapServer.mapObj(inFileMAP);
        // prendo i 4 parametri di estens. mappa
        double minx = mapobj.extent.minx;
        double maxy = mapobj.extent.maxy;
        double maxx = mapobj.extent.maxx;
        double miny = mapobj.extent.miny;
        // Full map size in map units.
        double mapWidth = (maxx - minx);
        double mapHeight = (maxy - miny);
        long cellW = mapobj.width;
        long cellH = mapobj.height;
        // The larger of the two spacings between outer pixel centres, so the whole extent fits on
        // both axes with square cells. For example, extent 0..1000 by 0..500 at size 1001x1001
        // gives max(1000/1000, 500/1000) = 1. The map needs at least two pixels in each direction
        // for this division.
        double cell = System.Math.Max(mapWidth / (cellW - 1), mapHeight / (cellH - 1));
        // Centres of the map's left column and top row of pixels at that cell size.
        double left = (minx + maxx - cell * (cellW - 1)) / 2;
        double top = (miny + maxy + cell * (cellH - 1)) / 2;
        // esegue le porzioni per evitare single mem exception
        int mheight;
        // oy and ox advance by the block size at the end of each pass, not in the loop header. For
        // example, 20000 rows give block rows at oy 0, 8000 and 16000 with heights 8000, 8000 and
        // 4000.
        for (long oy = 0; oy < cellH; ) {
            mheight = System.Math.Min(8000, (int)(cellH - oy));
            int mwidth;
            for (long ox = 0; ox < cellW; ) {
                mwidth = System.Math.Min(8000, (int)(cellW - ox));
                // MapServer reads an extent as the centres of the outer pixels and widens it around
                // its centre to square cells, so each block gets the centres of its own outer
                // pixels at the whole map's cell size. The blocks line up when merged.
                mapobj.extent.minx = left + cell * ox;
                mapobj.extent.maxx = left + cell * (ox + mwidth - 1);
                // Rows count downward from the top, so a block starting at oy = 8000 has its top
                // row centre at top - 8000*cell.
                mapobj.extent.maxy = top - cell * oy;
                mapobj.extent.miny = top - cell * (oy + mheight - 1);
                // The last block in each row and column is narrower or shorter when the size is
                // not a multiple of 8000.
                mapobj.width = mwidth;
                mapobj.height = mheight;
                OSGeo.MapServer.imageObj image = mapobj.draw();
                string outfile;
                // Only when one block covers the whole map does it get the final raster name
                // directly.
                if (((ox == 0) && (oy == 0)) && ((ox + mwidth >= cellW) && (oy + mheight >= cellH))) {
                    outfile = System.IO.Path.ChangeExtension(inFileMAP, "." + mapobj.outputformat.extension);
                }
                else {
                    // Block offsets go into the name. For example, roads.map with extension png
                    // and the block at ox 8000, oy 0 becomes roads.8000_0.png.
                    outfile = System.IO.Path.ChangeExtension(inFileMAP,
                                    ("."
                                    + (ox + ("_"
                                    + (oy + ("."
                                    + mapobj.outputformat.extension))))));
                }
                listaFilesParziali.Add(outfile);
                int status = image.save(outfile, mapobj);
                // Each block image is released before the next block is drawn, so only one block's
                // pixels are held at a time.
                image.Dispose();
                ox = (ox + mwidth);
            }

            oy = (oy + mheight);
        }

        string rasterFile = System.IO.Path.ChangeExtension(inFileMAP, "." + mapobj.outputformat.extension);
        // se un singolo file parziale, lo rinomina
        if (listaFilesParziali.Count == 1) {
            System.IO.File.Move(listaFilesParziali[0], rasterFile);
        }
        else {
            // preparazione BUILDVRT
            string fListBuildVRT = System.IO.Path.ChangeExtension(inFileMAP, ".list.txt");
            string fVrtBuildVRT = System.IO.Path.ChangeExtension(inFileMAP, ".temp.vrt");
            System.IO.File.WriteAllLines(fListBuildVRT, listaFilesParziali.ToArray());
            // Both GDAL tools are looked up in the executable's own folder, not on the PATH.
            string pathGdalBin = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            pathGdalBin = (pathGdalBin + "\\gdalBuildVRT.exe");
            System.Diagnostics.ProcessStartInfo sinfo = new System.Diagnostics.ProcessStartInfo();
            sinfo.CreateNoWindow = true;
            sinfo.UseShellExecute = false;
            sinfo.FileName = pathGdalBin;
            sinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            sinfo.Arguments = ("-input_file_list \"" + (fListBuildVRT + ("\" \"" + fVrtBuildVRT + "\"")));
            // A failure to start the tool is caught and ignored, so the method goes on to the
            // gdal_translate step.
            try {
                using (System.Diagnostics.Process exec = System.Diagnostics.Process.Start(sinfo)) {
                    // Waiting for exit ensures the VRT is fully written before gdal_translate
                    // reads it.
                    exec.WaitForExit();
                }
            }
            catch {
            }

            // preparazione TRANSLATE
            pathGdalBin = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            pathGdalBin = (pathGdalBin + "\\gdal_translate.exe");
            // The same start info is reused; only FileName and Arguments change.
            sinfo.FileName = pathGdalBin;
            // estraggo parametri per driver da map
            string NameDrv = mapobj.outputformat.extension.ToUpper();
            if (NameDrv == "JPG") {
                NameDrv = "JPEG";
            }
            if (NameDrv == "TIF") {
                NameDrv = "GTIFF";
            }
            if (NameDrv == "IMG") {
                NameDrv = "HFA";
            }
            // Converts the VRT mosaic into the final raster with the output driver, asking it for
            // a world file alongside.
            sinfo.Arguments = ("-of " + (NameDrv + (" -co \"worldfile=yes\" \"" + (fVrtBuildVRT + ("\" \"" + rasterFile + "\"")))));
            try {
                using (System.Diagnostics.Process exec = System.Diagnostics.Process.Start(sinfo)) {
                    exec.WaitForExit();
                }
            }
            catch {
            }
        }

        // se richiede di fare anche ECW
        if (b_createECW) {
            // trasforma raster in ECW
            string rasterFileECW = System.IO.Path.ChangeExtension(inFileMAP, ".ecw");
            image_to_ecw(rasterFile, rasterFileECW);
            System.IO.File.Delete(rasterFile);
        }

        // mapobj is disposed last because its outputformat is read up to the conversion steps.
        mapobj.Dispose();
    }
    /// <summary>
    /// Renders each .map file directly in workFolder, without subfolders and without ECW
    /// conversion.
    /// </summary>
    private static void processFolderMapFiles(string workFolder) {
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(workFolder);
        System.IO.FileInfo[] flist = di.GetFiles("*.map");
        foreach (var tFile in flist) {
            // salva raster da mapfile
            createImageFromMapFile(tFile.FullName, false);
        }
    }
    /// <summary>
    /// Renders a line shapefile to an ECW image beside it, coloured by the numeric COLOR attribute.
    /// It goes through a temporary HFA (.img) mapfile that is deleted afterwards.
    /// </summary>
    private static void rasterizeLineSHPByColorAttribute(string shpFile) {
        // The array index is the COLOR value each class matches. A feature with COLOR 0 is drawn
        // white and one with COLOR 3 red. Features whose value is outside 0 to 8 match no class
        // and are not drawn.
        string[] colors = new string[] {
        "255 255 255",
        "0 0 255",
        "0 255 0",
        "255 0 0",
        "255 255 0",
        "255 0 255",
        "255 127 0",
        "0 255 255",
        "100 100 100"};
        // Only the first layer's envelope is read. The data source is closed right away because
        // MapServer opens the shapefile itself through the mapfile's DATA line.
        OSGeo.OGR.DataSource ds = OSGeo.OGR.Ogr.Open(shpFile, 0);
        OSGeo.OGR.Layer l = ds.GetLayerByIndex(0);
        OSGeo.OGR.Envelope extent = new OSGeo.OGR.Envelope();
        l.GetExtent(extent, 0);
        ds.Dispose();
        // Adds a 5% margin on each side. For example, a width of 1000 gives gapX = 50, so x runs
        // from -50 to 1050.
        double gapX = (0.05 * (extent.MaxX - extent.MinX));
        // X
        double gapY = (0.05 * (extent.MaxY - extent.MinY));
        // Y
        double xMin = (extent.MinX - gapX);
        double yMin = (extent.MinY - gapY);
        double xMax = (extent.MaxX + gapX);
        double yMax = (extent.MaxY + gapY);
        double mapW = (xMax - xMin);
        double mapH = (yMax - yMin);
        // Chooses square pixels so the raster has about 2000*2000 pixels. For a 1100 by 550
        // extent, res = sqrt(605000/4000000) ≈ 0.389, giving 2828 by 1414 pixels.
        double res = System.Math.Sqrt(((mapW * mapH) / (2000 * 2000)));
        int tileH = ((int)(System.Math.Round((mapH / res))));
        int tileW = ((int)(System.Math.Round((mapW / res))));
        // salvataggio file parametri map
        string fileMap = System.IO.Path.ChangeExtension(shpFile, ".map");
        System.IO.File.Delete(fileMap);
        // elimina vecchio
        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileMap)) {
            sw.WriteLine("MAP");
            sw.WriteLine("\tOUTPUTFORMAT");
            sw.WriteLine("\t  NAME\t\tErdas_IMG_rgb");
            sw.WriteLine("\t  DRIVER\t\"GDAL/HFA\"");
            sw.WriteLine("\t  IMAGEMODE\tRGB");
            sw.WriteLine("\t  EXTENSION\t\"img\"");
            sw.WriteLine("\tEND");
            sw.WriteLine("");
            sw.WriteLine("\tIMAGETYPE\tErdas_IMG_rgb");
            sw.WriteLine("\tIMAGECOLOR\t0 0 0");
            sw.WriteLine(("\tEXTENT\t\t" + (xMin + ("\t" + (yMin + ("\t" + (xMax + ("\t" + yMax))))))));
            sw.WriteLine(("\tSIZE\t\t" + (tileW + ("\t" + tileH))));
            sw.WriteLine("");
            sw.WriteLine("LAYER");
            sw.WriteLine("\tNAME\t\t\"XXX\"");
            sw.WriteLine(("\tDATA\t\t\"" + (shpFile + "\"")));
            sw.WriteLine("\tTYPE\t\tLINE");
            sw.WriteLine("\tSTATUS\t\tON");
            // Classes are matched by comparing the COLOR attribute with each class's EXPRESSION
            // value.
            sw.WriteLine("\tCLASSITEM\t\"COLOR\"");
            // aggiunge tutti i colori di selezione
            for (int i = 0; i < colors.Length; i++) {
                sw.WriteLine("");
                sw.WriteLine(" CLASS");
                sw.WriteLine(("  EXPRESSION\t\"" + (i + ("\"" + ""))));
                sw.WriteLine("  STYLE");
                sw.WriteLine(("   COLOR\t\t" + (colors[i] + "")));
                sw.WriteLine("   WIDTH\t\t6");
                sw.WriteLine("   ANTIALIAS\ttrue");
                sw.WriteLine("  END");
                sw.WriteLine(" END");
            }

            // chiude layer
            sw.WriteLine("");
            sw.WriteLine("END");
            // chiude MAP
            sw.WriteLine("END");
        }

        // Passing true converts the rendered .img to ECW and deletes the .img.
        createImageFromMapFile(fileMap, true);
        System.IO.File.Delete(fileMap);
    }
    /// <summary>
    /// Renders a line shapefile to a JPEG with a .wld world file, optionally with a labelled
    /// coordinate grid. The results are then copied to jpgFile and its .wld sibling.
    /// </summary>
    private static void rasterizeLineSHPAndDrawCoordinateGrid(string jpgFile, string shpFile, int width, string fgColor, string bgColor, bool makeGrid, int resLevel) {
        OSGeo.OGR.DataSource shpDataSource = OSGeo.OGR.Ogr.Open(shpFile, 0);
        OSGeo.OGR.Layer shpLayer0 = shpDataSource.GetLayerByIndex(0);
        OSGeo.OGR.Envelope extent = new OSGeo.OGR.Envelope();
        shpLayer0.GetExtent(extent, 0);
        shpDataSource.Dispose();
        double lenX = (extent.MaxX - extent.MinX);
        double lenY = (extent.MaxY - extent.MinY);
        // calcola i gap X Y
        double gapX = (0.15 * lenX);
        // X
        double gapY = (0.15 * lenY);
        // Y
        double xMin = (extent.MinX - gapX);
        double yMin = (extent.MinY - gapY);
        double xMax = (extent.MaxX + gapX);
        double yMax = (extent.MaxY + gapY);
        double mapW = (xMax - xMin);
        double mapH = (yMax - yMin);
        // resLevel is mapped piecewise linearly to the side length of an equivalent square raster:
        // 0 gives 300, 50 gives 800 and 100 gives 2000. For example, 25 gives 550 and 75 gives
        // 1400. The double constants make the division fractional, and values outside 0 to 100
        // extrapolate, so -10 gives 200.
        double lowLOD = 0;
        double avgLOD = 50;
        double worstLOD = 100;
        double goodRes = 300;
        double avgRes = 800;
        double worstRes = 2000;
        double tMetersPerPixel = avgRes;
        // valore di default mt/pixel
        if (resLevel <= avgLOD) {
            tMetersPerPixel = (goodRes + ((avgRes - goodRes) * ((resLevel - lowLOD) / (avgLOD - lowLOD))));
        }
        else {
            tMetersPerPixel = (avgRes + ((worstRes - avgRes) * ((resLevel - avgLOD) / (worstLOD - avgLOD))));
        }

        // calcola le dim del raster risultante
        double res = System.Math.Sqrt(((mapW * mapH) / (tMetersPerPixel * tMetersPerPixel)));
        int tileH = ((int)(System.Math.Round((mapH / res))));
        int tileW = ((int)(System.Math.Round((mapW / res))));
        // salvataggio file parametri map
        string fileMap = System.IO.Path.ChangeExtension(shpFile, ".map");
        // Old outputs are deleted first. The existence checks at the end then see jpgFile only if
        // this run's render wrote it there.
        System.IO.File.Delete(fileMap);
        // elimina vecchio
        string fileJPG = System.IO.Path.ChangeExtension(shpFile, ".jpg");
        System.IO.File.Delete(fileJPG);
        string fileJGW = System.IO.Path.ChangeExtension(shpFile, ".wld");
        System.IO.File.Delete(fileJGW);
        string fileJPGout = jpgFile;
        System.IO.File.Delete(fileJPGout);
        string fileJGWout = System.IO.Path.ChangeExtension(jpgFile, ".wld");
        System.IO.File.Delete(fileJGWout);
        // definizione mapfile
        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileMap)) {
            sw.WriteLine("MAP");
            sw.WriteLine("\tOUTPUTFORMAT");
            sw.WriteLine("\t  NAME\t\tGdalJPEG");
            sw.WriteLine("\t  DRIVER\t\"GDAL/JPEG\"");
            sw.WriteLine("\t  IMAGEMODE\tRGB");
            sw.WriteLine("\t  EXTENSION\t\"jpg\"");
            sw.WriteLine("\t  FORMATOPTION \"WORLDFILE=YES\"");
            sw.WriteLine("\tEND");
            sw.WriteLine("");
            sw.WriteLine("\tIMAGETYPE\tGdalJPEG");
            // The colour strings are written verbatim and must be MapServer colour triplets such
            // as "0 0 0". width is the line width of the style.
            sw.WriteLine(("\tIMAGECOLOR\t" + (bgColor + "")));
            sw.WriteLine(("\tEXTENT\t\t" + (xMin + ("\t" + (yMin + ("\t" + (xMax + ("\t" + yMax))))))));
            sw.WriteLine(("\tSIZE\t\t" + (tileW + ("\t" + tileH))));
            sw.WriteLine("");
            // layer da shp
            sw.WriteLine("LAYER");
            sw.WriteLine("\tNAME\t\t\"XXX\"");
            // The shapefile is read through an OGR connection rather than a DATA path.
            sw.WriteLine("\tCONNECTIONTYPE  ogr");
            sw.WriteLine(("\tCONNECTION  \"" + (shpFile + "\"")));
            sw.WriteLine("\tTYPE\t\tLINE");
            sw.WriteLine("\tSTATUS\t\tON");
            sw.WriteLine("\tCLASS");
            sw.WriteLine("\t  STYLE");
            sw.WriteLine(("\t\tCOLOR\t" + (fgColor + "")));
            sw.WriteLine(("\t\tWIDTH\t" + (width + "")));
            sw.WriteLine("\t\tANTIALIAS\ttrue");
            sw.WriteLine("\t  END");
            sw.WriteLine("\tEND");
            sw.WriteLine("END");
            // ^ AGGIUNTA GRIGLIA
            if (makeGrid) {
                sw.WriteLine("LAYER");
                sw.WriteLine("\tNAME\t\"GRID\"");
                sw.WriteLine("\tTYPE\tLINE");
                sw.WriteLine("\tSTATUS\tON");
                sw.WriteLine("\tCLASS");
                sw.WriteLine("\t  COLOR\t 0 0 0");
                sw.WriteLine("\t  LABEL");
                sw.WriteLine("\t\tCOLOR  0 0 0");
                sw.WriteLine("\t\tSIZE small");
                sw.WriteLine("\t\tPOSITION uc");
                sw.WriteLine("\t\tBUFFER 0");
                sw.WriteLine("\t  END");
                sw.WriteLine("\tEND");
                sw.WriteLine("\tGRID");
                sw.WriteLine("\t  LABELFORMAT \"%.0lf\"");
                sw.WriteLine("\tEND");
                sw.WriteLine("END");
            }

            // chiude MAP
            sw.WriteLine("END");
        }

        // salvataggio immagine RAW da map
        createImageFromMapFile(fileMap, false);
        System.IO.File.Delete(fileMap);
        // salva a stento su param di uscita * sposta file pezza
        if (!System.IO.File.Exists(fileJPGout)) {
            System.IO.File.Copy(fileJPG, fileJPGout);
        }

        if (!System.IO.File.Exists(fileJGWout)) {
            System.IO.File.Copy(fileJGW, fileJGWout);
        }
    }
    private static void Main(string[] args) {
        // Setting the working directory to the executable's folder makes relative paths resolve
        // there.
        System.Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        int argc = args.Length;
        if (argc == 0) {
            System.Console.WriteLine("EldaLia: nessun argomento passato.  Serve almeno un nome funzione.");
            System.Environment.Exit(1);
        }
        string nomefunz = args[0];
        // lettura cmd
        try {
            System.Console.WriteLine("--------------------------------------------------------");
            System.Console.WriteLine(("MapServer_version = " + OSGeo.MapServer.mapscript.MS_VERSION));
            System.Console.WriteLine(("GDAL_OGR_version  = " + OSGeo.GDAL.Gdal.VersionInfo("--version")));
            System.Console.WriteLine("--------------------------------------------------------");
            // Drivers must be registered before any Ogr.Open or GetDriverByName call in the
            // functions below.
            OSGeo.GDAL.Gdal.AllRegister();
            OSGeo.OGR.Ogr.RegisterAll();
            if ((nomefunz == "FUNC$TESTMAP")) {
                // Too few arguments only prints a message and returns normally, with no exit code
                // 1.
                if ((argc < 2)) {
                    System.Console.WriteLine("FUNC$TESTMAP : mancano argomenti.");
                }
                else if ((argc == 2)) {
                    // processa mapfile
                    createImageFromMapFile(args[1], false);
                }
                else {
                    // bool.Parse accepts "true" or "false" in any case. Other text throws, which
                    // is caught below and exits with code 1.
                    createImageFromMapFile(args[1], bool.Parse(args[2]));
                }
            }
            else if ((nomefunz == "FUNC$PROCFOLDERMAPS")) {
                if ((argc < 2)) {
                    System.Console.WriteLine("FUNC$PROCFOLDERMAPS : mancano argomenti.");
                }
                else {
                    processFolderMapFiles(args[1]);
                }
            }
            else if ((nomefunz == "FUNC$RASTBYCOLORATTR")) {
                if ((argc < 2)) {
                    System.Console.WriteLine("FUNC$RASTBYCOLORATTR : mancano argomenti.");
                }
                else {
                    rasterizeLineSHPByColorAttribute(args[1]);
                }
            }
            else if ((nomefunz == "FUNC$GRIDPLANIMETRY")) {
                if ((argc < 8)) {
                    System.Console.WriteLine("FUNC$GRIDPLANIMETRY : mancano argomenti.");
                }
                else {
                    // Argument order: output jpg, shapefile, line width, foreground colour,
                    // background colour, grid flag, resolution level.
                    rasterizeLineSHPAndDrawCoordinateGrid(args[1], args[2], int.Parse(args[3]), args[4], args[5], bool.Parse(args[6]), int.Parse(args[7]));
                }
            }
            else {
                // An unknown function name ends up in the catch below, which prints the message
                // and exits with code 1.
                throw new System.ApplicationException("argomento nome funzione non valido");
            }
        }
        catch (System.Exception e) {
            System.Console.WriteLine(("EldaLia exception : \n" + e.Message));
            System.Environment.Exit(1);
        }
    }
}
