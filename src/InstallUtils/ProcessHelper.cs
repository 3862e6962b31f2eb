/*
 * Runs an already configured process with no window and with its standard output and error
 * captured. It waits up to a caller-given number of milliseconds and throws when the process times
 * out or exits with a nonzero code. The two DataReceived handlers append each non-empty line to
 * _errors or _output, which Run resets and then uses to build the failure message.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RALRARIX.InstallUtils
{
    public class ProcessHelper
    {
        Process _process = null;
        string _errors;
        string _output;

        public ProcessHelper(Process process)
        {
            if (process == null)
                throw new NullReferenceException();
            _process = process;
        }

        /// <summary>
        /// Invokes the process with UseShellExecute = false. Standard error and output streams are redirected.
        /// </summary>
        public void Run(int waitTime)
        {
            _errors = "";
            _output = "";
            _process.StartInfo.UseShellExecute = false;
            _process.StartInfo.CreateNoWindow = true;
            _process.StartInfo.RedirectStandardError = true;
            _process.StartInfo.RedirectStandardOutput = true;
            _process.ErrorDataReceived += new DataReceivedEventHandler(_process_ErrorDataReceived);
            _process.OutputDataReceived += new DataReceivedEventHandler(_process_OutputDataReceived);

            string processName = Path.GetFileNameWithoutExtension(_process.StartInfo.FileName);

            _process.Start();
            try
            {
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
                // A process that times out is killed and reported without its output, and the
                // finally block still closes it.
                if (!_process.WaitForExit(waitTime))
                {
                    _process.Kill();
                    throw new Exception(string.Format("{0} failed. Process timed out.", processName));
                }
                // The parameterless wait returns only after the asynchronous output and error
                // readers have finished, so the collected text is complete before it is read.
                _process.WaitForExit();
                if (_process.ExitCode != 0)
                {
                    // Error text takes priority, and standard output is used only when nothing
                    // arrived on the error stream. Each line appears on its own new line, indented
                    // by two spaces.
                    if (_errors != "")
                        throw new Exception(string.Format("{0} failed. {1}", processName, _errors));
                    else
                        throw new Exception(string.Format("{0} failed. {1}", processName, _output));
                }
            }
            finally
            {
                _process.Close();
            }
        }

        void _process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
                _errors += Environment.NewLine + "  " + e.Data;
        }

        public void _process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
                _output += Environment.NewLine + "  " + e.Data;
        }
    }
}
