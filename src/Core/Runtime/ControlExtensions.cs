/*
 * Runs a delegate synchronously on a control's UI thread, only when the control exists, is
 * undisposed and has a handle; it discards any exception, including the delegate's own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AldaVio.Core.Runtime {
    public static class ControlExtensions {
        public static void SafeExecute(this Control control, MethodInvoker fun) {
            try {
                if (control != null && control.IsDisposed == false && control.IsHandleCreated == true) {
                    control.Invoke(fun);
                }
            } catch(Exception) {
            }
        }
    }
}
