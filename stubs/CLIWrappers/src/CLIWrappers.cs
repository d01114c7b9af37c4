// Stand-in for CLIWrappers, the managed face of the native 3D engine (3D RTE), which can't be
// had: only the members the managed parts call, each doing the plainest thing that lets them run.
// Licence members always answer "not licensed".
namespace CLIWrappers
{
    /// <summary>
    /// The scene the engine has open.
    /// </summary>
    public static class SceneI
    {
        private static string s_scenePath = "";

        public static string GetScenePath()
        {
            return s_scenePath;
        }

        public static void SetScenePath(string path)
        {
            s_scenePath = path;
        }
    }

    /// <summary>
    /// The engine's registry of the running scene.
    /// </summary>
    public static class Registry
    {
        private static string s_sceneHash = "";

        public static void SetSceneHash(string hash)
        {
            s_sceneHash = hash;
        }
    }

    /// <summary>
    /// Licence queries: no product is licensed here.
    /// </summary>
    public static class Product
    {
        /// <summary>
        /// The value of Licensing.ProductClass.Unsupported: no licensed product.
        /// </summary>
        public const int Unsupported = 14;

        public static int GetProductClass()
        {
            return Unsupported;
        }

        public static bool IsEnabled(int softwareId)
        {
            return false;
        }
    }

    public static class Plugin
    {
        /// <summary>
        /// No plug-in is activated, so there is no activation code.
        /// </summary>
        public static string GetActivationCode1(int softwareId)
        {
            return "";
        }
    }
}
