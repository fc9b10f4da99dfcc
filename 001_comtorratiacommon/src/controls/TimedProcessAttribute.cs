using System;

namespace com.torratia.common.controls
{
    /// <summary>
    /// Marks a plug-in type whose assembly runs as a timed process. PlugInHelper.InstallPlugin
    /// looks for it on the first type of each installed assembly and hands it to Processworker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TimedProcessAttribute : Attribute
    {
    }
}
