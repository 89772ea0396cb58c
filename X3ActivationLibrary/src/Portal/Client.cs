/*
 * Talks to an activation portal over HTTP form POSTs: it normalizes a portal address, checks that
 * the server answers as a portal, logs in, and then runs account and portal-name actions. Every
 * request goes through WebPost, which returns a parsed PortalResult or null, and each public
 * method reports failure by returning false and leaving a message in FailInfo. Login must succeed
 * first, because it stores the web address, the hashed password and the verified flag that later
 * actions send or check. After each change the portal is queried again, so the cached name and
 * account list follow the server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;
using System.Collections.Specialized;

using X3ActivationLibrary.Portal.Types;

namespace X3ActivationLibrary.Portal
{
    public class Client
    {

        /// <summary>
        /// Reported through ClientVersion; no request here sends it to the portal.
        /// </summary>
        private static readonly string VERSION = "1.00";

        public Account Account
        {
            get { return mAccount; }
        }

        public bool IsLoggedIn
        {
            // Login state is just the stored account's Verified flag, which Login sets only after
            // the portal accepts the credentials.
            get { return mAccount.Verified; }
        }

        public string WebAddress
        {
            get { return mWebAddress; }
        }

        public string FailInfo
        {
            get { return mFailInfo; }
        }

        public static string ClientVersion
        {
            get { return VERSION; }
        }

        public string PortalVersion
        {
            get { return mPortalVersion; }
        }

        public string PortalName
        {
            get { return mPortalName; }
        }

        public ReadOnlyCollection<Account> AccountList
        {
            // The wrapper is read-only but follows the live list, so it changes whenever a later
            // action reloads the accounts.
            get { return mAccountList.AsReadOnly(); }
        }

        public static bool CheckInternet()
        {
            try
            {
                // Any exception from resolving this fixed host name counts as no connectivity;
                // only name resolution is tried, and no connection is opened.
                System.Net.Dns.GetHostEntry("microsoft.com");
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool VerifyPortalURL(string pWebAddress)
        {
            // Formatting first means the host check and the POST below both use the
            // scheme-prefixed address that ends in index.php.
            pWebAddress = FormatPortalAddress(pWebAddress);
            if (pWebAddress == null)
            {
                mFailInfo = "Failed to Format Web Address.";
                return false;
            }

            Uri webAddress = null;
            try
            {
                webAddress = new Uri(pWebAddress);
            }
            catch
            {
                mFailInfo = "Invalid URI Syntax.";
                return false;
            }

            // Unknown means the host is neither a valid DNS name nor an IP address.
            if (Uri.CheckHostName(webAddress.Host) == UriHostNameType.Unknown)
            {
                mFailInfo = "Host Name Invalid.";
                return false;
            }

            try
            {
                // Resolving the host here keeps a name-lookup failure apart from an unreachable
                // server, which shows up later as a web error.
                System.Net.Dns.GetHostEntry(webAddress.Host);
            }
            catch
            {
                mFailInfo = "Unable to Resolve Host.";
                return false;
            }

            WebClient client = new WebClient();

            NameValueCollection nv = new NameValueCollection();
            // The server is accepted as a portal only if it answers this action with the body OK,
            // compared case-insensitively after ASCII decoding.
            nv.Add("action", "isactivationportal");

            try
            {
                byte[] result = client.UploadValues(pWebAddress, "POST", nv);
                ASCIIEncoding encoding = new ASCIIEncoding();
                string response = encoding.GetString(result);

                if (response.ToUpper() == "OK")
                {
                    mFailInfo = "OK";
                    return true;
                }

                mFailInfo = "Not an Activation Portal.";
                return false;
            }
            catch (WebException e)
            {
                // The message of a WebException, such as an HTTP error status, goes into FailInfo;
                // any other exception is reported as No Response.
                mFailInfo = String.Format("Web Error: {0}.", e.Message);
                return false;
            }
            catch
            {
                mFailInfo = "No Response.";
                return false;
            }

        }

        private string FormatPortalAddress(string pWebAddress)
        {
            if (!pWebAddress.StartsWith("http://", true, new System.Globalization.CultureInfo("en-US")) && !pWebAddress.StartsWith("https://", true, new System.Globalization.CultureInfo("en-US")))
            {
                pWebAddress = pWebAddress.Insert(0, "http://");
            }

            Uri webAddress = null;

            try
            {
                webAddress = new Uri(pWebAddress);
            }
            catch
            {
                return null;
            }

            if (!webAddress.IsFile)
            {
                pWebAddress = pWebAddress.TrimEnd(new char[] { '/' });
                if (!pWebAddress.EndsWith("/index.php", true, new System.Globalization.CultureInfo("en-US")))
                {
                    pWebAddress += "/index.php";
                }
            }
            else if (!pWebAddress.EndsWith("/index.php", true, new System.Globalization.CultureInfo("en-US")))
            {
                // For a file URI, the last path segment is replaced by index.php.
                pWebAddress = pWebAddress.Remove(pWebAddress.LastIndexOf('/'));
                pWebAddress += "/index.php";
            }

            return pWebAddress;
        }

        public bool Login(string pUser, string pPassword, string pWebAddress)
        {
            // Any previous session is ended first, which clears the cached account list, portal
            // name and version.
            if (IsLoggedIn)
            {
                Logout();
            }

            pWebAddress = FormatPortalAddress(pWebAddress);
            if (pWebAddress == null)
            {
                mFailInfo = "Failed to Format Web Address.";
                return false;
            }

            // VerifyPortalURL formats the address again, which leaves an already formatted address
            // unchanged.
            if (!VerifyPortalURL(pWebAddress))
            {
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "verifyaccount");
            nv.Add("user", pUser);
            // The portal receives the MD5 hex of the password rather than the text; the same hash
            // is stored and sent as the credential for later actions.
            nv.Add("password", Tools.md5(pPassword));

            PortalResult r = WebPost(pWebAddress, nv);

            if (r == null)
            {
                return false;
            }

            // A successful reply must carry at least one result, the account's role; a server
            // message in the first result becomes FailInfo.
            if (!r.OK || r.Results.Count < 1)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = "Failed to Log In.";
                }
                return false;
            }
            // Verified and the address are stored before the follow-up queries, because each of
            // those queries checks IsLoggedIn and posts to WebAddress.
            mAccount.User = pUser;
            mAccount.Password = Tools.md5(pPassword);
            mAccount.Verified = true;

            // Only a first result equal to SUPERADMIN, ignoring case, grants super admin rights;
            // any other value clears them.
            if (r.Results[0].ToLower() == "SUPERADMIN".ToLower())
            {
                mAccount.IsSuperAdmin = true;
            }
            else
            {
                mAccount.IsSuperAdmin = false;
            }

            mWebAddress = pWebAddress;

            // If any follow-up query fails, the session is rolled back with Logout and FailInfo is
            // replaced by a generic message, so the server's own message is lost.
            if (!OnGetPortalVersion())
            {
                Logout();
                mFailInfo = "Failed to get portal version.";
                return false;
            }

            if (!OnGetPortalName())
            {
                Logout();
                mFailInfo = "Failed to get portal name.";
                return false;
            }

            if (!OnGetAccountList())
            {
                Logout();
                mFailInfo = "Failed to get accounts list.";
                return false;
            }

            return true;
        }

        public bool Logout()
        {
            // Returns false when there is no session; mWebAddress is not cleared, so WebAddress
            // still shows the last portal after logout.
            if (!IsLoggedIn)
            {
                return false;
            }

            mAccount.Clear();
            mAccountList.Clear();
            mPortalName = string.Empty;
            mPortalVersion = string.Empty;

            return true;
        }

        public bool ChangePassword(string pNewPassword)
        {
            // There is no login check here; the stored hash is sent as the credential, and the new
            // password is sent as given.
            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "modifypassword");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);
            nv.Add("newpassword", pNewPassword);

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = "Failed to Change Password.";
                }
                return false;
            }

            // The stored hash is replaced after success, so later requests authenticate with the
            // new password.
            Account.Password = Tools.md5(pNewPassword);
            return true;
        }

        /// <summary>
        /// Reads the portal version; the request carries no credentials, but a session is still
        /// required because it posts to the stored WebAddress.
        /// </summary>
        protected bool OnGetPortalVersion()
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "Not logged in.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "version");

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK || r.Results.Count < 1)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = "Failed to get portal version.";
                }

                return false;
            }

            mPortalVersion = r.Results[0];

            return true;
        }

        /// <summary>
        /// Reads the portal name the same way as the version: no credentials, first result kept.
        /// </summary>
        protected bool OnGetPortalName()
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "Not logged in.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "getportalname");

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK || r.Results.Count < 1)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = "Failed to get portal name.";
                }
                return false;
            }

            mPortalName = r.Results[0];

            return true;
        }

        /// <summary>
        /// Rebuilds the cached account list from a flat result list of user-name and flag pairs,
        /// sending the stored credentials.
        /// </summary>
        protected bool OnGetAccountList()
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "Not logged in.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "listaccounts");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = "Failed to get accounts list.";
                }

                return false;
            }
            // The old list is cleared only after a successful reply, so a failed refresh keeps the
            // previous entries.
            mAccountList.Clear();
            // Results come in pairs: for example, the results a, 1, b, 0 give account a as super
            // admin and account b as not; only the exact string 1 sets the flag.
            for (int i = 0; i < r.Results.Count; i += 2)
            {
                Account a = new Account();
                a.User = r.Results[i];
                if (r.Results[i + 1] == "1")
                {
                    a.IsSuperAdmin = true;
                }
                else
                {
                    a.IsSuperAdmin = false;
                }
                // Listed accounts carry no password and are never marked verified; only mAccount
                // represents the logged-in user.
                a.Verified = false;
                a.Password = "";

                mAccountList.Add(a);
            }
            return true;
        }

        public bool SetPortalName(string pPortalName)
        {
            // Both the login and the super admin checks run locally, before anything is sent.
            if (!IsLoggedIn)
            {
                mFailInfo = "You need to log in before changing the portal name.";
                return false;
            }

            if (!Account.IsSuperAdmin)
            {
                mFailInfo = "You need to be a Super Administrator to set the portal name.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "setportalname");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);
            nv.Add("newportalname", pPortalName);

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = String.Format("Failed to set portal name to \"{0}.\"", pPortalName);
                }
                return false;
            }
            // The name is read again after the change; its result is ignored, so this returns true
            // even if that read fails.
            OnGetPortalName();
            return true;
        }

        public bool AccountDelete(string pUserName)
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "You need to log in before deleting accounts.";
                return false;
            }

            if (!Account.IsSuperAdmin)
            {
                mFailInfo = "You need to be a Super Administrator to delete accounts.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "deleteaccount");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);
            nv.Add("modifyuser", pUserName);

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = String.Format("Failed to delete account with the user name \"{0}.\"", pUserName);
                }
                return false;
            }

            // The account list is reloaded so AccountList reflects the deletion; a failed reload
            // still returns true.
            OnGetAccountList();
            return true;
        }

        public bool AccountNew(string pUserName, string pPassword, bool pSuperAdmin)
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "You need to log in before adding new accounts.";
                return false;
            }

            if (!Account.IsSuperAdmin)
            {
                mFailInfo = "You need to be a Super Administrator to add new accounts.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "newaccount");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);
            nv.Add("newuser", pUserName);
            nv.Add("newpassword", pPassword);
            // The flag is sent as 1 or 0.
            nv.Add("issuperadmin", Convert.ToInt32(pSuperAdmin).ToString());

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = String.Format("Failed to create new account with the user name \"{0}.\"", pUserName );
                }
                return false;
            }

            OnGetAccountList();
            return true;
        }

        /// <summary>
        /// Changes another user's super admin flag, with the same local checks and list reload as
        /// AccountNew.
        /// </summary>
        public bool AccountModifySuperAdmin(string pUserName, bool pSuperAdmin)
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "You need to log in before modifying accounts.";
                return false;
            }

            if (!Account.IsSuperAdmin)
            {
                mFailInfo = "You need to be a Super Administrator to modify accounts.";
                return false;
            }

            NameValueCollection nv = new NameValueCollection();
            nv.Add("action", "modifysuperadmin");
            nv.Add("user", Account.User);
            nv.Add("password", Account.Password);
            nv.Add("modifyuser", pUserName);
            nv.Add("issuperadmin", Convert.ToInt32(pSuperAdmin).ToString());

            PortalResult r = WebPost(this.WebAddress, nv);

            if (r == null)
            {
                return false;
            }

            if (!r.OK)
            {
                if (r.Results.Count > 0)
                {
                    mFailInfo = r.Results[0];
                }
                else
                {
                    mFailInfo = String.Format("Failed to modify superadmin for user \"{0}.\"", pUserName);
                }
                return false;
            }

            OnGetAccountList();
            return true;
        }

        /// <summary>
        /// Public entry point for reloading accounts; it sets its own login message before the
        /// internal check runs.
        /// </summary>
        public bool RefreshAccountList()
        {
            if (!IsLoggedIn)
            {
                mFailInfo = "You need to log in before modifying accounts.";
                return false;
            }

            if (!OnGetAccountList())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the values form-encoded in a POST body and decodes the reply as UTF-8 into a
        /// PortalResult; returns null, with FailInfo set, when the request throws or the reply
        /// cannot be parsed, and callers turn that null into a plain false.
        /// </summary>
        private PortalResult WebPost(string pWebAddress, NameValueCollection nv)
        {
            byte[] result = null;

            // The WebClient is disposed once the upload finishes, before the reply is parsed.
            using (WebClient client = new WebClient())
            {
                try
                {
                    result = client.UploadValues(pWebAddress, "POST", nv);
                }
                catch 
                {
                    mFailInfo = "Could not send post data to Portal Address. Could be a bad portal address.";
                    return null;
                }
            }

            UTF8Encoding encoding = new UTF8Encoding();
            string response = encoding.GetString(result);

            PortalResult r = new PortalResult(response);

            if (r.ParseError)
            {
                mFailInfo = "Failed to interpret response from portal address.";
                return null;
            }

            return r;
        }

        /// <summary>
        /// Holds the logged-in user's name, password hash, role and verified flag.
        /// </summary>
        private Account mAccount = new Account();
        private string mWebAddress = "";
        /// <summary>
        /// Last failure message; successful calls other than VerifyPortalURL leave it unchanged, so
        /// read it only after a false return.
        /// </summary>
        private string mFailInfo = "";
        private string mPortalName = "";
        private string mPortalVersion = "";
        /// <summary>
        /// Filled only by OnGetAccountList and exposed read-only through AccountList.
        /// </summary>
        private List<Account> mAccountList = new List<Account>();

    }
}
