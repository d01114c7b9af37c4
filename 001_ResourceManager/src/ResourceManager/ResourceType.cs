/*
 * Names resource kinds; an unset ResourceType defaults to Raster, value zero.
 */
#region Using Directives


#endregion

namespace ResourceManager {
   public enum ResourceType {
      Raster,
      Vector,
      Model,
      GlobalGrid,
      Image,
   }
}
