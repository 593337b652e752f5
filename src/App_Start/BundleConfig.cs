using System.Web.Optimization;

namespace DMS
{
    public class BundleConfig
    {
        /// <summary>The pages load no script or style bundle, so there is nothing to register.</summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
        }
    }
}
