// Stand-in for TheNextFlow's native popups plug-in: prints the alert instead of showing it.
using System;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string ok, Action onOk)
        {
            Console.WriteLine("Alert: " + title + " " + message + " [" + ok + "]");
        }
    }
}
