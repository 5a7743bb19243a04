using System.Windows.Interop;

namespace System.Windows.Forms
{
    /// <summary>
    /// Affichage modal d'une fenêtre Windows Forms (assistant de compte, paiements) au-dessus
    /// d'une fenêtre WPF, qui en devient la propriétaire.
    /// </summary>
    public static class WPFInteropExtensions
    {
        public static DialogResult ShowDialog(this Form form, System.Windows.Window owner)
        {
            if (owner == null)
                return form.ShowDialog();
            return form.ShowDialog(new Win32Owner(new WindowInteropHelper(owner).Handle));
        }

        private class Win32Owner : IWin32Window
        {
            private readonly IntPtr _handle;
            public Win32Owner(IntPtr handle) { _handle = handle; }
            public IntPtr Handle { get { return _handle; } }
        }
    }
}
