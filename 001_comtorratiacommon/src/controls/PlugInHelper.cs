/*
 * Installs, tracks and removes plug-in packages. InstallPlugin unzips a package into a new folder,
 * registers that folder in the settings plug-in list, loads each dll, passes its timed-process
 * attributes on, and writes an installer.xml manifest for each plug-in assembly. UnInstallPlugin
 * reverses this using the manifests, the timed-process entries in settings and a folder delete.
 * Removals that fail because files are locked are appended to .instruct files, and
 * PerformRestartActions replays them on the next start. The shared state is the two
 * Settings.Default string lists (saved after changes), the manifests in PlugInFolderPath and the
 * timed-process XML files named in settings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;
using System.IO.Compression;
using com.torratia.common.Properties;
using com.torratia.logginghandler;
using com.torratia.emaillistener;
using com.torratia.emaillibrary;

namespace com.torratia.common.controls
{
    public class PlugInHelper
    {
        /// <summary>
        /// Finishes the removals UnInstallPlugin could not do while the plug-ins were loaded: each
        /// ZipHelper.GetTempPath(clientID)\&lt;assembly&gt;.instruct file lists the paths still to
        /// delete. Returns true when there was pending work; errorMessage then lists what still
        /// could not be removed ("" when all of it was done).
        /// </summary>
        public static bool PerformRestartActions(String clientID, out String errorMessage)
        {
            bool monitoredListFailed = false;
            bool actionsPerformed = false;
            errorMessage = "";
            // The returned list is discarded; the call matters for its side effects. A
            // timed-process file named in settings but missing is created empty, and an unreadable
            // one sets listError and is logged.
            GetMonitoredAssemblies(null, out String listError);
            if (listError.Length > 0)
            {
                monitoredListFailed = true;
            }
            foreach (String instructFile in Directory.GetFiles(ZipHelper.GetTempPath(clientID), "*.instruct"))
            {
                // Any .instruct file counts as pending work, even when every path in it turns out
                // to be removed already.
                actionsPerformed = true;
                String failed = "";
                foreach (String path in File.ReadAllLines(instructFile))
                {
                    if (!RemovePath(path, out String removeError))
                    {
                        // Failed paths are joined with "\r" and turned into Environment.NewLine
                        // when the file is rewritten, so the file keeps one path per line. For
                        // example, if a file lists a and b and only b is still locked, it is
                        // rewritten to hold just b.
                        failed += path + "\r";
                        errorMessage += removeError + "\r";
                    }
                }
                if (failed.Length == 0)
                {
                    // With nothing left to remove, the file is deleted so the next start finds no
                    // work for this name.
                    File.Delete(instructFile);
                }
                else
                {
                    File.WriteAllText(instructFile, failed.Replace("\r", Environment.NewLine));
                }
            }
            if (monitoredListFailed)
            {
                errorMessage += "Issues restarting (See logs for details)";
            }
            // True also when only the monitored list failed, so the caller sees the appended
            // message even without any .instruct files.
            return actionsPerformed || monitoredListFailed;
        }

        /// <summary>
        /// The number of installed plug-in packages: the registered install folders still on disk.
        /// </summary>
        public static int NumberOfPlugs
        {
            get
            {
                int count = 0;
                // Registered folders that no longer exist on disk are not counted.
                foreach (String plugInPath in Settings.Default.ListOfPromoterEmailPlugins)
                {
                    if (Directory.Exists(plugInPath))
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public static bool UnInstallAllPlugins(String clientID, out bool pendingRestart, out String errorMessage)
        {
            bool allUninstalled = true;
            errorMessage = "";
            pendingRestart = false;
            String[] plugInPaths = new String[Settings.Default.ListOfPromoterEmailPlugins.Count];
            // The list is copied first because UnInstallPlugin removes entries from the settings
            // collection, which would break an enumeration over the live collection.
            Settings.Default.ListOfPromoterEmailPlugins.CopyTo(plugInPaths, 0);
            foreach (String plugInPath in plugInPaths)
            {
                // Each registered folder is attempted even after a failure. For a folder path,
                // UnInstallPlugin returns true even when the delete fails, so such failures show
                // up through pendingRestart and errorMessage.
                if (!UnInstallPlugin(plugInPath, clientID, out bool restartPending, out String plugInError))
                {
                    allUninstalled = false;
                }
                if (restartPending)
                {
                    pendingRestart = true;
                }
                if (plugInError != null && plugInError.Length > 0)
                {
                    errorMessage += plugInError + " ";
                }
            }
            return allUninstalled;
        }

        /// <summary>
        /// plugInPath is either an install folder (UnInstallAllPlugins) or a plug-in assembly's
        /// &lt;assembly&gt;.installer.xml in ExtensionHandlerBase.PlugInFolderPath (the Extensions
        /// window). For an installer.xml only that assembly is removed; its install folder goes
        /// with it once no other installed plug-in assembly is left in it. Returns false when the
        /// plug-in is not installed; removals that fail are queued for PerformRestartActions and
        /// reported through pendingRestart. A missing folder still clears the plugin from settings.
        /// </summary>
        public static bool UnInstallPlugin(String plugInPath, String clientID, out bool pendingRestart, out String errorMessage)
        {
            pendingRestart = false;
            errorMessage = "";
            // By default the .instruct file is named after the folder's last segment, the
            // tick-count name InstallPlugin gave it.
            String queueName = Path.GetFileName(plugInPath);
            // The suffix test ignores case, so ".INSTALLER.XML" also takes the single-assembly
            // branch.
            if (plugInPath.EndsWith(INSTALLER_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                if (!File.Exists(plugInPath))
                {
                    errorMessage = "Plug-in is not installed: " + plugInPath;
                    return false;
                }
                XmlDocument installerXml = new XmlDocument();
                installerXml.Load(plugInPath);
                String assemblyName = installerXml.DocumentElement["Assembly"].InnerText;
                String installFolder = installerXml.DocumentElement["InstallFolder"].InnerText;
                // The manifest is deleted before the lookup below, so this assembly's own manifest
                // is not counted. A count above zero means another plug-in assembly of the same
                // folder still has a manifest.
                File.Delete(plugInPath);
                // For example, with A.dll and B.dll both plug-ins in one folder, removing A's
                // manifest deletes only A.dll. Removing B's manifest later finds none left and
                // goes on to remove the whole folder.
                if (GetInstallerFiles(installFolder).Count > 0)
                {
                    // Other plug-in assemblies of the same package stay installed.
                    String assemblyFile = installerXml.DocumentElement["File"].InnerText;
                    if (!RemovePath(assemblyFile, out String removeError))
                    {
                        errorMessage += removeError + " ";
                        // The queue file is named after the assembly, so each assembly gets its
                        // own list of pending paths.
                        QueueRestartAction(clientID, assemblyName, assemblyFile);
                        pendingRestart = true;
                    }
                    // The folder stays registered in settings because the rest of the package is
                    // still installed.
                    return true;
                }
                // The code from here on works on the whole install folder, and any restart action
                // is queued under the assembly's name.
                plugInPath = installFolder;
                queueName = assemblyName;
            }
            // This removes every manifest still pointing at the folder. When the code arrives from
            // the installer.xml branch, none are left.
            foreach (String installerFile in GetInstallerFiles(plugInPath))
            {
                File.Delete(installerFile);
            }
            // Only top-level dlls are examined. InstallPlugin copies every dll of a package flat
            // into this folder.
            String[] files = Directory.Exists(plugInPath) ? Directory.GetFiles(plugInPath, "*.dll") : new String[0];
            foreach (String dllPath in files)
            {
                String name = AssemblyName.GetAssemblyName(dllPath).Name;
                // The entries are copied to an array because matching entries are removed from the
                // collection inside the loop.
                String[] entries = new String[Settings.Default.InstalledPlugInsByMicroTimeStamp.Count];
                Settings.Default.InstalledPlugInsByMicroTimeStamp.CopyTo(entries, 0);
                foreach (String entry in entries)
                {
                    // An entry whose file is missing is created empty by the loader and matches
                    // nothing; an unreadable entry returns null and is skipped. An entry is
                    // removed when any of its Assembly paths has this assembly's name, compared
                    // without case or extension.
                    XmlDocument timedProcessXml = LoadTimedProcessDocument(entry, out _);
                    if (timedProcessXml != null && ContainsAssembly(timedProcessXml, name, out _))
                    {
                        try
                        {
                            // Only the settings entry is removed; the timed-process XML file
                            // itself stays on disk.
                            Settings.Default.InstalledPlugInsByMicroTimeStamp.Remove(entry);
                        }
                        catch (Exception ex)
                        {
                            errorMessage += "Removal of Setting Entry Failed: " + name + " " + ex.Message + " ";
                        }
                    }
                }
            }
            if (Directory.Exists(plugInPath))
            {
                try
                {
                    // The recursive delete fails while any dll in the folder is still loaded by
                    // this process, since Assembly.LoadFrom keeps the file open. That failure is
                    // what sends the folder to the restart queue.
                    Directory.Delete(plugInPath, true);
                }
                catch (Exception ex)
                {
                    errorMessage += "Removal of Plugin failed:" + ex.Message + " ";
                    // The folder path itself is queued, and RemovePath deletes it recursively on
                    // the next start.
                    QueueRestartAction(clientID, queueName, plugInPath);
                    pendingRestart = true;
                }
            }
            // The folder is unregistered even when its delete was only queued. Contains is an
            // exact string match, unlike GetInstallerFiles, which ignores case and trailing
            // separators.
            if (Settings.Default.ListOfPromoterEmailPlugins.Contains(plugInPath))
            {
                Settings.Default.ListOfPromoterEmailPlugins.Remove(plugInPath);
            }
            // The save persists both settings lists changed above.
            Settings.Default.Save();
            return true;
        }

        /// <summary>
        /// Collects the distinct assembly names, without extension, from every Assembly element of
        /// every timed-process file listed in settings. A file that cannot be loaded is logged and
        /// skipped while the rest are still read. An exception during the scan, such as from an
        /// Assembly element with no child node, ends it, and the names gathered so far are returned
        /// with errorMessage set.
        /// </summary>
        private static List<String> GetMonitoredAssemblies(Object state, out String errorMessage)
        {
            errorMessage = "";
            List<String> list = new List<String>();
            try
            {
                foreach (String entry in Settings.Default.InstalledPlugInsByMicroTimeStamp)
                {
                    XmlDocument timedProcessXml = LoadTimedProcessDocument(entry, out String loadError);
                    if (timedProcessXml == null)
                    {
                        errorMessage = "Failed to refresh Monitored Assembly List";
                        Log.AddAnnouncement("Failed to refresh Monitored Assembly List", entry + "\r\n" + loadError);
                        continue;
                    }
                    foreach (XmlNode node in timedProcessXml.GetElementsByTagName("Assembly"))
                    {
                        // For example, "C:\P\Foo.Bar.dll" becomes "Foo.Bar".
                        String item = Path.GetFileNameWithoutExtension(node.FirstChild.Value);
                        if (!list.Contains(item))
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = "Failed to refresh Monitored Assembly List";
                // The logged annotation records how many timed-process entries were registered and
                // the full exception text.
                String annotation = "Failed to refresh Monitored Assembly List\r\nPlugins Installed: " + Settings.Default.InstalledPlugInsByMicroTimeStamp.Count.ToString() + "\r\n" + ex.ToString();
                Log.AddAnnouncement("Failed to refresh Monitored Assembly List", annotation);
            }
            return list;
        }

        /// <summary>
        /// Each install goes into a new folder under CommonApplicationData\&lt;clientID&gt; (the
        /// product name) named by the current tick count, so repeated installs of the same plugin
        /// never overwrite each other. plugIn is a .eftp package: a zip of plug-in assemblies and
        /// the dlls they need. Every assembly carrying a [PlugIn] type gets its
        /// &lt;assembly&gt;.installer.xml in ExtensionHandlerBase.PlugInFolderPath.
        /// </summary>
        public static bool InstallPlugin(String plugIn, String clientID, out bool pendingRestart, out String errorMessage)
        {
            pendingRestart = false;
            String pluginRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), clientID);
            // For example, with clientID X and CommonApplicationData C:\ProgramData, the package
            // goes to C:\ProgramData\X\<current ticks>.
            String destinationDirectory = Path.Combine(pluginRoot, DateTime.Now.Ticks.ToString());
            // A random temp folder keeps concurrent extractions apart; it is deleted once the dlls
            // are copied.
            String packageDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                ZipFile.ExtractToDirectory(plugIn, packageDirectory);
            }
            catch (Exception ex)
            {
                // If extraction fails, the method returns before any install folder is created or
                // registered.
                errorMessage = "Unable to read plug-in package " + plugIn + ": " + ex.Message;
                return false;
            }
            Directory.CreateDirectory(destinationDirectory);
            // The folder is registered before the copies, so a partly copied package can still be
            // found and uninstalled. The settings are saved only at the end.
            Settings.Default.ListOfPromoterEmailPlugins.Add(destinationDirectory);
            // Dlls from every subfolder are copied flat by file name with overwrite on. Two dlls
            // with the same name in different subfolders therefore leave only the last one copied.
            String[] files = Directory.GetFiles(packageDirectory, "*.dll", SearchOption.AllDirectories);
            errorMessage = "";
            bool result = true;
            foreach (String fileName in files)
            {
                String newDestinationPath = Path.Combine(destinationDirectory, Path.GetFileName(fileName));
                try
                {
                    File.Copy(fileName, newDestinationPath, true);
                }
                catch (Exception ex)
                {
                    errorMessage += "Copy to Plugin Directoy Failed:" + Path.GetFileName(fileName) + "\r\n" + ex.Message + " ";
                    // A failed copy flags a pending restart but does not make the method return
                    // false.
                    pendingRestart = true;
                }
            }
            Directory.Delete(packageDirectory, true);
            // Loading from the install folder ties that copy of each dll to the process, which is
            // why uninstalling later can need a restart.
            foreach (String dllPath in Directory.GetFiles(destinationDirectory, "*.dll"))
            {
                Assembly assembly;
                Type[] types;
                try
                {
                    assembly = Assembly.LoadFrom(dllPath);
                    // GetTypes throws when a dependency cannot be resolved. The general catch
                    // records that case and makes the result false.
                    types = assembly.GetTypes();
                }
                catch (BadImageFormatException)
                {
                    // A native dll shipped with the plug-ins: nothing to register.
                    continue;
                }
                catch (Exception ex)
                {
                    errorMessage += "Loading of Plugin failed:" + Path.GetFileName(dllPath) + "\r\n" + ex.Message + " ";
                    result = false;
                    continue;
                }
                // Only the first type returned by GetTypes is checked for TimedProcessAttribute.
                // Each such attribute is passed with its assembly to
                // Processworker.SetupWithTimedProcessInfo.
                Type type = types[0];
                Object[] customAttributes = type.GetCustomAttributes(false);
                foreach (Object customAttribute in customAttributes)
                {
                    TimedProcessAttribute attribute = customAttribute as TimedProcessAttribute;
                    if (attribute != null)
                    {
                        Processworker.SetupWithTimedProcessInfo(attribute, assembly);
                    }
                }
                foreach (Type plugInType in types)
                {
                    if (plugInType.GetCustomAttributes(typeof(PlugInAttribute), false).Length > 0)
                    {
                        // One manifest is written per assembly, however many [PlugIn] types it
                        // has. Because the manifest is named after the assembly, installing the
                        // same assembly again overwrites it to point at the newer folder.
                        WriteInstallerFile(assembly.GetName().Name, destinationDirectory, dllPath);
                        break;
                    }
                }
            }
            Settings.Default.Save();
            return result;
        }

        /// <summary>
        /// The suffix is used both to name manifests and, in UnInstallPlugin, to tell a manifest
        /// path from an install folder.
        /// </summary>
        private const String INSTALLER_EXTENSION = ".installer.xml";

        /// <summary>
        /// Writes PlugInFolderPath\&lt;assembly&gt;.installer.xml: the manifest the Extensions window
        /// enables Uninstall by and hands back to UnInstallPlugin.
        /// </summary>
        private static void WriteInstallerFile(String assemblyName, String installFolder, String assemblyFile)
        {
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(ExtensionHandlerBase.PlugInFolderPath);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml("<PlugInInstaller><Assembly /><InstallFolder /><File /></PlugInInstaller>");
            xmlDocument.DocumentElement["Assembly"].InnerText = assemblyName;
            xmlDocument.DocumentElement["InstallFolder"].InnerText = installFolder;
            xmlDocument.DocumentElement["File"].InnerText = assemblyFile;
            xmlDocument.Save(Path.Combine(ExtensionHandlerBase.PlugInFolderPath, assemblyName + INSTALLER_EXTENSION));
        }

        /// <summary>
        /// The installer.xml files in PlugInFolderPath that belong to the given install folder.
        /// </summary>
        private static List<String> GetInstallerFiles(String installFolder)
        {
            List<String> list = new List<String>();
            if (!Directory.Exists(ExtensionHandlerBase.PlugInFolderPath))
            {
                // With no manifest folder, no assembly can still be holding the install folder.
                return list;
            }
            foreach (String installerFile in Directory.GetFiles(ExtensionHandlerBase.PlugInFolderPath, "*" + INSTALLER_EXTENSION))
            {
                XmlDocument installerXml = new XmlDocument();
                installerXml.Load(installerFile);
                XmlElement folder = installerXml.DocumentElement["InstallFolder"];
                // Trailing separators are trimmed and case is ignored, so "C:\P\123\" matches
                // "c:\p\123". Manifests without an InstallFolder element are skipped.
                if (folder != null && String.Compare(folder.InnerText.TrimEnd(Path.DirectorySeparatorChar), installFolder.TrimEnd(Path.DirectorySeparatorChar), true) == 0)
                {
                    list.Add(installerFile);
                }
            }
            return list;
        }

        /// <summary>
        /// Deletes a file or a folder (with its contents); a path already gone counts as removed.
        /// </summary>
        private static bool RemovePath(String path, out String errorMessage)
        {
            errorMessage = "";
            try
            {
                // The directory check comes first, so a path naming a folder is deleted together
                // with its contents.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = "Removal of Plugin failed:" + path + " " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Queues a removal for the next start as ZipHelper.GetTempPath(clientID)\&lt;name&gt;.instruct
        /// (the Extensions window shows "Restart" while it exists).
        /// </summary>
        private static void QueueRestartAction(String clientID, String name, String path)
        {
            // AppendAllText creates the file if needed. Repeated failures under the same name add
            // one path per line.
            File.AppendAllText(Path.Combine(ZipHelper.GetTempPath(clientID), name + ".instruct"), path + Environment.NewLine);
        }

        /// <summary>
        /// The assembly is reported current right away when any stored Assembly value's text after
        /// its last backslash equals assemblyPath. Otherwise the newest dll by creation time in
        /// assemblyPath's folder must be the file named by the first stored Assembly value. Any
        /// exception, such as an empty folder or a path without a backslash, gives false. The
        /// return value always equals isCurrent.
        /// </summary>
        private static Boolean IsAssemblyCurrent(XmlDocument timedProcessXml, String assemblyPath, out Boolean isCurrent, out String errorMessage)
        {
            errorMessage = "Success";
            isCurrent = false;
            XmlNodeList xmlNodeList = timedProcessXml.GetElementsByTagName("Assembly");
            for (Int32 i = 0; i < xmlNodeList.Count; i++)
            {
                String storedAssemblyPath = xmlNodeList[i].FirstChild.Value;
                if (String.Compare(storedAssemblyPath.Substring(storedAssemblyPath.LastIndexOf("\\") + 1), assemblyPath) == 0)
                {
                    isCurrent = true;
                    return isCurrent;
                }
            }
            // The check works on a clone so that rewriting the path below leaves the caller's
            // document unchanged.
            XmlDocument xmlDocument = (XmlDocument)timedProcessXml.Clone();
            try
            {
                String directory = assemblyPath.Substring(0, assemblyPath.LastIndexOf("\\"));
                FileInfo[] files = new DirectoryInfo(directory).GetFiles("*.dll");
                CompareFileInfo comparer = new CompareFileInfo(CompareMetricTypes.CreationTime, CompareDirectionTypes.Ascending);
                Array.Sort(files, comparer);
                // After the ascending sort by creation time, the last element is the newest dll.
                FileInfo fileInfo = files[files.Length - 1];
                isCurrent = true;
                String name = xmlDocument.GetElementsByTagName("Assembly")[0].FirstChild.Value;
                // For example, a stored "Foo.dll" in folder "C:\P\1" becomes "C:\P\1\Foo.dll". A
                // value that is already rooted is left as it is by Path.Combine.
                xmlDocument.GetElementsByTagName("Assembly")[0].FirstChild.Value = Path.Combine(directory, name);
                if (String.Compare(Path.Combine(directory, fileInfo.Name), xmlDocument.GetElementsByTagName("Assembly")[0].FirstChild.Value) != 0)
                {
                    isCurrent = false;
                }
            }
            catch (Exception)
            {
                isCurrent = false;
            }
            return isCurrent;
        }

        /// <summary>
        /// With an empty clientXmlPath, nothing is checked and the result is false. Otherwise the
        /// client document must hold exactly one PromoteAssembly. Its folder (the text before the
        /// last backslash) is compared with the folder of the bundle's first PromoteAssembly, and
        /// matching folders mean nothing to promote. If they differ, the bundle document is saved
        /// over clientXmlPath only after both checks below pass.
        /// </summary>
        private static Boolean CheckPromoteAssembly(XmlDocument clientXml, XmlDocument bundleXml, String clientXmlPath, String assemblyDirectory, out Boolean promoted, out String errorMessage)
        {
            errorMessage = "Success";
            promoted = false;
            XmlNodeList clientPromoteNodes = clientXml.GetElementsByTagName("PromoteAssembly");
            XmlNodeList bundlePromoteNodes = bundleXml.GetElementsByTagName("PromoteAssembly");
            if (!String.IsNullOrEmpty(clientXmlPath))
            {
                if (clientPromoteNodes.Count > 1)
                {
                    errorMessage = "Client xml contains more than 1 promote assembly entry. Not Supported";
                    return false;
                }
                if (clientPromoteNodes.Count == 0)
                {
                    errorMessage = "Client xml contains no bundle xml promote assembly, Invalid configuration";
                    return false;
                }
                String clientAssemblyPath = clientPromoteNodes[0].FirstChild.Value;
                String bundleAssemblyPath = bundlePromoteNodes[0].FirstChild.Value;
                String clientFolder = clientAssemblyPath.Substring(0, clientAssemblyPath.LastIndexOf("\\"));
                String bundleFolder = bundleAssemblyPath.Substring(0, bundleAssemblyPath.LastIndexOf("\\"));
                if (String.Compare(clientFolder, bundleFolder) != 0)
                {
                    promoted = true;
                    FileInfo[] files = new DirectoryInfo(bundleFolder).GetFiles("*.dll");
                    CompareFileInfo compare = new CompareFileInfo(CompareMetricTypes.CreationTime, CompareDirectionTypes.Ascending);
                    Array.Sort(files, compare);
                    FileInfo fileInfo = files[files.Length - 1];
                    // GetFileNameWithoutExtension of a folder path yields its last segment. For
                    // example, client folder "C:\P\Foo" gives "Foo", and the newest bundle dll
                    // must then be Foo.dll.
                    if (String.Compare(Path.GetFileNameWithoutExtension(fileInfo.Name), Path.GetFileNameWithoutExtension(clientFolder)) != 0)
                    {
                        errorMessage = "Bundle xml promote assembly is newer than vr path, Not Compatible";
                        promoted = false;
                        return promoted;
                    }
                    // The caller's assembly directory must equal the bundle folder, with case
                    // ignored.
                    if (String.Compare(assemblyDirectory, bundleFolder, true) != 0)
                    {
                        errorMessage = "Paths for assemblies do not match";
                        promoted = false;
                        return promoted;
                    }
                    try
                    {
                        bundleXml.Save(clientXmlPath);
                    }
                    catch (Exception ex)
                    {
                        // A failed save leaves promoted false and reports the exception's message.
                        promoted = false;
                        errorMessage = ex.Message;
                    }
                }
            }
            return promoted;
        }

        private static XmlDocument CreateTimedProcessDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // This is the empty document LoadTimedProcessDocument saves when a listed file does
            // not exist.
            xmlDocument.LoadXml("<TimedProcessInformation><Assemblies /></TimedProcessInformation>");
            return xmlDocument;
        }

        /// <summary>
        /// Returns true on the first Assembly value whose file name, without extension and compared
        /// without case, equals assemblyName. For example, "C:\a\Foo.dll" matches "foo".
        /// </summary>
        private static Boolean ContainsAssembly(XmlDocument timedProcessXml, String assemblyName, out String errorMessage)
        {
            errorMessage = "Success";
            Boolean result = false;
            XmlNodeList xmlNodeList = timedProcessXml.GetElementsByTagName("Assembly");
            for (Int32 i = 0; i < xmlNodeList.Count; i++)
            {
                String value = xmlNodeList[i].FirstChild.Value;
                if (String.Compare(Path.GetFileNameWithoutExtension(value), assemblyName, true) == 0)
                {
                    result = true;
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// A missing file is replaced by an empty timed-process document saved at that path, so
        /// later loads find it. Any failure, whether a parse error or a failed save, returns null
        /// with the exception message; success leaves "Success".
        /// </summary>
        private static XmlDocument LoadTimedProcessDocument(String fileName, out String errorMessage)
        {
            errorMessage = "Success";
            XmlDocument xmlDocument = null;
            try
            {
                if (File.Exists(fileName))
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileName);
                }
                else
                {
                    xmlDocument = CreateTimedProcessDocument();
                    xmlDocument.Save(fileName);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message + "\r\n";
                xmlDocument = null;
            }
            return xmlDocument;
        }
    }
}
