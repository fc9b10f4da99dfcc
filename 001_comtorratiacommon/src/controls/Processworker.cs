using System;
using System.IO;
using System.Reflection;
using System.Xml;
using com.torratia.common.Properties;

namespace com.torratia.common.controls
{
    /// <summary>
    /// Registers the timed processes of installed plug-ins: each gets a TimedProcessInformation
    /// file beside its assembly, listed in Settings.InstalledPlugInsByMicroTimeStamp (the list
    /// PlugInHelper reads back when it uninstalls or restarts).
    /// </summary>
    internal static class Processworker
    {
        public static void SetupWithTimedProcessInfo(TimedProcessAttribute timedProcessAttribute, Assembly assembly)
        {
            String fileName = Path.Combine(Path.GetDirectoryName(assembly.Location), assembly.GetName().Name + ".timedprocess.xml");
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml("<TimedProcessInformation><Assemblies /></TimedProcessInformation>");
            XmlElement element = xmlDocument.CreateElement("Assembly");
            element.AppendChild(xmlDocument.CreateTextNode(assembly.Location));
            xmlDocument.DocumentElement.FirstChild.AppendChild(element);
            xmlDocument.Save(fileName);
            if (!Settings.Default.InstalledPlugInsByMicroTimeStamp.Contains(fileName))
            {
                Settings.Default.InstalledPlugInsByMicroTimeStamp.Add(fileName);
            }
        }
    }
}
