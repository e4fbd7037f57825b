// Stand-in for the Android native plug-in (AndroidNativeUtility, SA.Common.Pattern): there is no device
// here. Its installed packages are a list that the host or a test fills, empty by default, and the
// answer to a check comes through the event, succeeded when the package is in it.
using System;
using System.Collections.Generic;

public class AN_PackageCheckResult
{
    public bool IsSucceeded { get; }
    public AN_PackageCheckResult(bool succeeded) { IsSucceeded = succeeded; }
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static readonly List<string> InstalledPackages = new List<string>();
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

    public void CheckIsPackageInstalled(string packageName)
    {
        OnPackageCheckResult?.Invoke(new AN_PackageCheckResult(InstalledPackages.Contains(packageName)));
    }
}

namespace SA.Common.Pattern
{
    public class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
    }
}
