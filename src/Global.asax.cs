using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace DMS
{
    public class Global : System.Web.HttpApplication
    {

        void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
            AuthConfig.RegisterOpenAuth();
        }

        void Application_End(object sender, EventArgs e)
        {
            //  Code that runs on application shutdown

        }

        void Application_Error(object sender, EventArgs e)
        {
            // Code that runs when an unhandled error occurs

        }

       

        /// <summary>
        /// Clears the per-user delivery instruction table, account lookup and add counter so every
        /// new session starts with no collected instructions.
        /// </summary>
        public void Session_OnStart()  //first create 
        {
            Session["DI"] = null;
            Session["Ac"] = null;
            Session["DICount"] = null;


        }

        /// <summary>
        /// Session_OnEnd fires only with in-process session state, so these clears do not run with
        /// other session modes.
        /// </summary>
        public void Session_OnEnd() //last expired or logout
        {
            Session["DI"] = null;
            Session["Ac"] = null;
            Session["DICount"] = null;
        }

       
    }
}
