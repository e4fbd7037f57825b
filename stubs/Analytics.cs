// Stand-in for the Flurry analytics plug-in (namespace Analytics): a plain replacement that sends
// nothing and prints the session start.
using System;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
    }

    public class MonoSingleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void SetLogLevel(LogLevel level) { }

        public void StartSession(string iosApiKey, string androidApiKey) { Console.WriteLine("analytics: session started"); }
    }
}
