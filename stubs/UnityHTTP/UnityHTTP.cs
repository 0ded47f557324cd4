// Stand-in for the UnityHTTP library's logger interface and cookie (UnityHTTP.ILogger, Cookie).
namespace UnityHTTP
{
    public interface ILogger
    {
        void Log(string msg);
        void LogError(string msg);
        void LogException(System.Exception e);
        void LogWarning(string msg);
    }

    public class Cookie
    {
        public string domain;
        public string path = "/";
        public bool secure;
        public bool scriptAccessible = true;
    }
}
