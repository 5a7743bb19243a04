/*
 * Shows the wait cursor on one form until it is released: the constructor or Start sets
 * UseWaitCursor and forces an immediate cursor refresh, and Stop, Dispose or the finalizer clears
 * it. Only one form is tracked, so starting on another form first releases the previous one.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Zenrotix.Tools
{
    #region class WaitCursor
    public class WaitCursor : IDisposable
    {
        #region Atributs
        private Form _parent;
        #endregion

        #region Constructors
        public WaitCursor(Form parent)
        {
            Start(parent);
        }
        #endregion

        #region Destructor
        ~WaitCursor()
        {
            Stop();
        }
        #endregion

        #region Methods
        public void Start(Form parent)
        {
            // Calling Start again with the form already tracked returns early and leaves its
            // cursor as it is.
            if (_parent == parent)
                return;
            Stop();                // hide old waitcursor on parent, if there is one...
            parent.UseWaitCursor = true;
            _parent = parent;
            updateCursorNow(parent);
        }

        public void Stop()
        {
            if (_parent == null)
                return;
            try
            {
                _parent.UseWaitCursor = false;
            }
            catch
            {
            }
            // The field is cleared even if resetting the property threw, so any later Stop returns
            // at once.
            _parent = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private static void updateCursorNow(Form _parent)
        {
            try
            {
                IntPtr ip = _parent.Handle;
                SendMessage(ip, 32, ip, (IntPtr)1);
            }
            catch
            {
            }
        }
        #endregion

        #region Prototypes
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        #endregion
    }
    #endregion
}
