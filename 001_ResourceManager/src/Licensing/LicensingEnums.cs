/*
 * Declares the internal enums of the licensing code: the features a license can enable, the
 * licensing methods, the product classes, and the codes for license updates, activation and
 * authorization. The assembly attribute lets the assembly named Part014 use these internal types.
 * Each enum is an int under the hood. Where no value is written, members count up by one from zero
 * in the order they are declared.
 */
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Part014")]

namespace Licensing {
   /// <summary>
   /// Every member takes its value from its position, so AVIProducer is 0. The trailing comments
   /// record checkpoints of that count: VectorUpdateViaWeb is 56, PGBag 76, ShowAdvancedTileInfo 88
   /// and TrackViewPOLSupport 111. Inserting or reordering a member changes the number of every
   /// member after it and leaves those checkpoint comments wrong.
   /// </summary>
   internal enum FeatureType {
      AVIProducer,
      CommandLineArguments,
      CopyTargetToClipboard,
      CopyTargetToClipboardExtendedCoord,
      CreateSpatialDBFromSHP,
      DialogTopLeft,
      ExportCSV,
      ExportDWG,
      ExportDXF,
      ExportPOL,
      ExportSHP,
      ForceCrossSize,
      GammaFolderSelection,
      GridEditor,
      HelicopterConfig,
      HelicopterHUD,
      ImportLayersTool,
      KeepTempFiles,
      KeyMap,
      LoadSceneVirtual,
      LockTiles,
      MeteoNRL,
      NavigationHUD,
      NavigationUnderground,
      NoWindowMinSize,
      PlotVectorData,
      PlotSaveConfig,
      ProfileQuota,
      PublicDownloadURL,
      ReportHTML,
      Ruler3D,
      SaveExtendedReport,
      SaveGrid,
      SavePicture,
      ElevationMapConfig,
      SceneInstaller,
      SceneManager,
      SceneOptions,
      SceneSharedAccess,
      SendTargetToWeb,
      ShowSplashScreen,
      SpatialQueryTool,
      SyncMicroStation,
      SyncGoogleEarth,
      SyncNASAWorldWind,
      ToolbarGPS,
      ToolbarMain,
      ToolbarNav,
      ToolbarZenrerix,
      ToolbarUtility,
      ToponymDBUpdate,
      TrackRecord,
      TrackPlayback,
      TreeUpdateViaWeb,
      VectorImportNoSizeLimit,
      VectorUpdate,
      VectorUpdateViaWeb,                           // 56
      ProfileQuotaAdvanced,
      GeorefTable,
      GridEditorPointEdit,
      DragDropActions,
      TrackView,
      DrawGeometryClassic,
      TrackViewUSBImport,
      TrackViewUSBExport,
      ProfileQuotaReduced,
      TrackDraw,
      TrackViewSHPSupport,
      TrackBundle,
      TetraPlayLayers,
      TrackViewSendToWeb,
      LiveTracker,
      OldStyleNavigation,
      TrackViewSaveMultiple,
      KMLNativeOutput,
      TrackViewAreaImportExport,
      PGBag,                                        // 76
      TrackViewChangeWaypointIcon,
      PlotPrintPNG,
      MosaicMaker,
      ShowCrossesInTree,
      ExportCustomMap,
      ExportCustomMapNoLimits,
      ShowRasterContextMenu,
      UpdateElevationIntoElement,
      ExportCustomMapWithElements,
      DynamicModel,
      ShowVectorContextMenu,
      ShowAdvancedTileInfo,                         // 88
      ImportFromExternalSources,
      TrackViewLoadColor,
      TrackViewSaveColor,
      ShowLevelInfoSetting,
      ShowMessageForSHPQuotes,
      RasterImportFile,
      CtrlShiftOnScreen,
      ToolbarObsolete,
      ShowSceneFolder,
      Georef,
      Georef30,
      GeorefPlus,
      RasterGUIProfessional,
      PlotShapefile,
      GPSReceiveSerialPort,
      PickFieldEditing,
      BundleMEOC,
      TrackDrawLine3D,
      PickValueEditing,
      PickExportSHP,
      LiveTracker20,
      LiveTrackerUnlimited,
      TrackViewPOLSupport,                          // 111
      ChangeUserLogo,
      ChangeSceneSplashScreen,
      RasterExportConfigurations,
      ShowCameraHeight,
      ZoomGUI,
      TouchScreenInterface,
      WebVectorDataTest,
      CanOptOutResourcesOnStartup,
      DownloadResources,
      DrawOutsideScene,
      ECWConvertNoLimits,
      NoWindowMaxSize,
      SlaveCameras,
      TestFeatures,
      RemoveGIVPassword,
      WebSocketServer,
      Locations,
      CameraPath,
      GPSRecordData,
      ObsoleteMovingObjects,
      ZenrerixOnly,
      ExportPDFbase,
      VirtualRaster,
      AdvancedSearch,
      UseResultsAsNewConstraint,
      UseVectorLayerAsConstraint,
      VirtualRaster_3DModel,
      VirtualRaster_Slope,
      VirtualRaster_Aspect,
      VirtualRaster_VisibilityMap,
      PickPolygons,
      VirtualRaster_Insolation,
      AdvancedSearchExportSHP,
      WebSocketDeveloper,
      WebSocketOperator,
      BetaOnly,
      UtilityManager,
      UtilityManager_DatasetInfo,
      UtilityManager_SHPMerge,
      UtilityManager_RelativeZ,
      UtilityManager_AreaRasterize,
      UtilityManager_LineRasterize,
      AddYourData,
      VectorImportWFS,
      VirtualRaster_Roughness,
      GIV,
      GIVFull,
      RasterAdvancedColor,
      AdvancedSearchAddSHP,
      AdvancedSearchAddWFS,
      VirtualRaster_FloodMap,
      DamFlood,
      DroneGeoref,
      VirtualRasterExport,
      ShareYourData,
      WebSocketServerLicense,
      RasterExportSettings,
      GoogleMapsURL,
      RasterImportFolder,
      RasterAnalysis,
      RasterExportAsImage,
      /// <summary>
      /// Latest is the final member, so its value is 173, one above RasterExportAsImage at 172. Any
      /// member appended after it would take 174.
      /// </summary>
      Latest,
   }

