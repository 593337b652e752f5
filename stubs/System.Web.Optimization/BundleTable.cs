// Stand-in for Microsoft's System.Web.Optimization, which NuGet here does not serve: only the
// members that Global.Application_Start calls. The site's pages load no bundle.
namespace System.Web.Optimization
{
    public class BundleCollection
    {
    }

    public static class BundleTable
    {
        static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles
        {
            get { return bundles; }
        }
    }
}
