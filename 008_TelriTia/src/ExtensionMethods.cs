/*
 * Gives WPF code a way to let pending UI work run before continuing. The extension method on a
 * UIElement forwards to the overload taking its Dispatcher, which drains that dispatcher's queue
 * up to five times with short pauses in between.
 */
using System;
using System.Windows;

namespace TelriTia
{
    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate() { };
        public static void Refresh(this UIElement uiElement)
        {
            Refresh(uiElement.Dispatcher);
        }
        private const int c_doEvents = 5;
        public static void Refresh(System.Windows.Threading.Dispatcher dispatcher)
        {
            // Each pass blocks on Invoke until the empty delegate runs at Background priority,
            // after queued higher-priority work such as layout and rendering. It then sleeps 20
            // ms, so a full run takes at least about 100 ms, and it stops early once dispatcher
            // shutdown has begun.
            for (int i = c_doEvents; i > 0; --i)
            {
                if (dispatcher.HasShutdownStarted)
                    break;
                if (dispatcher.HasShutdownFinished)
                    return;
                dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    EmptyDelegate
                    );
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
