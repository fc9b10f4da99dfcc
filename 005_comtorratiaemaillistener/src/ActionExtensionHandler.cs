/*
 * Routes extension request files to plug-in handler types and moves handler replies into the
 * extension-reply folder. The constructor collects concrete IExtensionHandler types from the
 * plug-in assemblies. When a request file arrives, watcher_ActionRequest picks a type whose
 * namespace ends with the file's base name, creates it and subscribes
 * Extension_ActionExtensionReply to its reply event. With no match, it writes an unsuccessful XML
 * FileInfoEx response. On reply, the request is moved to the reply folder and matching review
 * files are deleted. All paths, plug-ins and the logger come from the shared ProcessEmail
 * instance.
 */
using System;
using System.Linq;
using System.IO;
using System.Net.Mail;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using Chilkat;

namespace com.torratia.emaillistener
{
    public class ActionExtensionHandler : ExtensionHandlerBase
    {
        private ProcessEmail _processEmail;
        /// <summary>
        /// Candidate handler types, in the order the assemblies and their types were scanned;
        /// watcher_ActionRequest uses the first match it finds here.
        /// </summary>
        private List<Type> _recognizedActions;

        public ActionExtensionHandler(ProcessEmail processEmail)
        {
            _processEmail = processEmail;
            // request handlers: types of the loaded plug-in assemblies implementing IExtensionHandler
            _recognizedActions = new List<Type>();
            foreach (System.Reflection.Assembly assembly in _processEmail.PlugInAssemblies)
            {
                foreach (Type type in ProcessEmail.GetLoadableTypes(assembly))
                {
                    // Abstract types and interfaces are left out because Activator.CreateInstance
                    // cannot create them.
                    if (typeof(IExtensionHandler).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                    {
                        _recognizedActions.Add(type);
                    }
                }
            }
        }

        private void CreateListenerDirectory()
        {
            //create listener folder for extension replies if it doesn't exist
            if (!Directory.Exists(Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder)))
            {
                Directory.CreateDirectory(Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder));
            }
        }

