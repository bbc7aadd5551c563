using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class CommandLineIOWrapper.
    /// Implements the <see cref="System.IDisposable" />
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public class CommandLineIOWrapper : IDisposable
    {
        /// <summary>
        /// The command
        /// </summary>
        private Process _cmd;
        /// <summary>
        /// The input
        /// </summary>
        private StreamWriter _input;
        /// <summary>
        /// The output
        /// </summary>
        private StringBuilder _output;
        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineIOWrapper"/> class.
        /// </summary>
        /// <param name="executable">The executable.</param>
        /// <param name="args">The arguments.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CommandLineIOWrapper(string executable = null, string args = null)
        {
        }

        /// <summary>
        /// Handles the OutputDataReceived event of the _cmd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataReceivedEventArgs"/> instance containing the event data.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void _cmd_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="message">The message.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WriteLine(string message = "")
        {
        }

        /// <summary>
        /// Waits for exit.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WaitForExit(TimeSpan timeout)
        {
        }

        /// <summary>
        /// Waits for exit.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WaitForExit()
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
    }
}
