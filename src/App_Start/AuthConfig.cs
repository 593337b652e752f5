namespace DMS
{
    public static class AuthConfig
    {
        /// <summary>The site has no sign-in, so no external login provider is registered.</summary>
        public static void RegisterOpenAuth()
        {
        }
    }
}
