// Stand-in for CLIWrappers, the managed face of the native 3D engine (3D RTE), which can't be
// had: only the members the managed parts call, each doing the plainest thing that lets them run.
// Licence members always answer "not licensed".
using System.Globalization;
using System.IO;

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

    /// <summary>
    /// What the engine knows of a scene's model. The stand-in reads it from two files in the
    /// model path: extent.txt, four numbers "minX minY maxX maxY" in scene coordinates, and
    /// overview.jpg, the scene's overview picture.
    /// </summary>
    public static class SceneUtils
    {
        public static void GetSceneExtension(string modelFile, ref double minX, ref double maxX, ref double minY, ref double maxY)
        {
            string[] numbers = File.ReadAllText(Path.Combine(modelFile, "extent.txt")).Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
            minX = double.Parse(numbers[0], CultureInfo.InvariantCulture);
            minY = double.Parse(numbers[1], CultureInfo.InvariantCulture);
            maxX = double.Parse(numbers[2], CultureInfo.InvariantCulture);
            maxY = double.Parse(numbers[3], CultureInfo.InvariantCulture);
        }

        public static string GetGlobalGridImage(string modelFile)
        {
            return Path.Combine(modelFile, "overview.jpg");
        }
    }

    /// <summary>
    /// The engine's main window.
    /// </summary>
    public static class MainFrame
    {
        /// <summary>
        /// The engine asked an outside geocoding service for a place; the stand-in understands
        /// only coordinates typed as two numbers ("x y" or "x, y"), taken as scene (UTM)
        /// coordinates.
        /// </summary>
        public static bool GetGoogleMapsCoordsUTM(string text, ref double x, ref double y, ref bool isUTM)
        {
            string[] numbers = text.Split(new[] { ' ', ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            double a, b;
            if (numbers.Length != 2
                || !double.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                || !double.TryParse(numbers[1], NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                return false;
            x = a;
            y = b;
            isUTM = true;
            return true;
        }
    }
}
