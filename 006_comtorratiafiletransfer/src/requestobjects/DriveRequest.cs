/*
 * Request for the machine's drives. A reply fills Drives with DriveInfo snapshots copied from
 * System.IO.DriveInfo, which the builder writes as Drive attributes.
 */
using com.torratia.logginghandler;
using System;
using System.Collections.Generic;

namespace com.torratia.filetransfer.requestobjects
{
    public class DriveRequest : RequestBase
    {
        public DriveRequest()
        {
            LogHandler.Log("RequestObjects","Verbose","DriveRequest executing.");
        }

        public DriveRequest(string id)
        {
            this.ID = id;
            LogHandler.Log("RequestObjects", "Verbose", "DriveRequest executing.");
        }

        public class DriveInfo
        {
            /// <summary>
            /// An empty snapshot, filled field by field from a reply.
            /// </summary>
            public DriveInfo()
            {
            }

            /// <summary>
            /// Reads the named drive's properties once, in the order below. If the System.IO
            /// constructor or any read throws, for example on a drive that is not ready, the error
            /// is logged and swallowed. Fields set before the failing read keep their values, the
            /// rest stay null or zero, and a half-filled snapshot is returned instead of an
            /// exception.
            /// </summary>
            public DriveInfo(string driveName)
            {
                LogHandler.Log("RequestObjects", "Verbose", "DriveInfo constructor executing.");
                try
                {
                    System.IO.DriveInfo system_drive = new System.IO.DriveInfo(driveName);
                    this.Name = system_drive.Name;
                    this.AvailableFreeSpace = system_drive.AvailableFreeSpace;
                    this.DriveFormat = system_drive.DriveFormat;
                    this.DriveType = system_drive.DriveType;
                    this.RootDirectory = system_drive.RootDirectory.FullName;
                    this.TotalFreeSpace = system_drive.TotalFreeSpace;
                    this.TotalSize = system_drive.TotalSize;
                    this.VolumeLabel = system_drive.VolumeLabel;
                    LogHandler.Log("RequestObjects", "Verbose", "DriveInfo constructor completed.");
                }
                catch (Exception e)
                {
                    LogHandler.Log("RequestObjects", "Error", "DriveInfo constructor failed: " + e.Message);
                }
                
            }
            public string Name;
            public long AvailableFreeSpace;
            public string DriveFormat;
            public System.IO.DriveType DriveType;
            public string RootDirectory;
            public long TotalFreeSpace;
            public long TotalSize;
            public string VolumeLabel;
        }

        public string ParentPath;
        /// <summary>
        /// Null until a reply fills it; while it is null the builder writes no Drives element.
        /// </summary>
        public List<DriveInfo> Drives;
    }
}
