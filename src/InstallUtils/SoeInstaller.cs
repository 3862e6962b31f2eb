/*
 * Installs and removes an extension in two external steps: COM registration through the regasm.exe
 * of the runtime the installer runs in, and extension registration through registerSOE.exe found
 * beside the assembly. Install runs regasm with /codebase and then registerSOE with no arguments.
 * Uninstall runs registerSOE /unregister and then regasm /u, undoing the steps in reverse order.
 * Each tool's existence is checked before it runs, and every failure reaches the caller as an
 * InstallException.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace RALRARIX.InstallUtils
{
    public static class SoeInstaller
    {
        /// <summary>
        /// Install SOE for ArcGIS Server.
        /// </summary>
        public static void Install(string assemblyLocation)
        {
            try
            {
                // Register the assembly with COM.
                string regAsmPath = RuntimeEnvironment.GetRuntimeDirectory() + "\\regasm.exe";
                // Checking first gives a clear message naming the missing path instead of a
                // process start error.
                if (!File.Exists(regAsmPath))
                    throw new InstallException(string.Format("Assembly registration failed. {0} not found.", regAsmPath));
                Process regAsm = new Process();
                regAsm.StartInfo.FileName = regAsmPath;
                regAsm.StartInfo.Arguments = string.Format("\"{0}\" /codebase", assemblyLocation);
                // The extension step starts only after this run succeeds, and if that step fails
                // this COM registration is left in place.
                new ProcessHelper(regAsm).Run(10000);
                // Now register the SOE as an extension.
                string soeRegPath = Path.GetDirectoryName(assemblyLocation) + "\\registerSOE.exe";
                if (!File.Exists(soeRegPath))
                    throw new InstallException(string.Format("SOE registration failed. {0} not found.", soeRegPath));
                Process soeReg = new Process();
                soeReg.StartInfo.FileName = soeRegPath;
                new ProcessHelper(soeReg).Run(20000);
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

        /// <summary>
        /// Uninstall SOE from ArcGIS Server.
        /// </summary>
        public static void Uninstall(string assemblyLocation)
        {
            try
            {
                // Remove the SOE extension mapping.
                string soeRegPath = Path.GetDirectoryName(assemblyLocation) + "\\registerSOE.exe";
                // A missing registerSOE.exe stops the uninstall before regasm /u runs, so the COM
                // registration remains.
                if (!File.Exists(soeRegPath))
                    throw new InstallException(string.Format("SOE unregistration failed. {0} not found.", soeRegPath));
                Process regSoe = new Process();
                regSoe.StartInfo.FileName = soeRegPath;
                regSoe.StartInfo.Arguments = "/unregister";
                new ProcessHelper(regSoe).Run(20000);

                // Remove the COM registration mapping.
                string regAsmPath = RuntimeEnvironment.GetRuntimeDirectory() + "\\regasm.exe";
                if (!File.Exists(regAsmPath))
                    throw new InstallException(string.Format("Assembly unregistration failed. {0} not found.", regAsmPath));
                Process regAsm = new Process();
                regAsm.StartInfo.FileName = regAsmPath;
                regAsm.StartInfo.Arguments = string.Format("/u \"{0}\"", assemblyLocation);
                // regasm gets 10 seconds here, as in Install, while registerSOE gets 20.
                new ProcessHelper(regAsm).Run(10000);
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