   /// <summary>
   /// NoLicense is 0, so an unset LicenseMethod field reads as NoLicense.
   /// </summary>
   internal enum LicenseMethod {
      NoLicense,
      HardestKey,
      SoftwareKey,
   }

   /// <summary>
   /// Members run from Reader at 0 to Unsupported at 14. An unset ProductClass reads as Reader.
   /// </summary>
   internal enum ProductClass {
      Reader,
      Educational,
      Helicopter,
      Modeller,
      Mono,
      Navigation,
      Net,
	  Zenrerix,
      Director,
      ViewFull,
      ViewLight,
      Beta,
      ControlStation,
      Start,
      Unsupported,
   }

   /// <summary>
   /// RevokedLicense is 0, so an UpdateResult that was never assigned reads as RevokedLicense, not
   /// as a neutral value.
   /// </summary>
   internal enum UpdateResult {
      RevokedLicense,
      UpdatedDateLimit,
      DeactivatedLicense,
      LicenseNotFound,
   }

   /// <summary>
   /// Ok and OkNeedsManualOperations take 0 and 1 implicitly, and the explicit values continue from
   /// 2 to 7. The whole range is contiguous, and only the first two codes are successes.
   /// </summary>
   internal enum ActivationError {
      Ok,
      OkNeedsManualOperations,
      NoRemainingActivations = 2,
      InvalidLicenseStatus = 3,
      InvalidActivationData = 4,
      NoRemainingDeactivations = 5,
      DeactivatedInstallation = 6,
      InvalidInstallationID = 7,
   }

   /// <summary>
   /// The values are written out from 0 to 3, so AuthorizationOk is also the default.
   /// </summary>
   internal enum AuthorizationStatus {
      AuthorizationOk = 0,
      isNotAutorized = 1,
      isExpired = 2,
      requiresOlderVersion = 3
   }
}
