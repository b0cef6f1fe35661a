/*
 * Starts the main form unless a mutex named after the user and the product already exists. A
 * second launch by the same user therefore exits without showing anything. Unhandled UI-thread
 * exceptions go to a handler on the main form, and the mutex is released once the form closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace QuavaVan
{
    internal static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Mutex mutex = new Mutex(true, Environment.UserName + "." + Application.ProductName, out bool createdNew);
            if (createdNew)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                FISTSLogConv mainForm = new FISTSLogConv();
                ThreadExceptionEventHandler exhandler = new ThreadExceptionEventHandler(mainForm.FISTSLogConv_HandleUnhandledException);
                Application.ThreadException += exhandler;
                Application.Run(mainForm);
                mutex.ReleaseMutex();
            }
        }
    }
}