        public void Extension_ActionExtensionReply(object source, ExtensionReplyArgs args)
        {
            try
            {
                CreateListenerDirectory();
                // The target keeps the source's file name, e.g. a source of "C:\in\abc123.xml"
                // moves to "<base>\<replyFolder>\abc123.xml"; if that name is already taken, the
                // IOException branch below replaces it.
                Directory.Move(source.ToString(), Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder, Path.GetFileName(source.ToString())));
                _processEmail.logger.Notify("Reply extension request moved to MessageControl Extension Responses folder!", EventLogEntryType.Information);

                //clean up review directory because extension is sending response off
                string[] reviewFilesProcessed = Directory.GetFiles(Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.reviewFolder), "*.dat");
                // Each review .dat file is scanned for a Message-ID line naming the same message
                // as the reply file.
                foreach (string file in reviewFilesProcessed)
                {
                    string[] fileLines = File.ReadAllLines(file);
                    foreach (string line in fileLines)
                    {
                        if (line.Contains("Message-ID"))
                        {
                            // Only the text between the first and second colon is compared,
                            // without regard to case: "Message-ID: abc123" gives "ABC123", which
                            // matches a source file named "abc123.xml".
                            if (line.Split(':')[1].Trim().ToUpper() == Path.GetFileNameWithoutExtension(source.ToString()).ToUpper())
                            {
                                // The lines were already read into memory, so the loop keeps
                                // scanning the deleted file's lines.
                                File.Delete(file);
                                //remove attachment folder if exists
                                if (Directory.Exists(Path.ChangeExtension(file, "attachments")))
                                {
                                    // The attachments folder sits beside the .dat file with the
                                    // extension swapped, e.g. "x.dat" to "x.attachments", and is
                                    // removed with its contents.
                                    Directory.Delete(Path.ChangeExtension(file, "attachments"), true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The target file name is taken from the name of the source file. If no such
                // file exists, the error is dropped silently.
                if (ex is IOException && !(ex is DirectoryNotFoundException))
                {
                    //if target file already exists, delete it and try again
                    if (File.Exists(Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder, Path.GetFileName(source.ToString()))))
                    {
                        // The existing reply is deleted first because File.Move will not overwrite
                        // a file that is already there.
                        File.Delete(Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder, Path.GetFileName(source.ToString())));
                        File.Move(source.ToString(), Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder, Path.GetFileName(source.ToString())));
                        return;
                    }
                }
                else if (ex is DirectoryNotFoundException)
                {
                    // Only the folder is created here; the request file stays where it was.
                    CreateListenerDirectory();
                }
                else
                {
                    // Any other failure is logged with its message and is not rethrown.
                    _processEmail.logger.PublishError("Could not finish processing extension request", ex.Message);
                }
            }
        }

        public event ActionExtensionReplyEvent ActionExtensionReply;

        private void watcher_RenamedActionRequest(object sender, RenamedEventArgs e)
        {
        }

        private void watcher_ActionRequest(object source, FileSystemEventArgs e)
        {
            try
            {
                // Files whose names contain the completed suffix are skipped, so they are not
                // handled as new requests.
                if (!Path.GetFileName(e.FullPath).Contains(Properties.Settings.Default.completedSuffix))
                {
                    ExtensionHandlerBase._logger.Notify("Received Extension Request:" + Environment.NewLine + e.FullPath, EventLogEntryType.Information);
                    //check if com.torratia.[product] folder exists
                    if (_recognizedActions.Exists(a => typeof(IExtensionHandler).IsAssignableFrom(a) && a.Namespace.EndsWith(Path.GetFileNameWithoutExtension(e.FullPath))))
                    {
                        // The file's base name is matched against the end of the namespace, e.g.
                        // "product.xml" matches "com.torratia.product". Any namespace ending in
                        // those letters also matches, and the first such type in the list wins.
                        System.Type actionType = _recognizedActions.Find(a => typeof(IExtensionHandler).IsAssignableFrom(a) && a.Namespace.EndsWith(Path.GetFileNameWithoutExtension(e.FullPath)));
                        //execute process in class and return
                        var extensionAction = (IExtensionHandler)Activator.CreateInstance(actionType, new[] { e.FullPath, _processEmail.EmailBaseDirectory, _processEmail.GetBaseDirectory(), Properties.Settings.Default.extensionReplyFolder, Properties.Settings.Default.reviewFolder });
                        //subscribe OnActionExtensionProcessComplete
                        extensionAction.ActionExtensionReply += new ActionExtensionReplyEvent(Extension_ActionExtensionReply);
                    }
                    else
                    {
                        // The reply folder must exist before the fallback response file is written
                        // into it.
                        CreateListenerDirectory();
                        //early versions of product don't have com.torratia.[product] namespace, create default behavior
                        string responseFile = Path.Combine(_processEmail.EmailBaseDirectory, Properties.Settings.Default.extensionReplyFolder, Path.GetFileName(e.FullPath));
                        FileInfo fileInfo = new FileInfo(responseFile);
                        FileInfoEx fileInfoEx = new FileInfoEx(fileInfo);
                        fileInfoEx.Success = false;
                        fileInfoEx.ErrorMessage = "Action extension response is not implemented.";
                        //write result to extension file
                        //only way I know how to wait for file to be done being written
                        while (IsFileLocked(new FileInfo(e.FullPath))) { }
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(FileInfoEx));
                        // StreamWriter overwrites any response file already at that path.
                        using (TextWriter writer = new StreamWriter(responseFile))
                        {
                            xmlSerializer.Serialize(writer, fileInfoEx);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and stops here, so the file watcher does not see the
                // exception.
                _processEmail.logger.PublishError("Could not handle extension request. Message:" + ex.Message, "Transition Error: ActionExtensionReply");
            }
        }
    }

    public class ExtensionReplyArgs : EventArgs
    {
        public bool Success;
        public Exception ExtensionException;
    }
}
