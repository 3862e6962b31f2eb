/*
 * Registers or unregisters an assembly by running ESRIRegAsm.exe from the common program files
 * folder with /p:Desktop, adding /u when removing. Each call hands the process to ProcessHelper
 * with a 20-second limit and turns any failure into an InstallException.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;

namespace RALRARIX.InstallUtils
{
    public static class DesktopInstaller
    {
        /// <summary>
        /// Register the assembly with ArcGIS Desktop.
        /// </summary>
        public static void Install(string assemblyLocation)
        {
            try
            {
                // With common files at C:\Program Files\Common Files this gives C:\Program
                // Files\Common Files\ArcGIS\bin\ESRIRegAsm.exe. The file is not checked first, so
                // a missing tool fails when the process starts and surfaces as an
                // InstallException.
                string esriRegAsmPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"ArcGIS\bin\ESRIRegAsm.exe");
                Process regAsm = new Process();
                regAsm.StartInfo.FileName = esriRegAsmPath;
                // The path is quoted so that one containing spaces stays a single argument.
                regAsm.StartInfo.Arguments = string.Format("\"{0}\" /p:Desktop /s", assemblyLocation);
                new ProcessHelper(regAsm).Run(20000);
            }
            catch (InstallException iex)
            {
                throw iex;
            }
            catch (Exception ex)
            {
                // Other exceptions, such as a timeout or a nonzero exit from ProcessHelper, keep
                // only their message.
                throw new InstallException(ex.Message);
            }
        }

        /// <summary>
        /// Unregister the assembly from ArcGIS Desktop.
        /// </summary>
        public static void Uninstall(string assemblyLocation)
        {
            try
            {
                string esriRegAsmPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"ArcGIS\bin\ESRIRegAsm.exe");
                Process regAsm = new Process();
                regAsm.StartInfo.FileName = esriRegAsmPath;
                regAsm.StartInfo.Arguments = string.Format("\"{0}\" /p:Desktop /u /s", assemblyLocation);
                new ProcessHelper(regAsm).Run(20000);
            }
            catch (InstallException iex)
            {
                throw iex;
            }
            catch (Exception ex)
            {
                throw new InstallException(ex.Message);
            }
        }
    }
}
