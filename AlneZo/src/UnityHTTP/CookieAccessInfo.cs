namespace UnityHTTP
{
    /**
     * This class defines where each cookie can be accessed from.
     */
    public class CookieAccessInfo
    {
        /**
         * This is the domain for the cookie.  Example: google.com
         */
        public string domain;
        /**
         * This is the path for the cookie.  Example "/search"
         */
        public string path;
        /**
         * This flags if the cookie is only accessible over HTTPS (secure)
         */
        public bool secure;
        /**
         * This flags if the cookie can be accessed from a script (aka javascript)
         */
        public bool scriptAccessible = true;

        /**
         * Create an instance that explains how to access the cookie
         */
        public CookieAccessInfo(string domain, string path) {
            // secure stays false and scriptAccessible stays true unless a longer overload sets
            // them.
            this.domain = domain;
            this.path = path;
        }
        /**
         * Create an instance that explains how to access the cookie
         */
        public CookieAccessInfo(string domain, string path, bool secure) {
            // scriptAccessible keeps its default of true.
            this.domain = domain;
            this.path = path;
            this.secure = secure;
        }
        /**
         * Create an instance that explains how to access the cookie
         */
        public CookieAccessInfo(string domain, string path, bool secure, bool scriptAccessible) {
            this.domain = domain;
            this.path = path;
            this.secure = secure;
            this.scriptAccessible = scriptAccessible;
        }
        
        /// <summary>
        /// Copies domain, path and both flags from an existing cookie, so the two describe the same
        /// access rules.
        /// </summary>
        public CookieAccessInfo (Cookie cookie) {
            this.domain = cookie.domain;
            this.path = cookie.path;
            this.secure = cookie.secure;
            this.scriptAccessible = cookie.scriptAccessible;
        }
    }
}
