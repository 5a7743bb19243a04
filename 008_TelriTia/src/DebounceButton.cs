/*
 * A WPF button that rejects clicks that come too soon after the last accepted click, after its
 * first render, or while a click handler is still running. A static timestamp is shared by every
 * instance and marks the start of the current quiet window; a value of -1 there rejects all clicks
 * outright. Each button also keeps a lock count, changed through DebounceButtonLock: taking a lock
 * disables the button and clears the timestamp, and releasing the last lock restarts the window. A
 * DispatcherTimer dims the button's opacity while the window runs and restores full opacity when
 * it expires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TelriTia
{
    public class DebounceButton : Button
    {
        // Prohibit re-clicking quickly

        private static long s_tickCount = -1;
        /// <summary>
        /// Cached timeout in milliseconds; a negative value makes the debounceTimeOut getter
        /// recompute it from settings on the next read.
        /// </summary>
        private long m_debounceTimeOut = -1;

        /// <summary>
        /// Count of outstanding locks; the base button is enabled only while this is zero.
        /// </summary>
        private int m_cClickLock;
        /// <summary>
        /// Enabled state that callers asked for through IsEnabled, kept apart from the lock count.
        /// </summary>
        private bool m_bEnabled = true;
        /// <summary>
        /// Null until timerStart first runs for this button; while it is null, render and unlock
        /// start the fade even when the button is disabled.
        /// </summary>
        private bool? m_bOpacityZeroAtStart = null;
        /// <summary>
        /// When true, the next OnRender restarts the shared quiet window; it is true at
        /// construction and after every IsEnabled change.
        /// </summary>
        private bool m_bRenderCallShouldLockClick = true;

        private DispatcherTimer m_timer;

        public static DependencyProperty TimeOutFactorProperty = DependencyProperty.Register("TimeOutFactor", typeof(double), typeof(DebounceButton),new UIPropertyMetadata(1.0));

        public DebounceButton()
        {
            // Because the stamp is static, building any button makes every DebounceButton reject
            // clicks until a render or an unlock sets the stamp again.
            s_tickCount = -1;
        }
        ~DebounceButton()
        {
            try
            {
                // Exceptions are swallowed so that the finalizer never throws.
                timerStop();
            }
            catch
            {
                ;
            }
        }

        private void enabledUpdate()
        {
            base.IsEnabled = (m_cClickLock == 0) && m_bEnabled;
        }

        public double TimeOutFactor
        {
            get
            {
                return (double)GetValue(TimeOutFactorProperty);
            }
            set
            {
                SetValue(TimeOutFactorProperty,value);
                // Clears the cached timeout so that the new factor takes effect on the next read.
                m_debounceTimeOut = -1;
            }
        }

        public static long tick
        {
            get
            {
                // ToOADate gives days as a double, and multiplying by 86,400,000 turns that into
                // milliseconds, so the difference between two reads is the elapsed time in ms.
                long tickCount = (long)(DateTime.Now.ToOADate() * 86400E3);
                return tickCount;
            }
        }

        public static void Reset()
        {
            // Affects every button: clicks are rejected everywhere until a render, an unlock or
            // ClickRestart sets the stamp.
            s_tickCount = -1;
        }

        public static void ClickRestart()
        {
            s_tickCount = tick;
        }

        public long debounceTimeOut
        {
            get
            {
                if (m_debounceTimeOut < 0)
                {
                    debounceTimeOutCfgRecup();                
                }
                return m_debounceTimeOut;
            }
            set
            {
                m_debounceTimeOut = value;
            }
        }

        private void debounceTimeOutCfgRecup()
        {
            // The result is never below 100 ms: for example, a setting of 300 with factor 0.2
            // gives 60, which is raised to 100, while 500 with factor 2 gives 1000.
            double fLimit = Properties.Settings.Default.DEBOUNCE_BUTTON_TIMEOUT * TimeOutFactor;
            if (fLimit <= 100)
            {
                fLimit = 100;
            }
            m_debounceTimeOut = (long)fLimit;
        }

        public new bool IsEnabled
        {
            get
            {
                return this.m_bEnabled;
            }
            set
            {
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;

                                
                // The following InvalidateVisual triggers a render, which restarts the quiet
                // window, so a button that was just re-enabled cannot be clicked at once.
                m_bRenderCallShouldLockClick = true;

                enabledUpdate();
                InvalidateVisual();
                if (!m_bEnabled)
                {
                    // timerStop also restores opacity 1.0.
                    timerStop();
                }
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            if (m_bRenderCallShouldLockClick)
            {
                m_bRenderCallShouldLockClick = false;
                s_tickCount = tick;
                if (m_bEnabled || (m_bOpacityZeroAtStart == null))
                {
                    timerStart();
                }                
            }
            base.OnRender(drawingContext);
        }
        protected override void OnClick()
        {
            // A stamp of -1 means that some button's handler is running, or that nothing has
            // stamped a window yet.
            if ((s_tickCount < 0) || (m_cClickLock != 0))
            {
                return;
            }
            long t = tick - s_tickCount;
            // Too early: the click is dropped, and the timer is started so that the fade shows the
            // wait that remains.
            if (t < debounceTimeOut)
            {                
                timerStart();
                return;
            }
            // While the handler runs, the lock disables the button and clears the stamp; disposing
            // the lock stamps the current time, so the quiet window counts from the end of the
            // handler.
            using(new DebounceButtonLock(this))
            {
                timerStop();
                base.OnClick();
            }
        }

        public void OnClickLock()
        {
            s_tickCount = -1;
            // Only the change from zero locks to one lock alters the visible state.
            if ((m_cClickLock++) == 0)
            {
                enabledUpdate();
                InvalidateVisual();            
            }
        }
        public void OnClickUnlock()
        {
            s_tickCount = -1;

            // All lock must have matching an unlock
            if (--m_cClickLock > 0)
            {
                return;
            }
            // The count has already been decremented, so it stays negative after the throw.
            if (m_cClickLock < 0)
            {
                throw(new Exception("Click unlock failed"));
            }

            s_tickCount = DebounceButton.tick;
            enabledUpdate();
            InvalidateVisual();  
            if (m_bEnabled || (m_bOpacityZeroAtStart == null))
            {
                timerStart();
            }
        }
        private void timerStart()
        {
            if (m_timer != null)
            {
                return;
            }
            m_bOpacityZeroAtStart = true;
            // The tick interval is one hundredth of the timeout, limited to 30–350 ms: for
            // example, a 1000 ms timeout gives 10, which is raised to 30 ms, and 20000 ms gives
            // 200 ms.
            long limitMs = debounceTimeOut / 100;
            if (limitMs < 30)
            {
                limitMs = 30;
            }
            else if (limitMs > 350)
            {
                limitMs = 350;
            }
            m_timer = new DispatcherTimer();
            // Because limitMs is at most 350, the seconds part is always 0.
            m_timer.Interval = new TimeSpan(0, 0, 0, (int)(limitMs / 1000), (int)(limitMs % 1000)); // days,hours,minutes,seconds,milliseconds
            m_timer.Tick += new EventHandler(timer_Tick);
            m_timer.Start();
        }
        private void timerStop()
        {
            DispatcherTimer timer = m_timer;
            if (timer == null)
            {
                return;
            }
            // The field is cleared before stopping, so a call that re-enters here finds no timer
            // and returns.
            m_timer = null;
            timer.Stop();
            timer.Tick -= new EventHandler(timer_Tick);
            lockedViewEnd();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            // While a lock is held, the button shows the dimmest level (opacity 0.25) and the
            // timer keeps running.
            if (s_tickCount < 0)
            {
                lockedViewLevel(0);
                return;
            }
            long t = tick - s_tickCount;


            long limit = debounceTimeOut;
            if (t >= limit )
            {
                lockedViewEnd();
                timerStop();
                return;
            }
            if (m_bOpacityZeroAtStart.Value)
            {
                // Linear fade: with a 1000 ms timeout and t = 500, the level is 0.5 and the
                // opacity is 0.5.
                lockedViewLevel(((double)t) / limit);
            }
            else
            {
                // V-shaped fade over the two halves: with a 1000 ms timeout, L is 500; t = 250
                // gives a level of 0.75, t = 500 gives 0.5, and t = 750 gives 0.75.
                limit /= 2;
                if (t >= limit)
                {
                    lockedViewLevel(t / 2.0 / limit);
                }
                else
                {
                    lockedViewLevel(1.0 - t / 2.0 / limit);
                }
            }
          
        }

        private void lockedViewEnd()
        {
            this.Opacity = 1.0;
        }
        private void lockedViewLevel(double dFact)
        {
            // Maps a level from 0 to 1 onto an opacity from 0.25 to 0.75; only lockedViewEnd sets
            // full opacity.
            this.Opacity = (dFact / 2.0) + 0.25;
        }

    }

    /// <summary>
    /// Scope guard that holds the lock of at most one button; Dispose releases it, so a using block
    /// pairs each OnClickLock with exactly one OnClickUnlock.
    /// </summary>
    public class DebounceButtonLock : IDisposable
    {
        private DebounceButton m_btn;

        public DebounceButtonLock(DebounceButton btn)
        {
            Lock(btn);
        }
        public DebounceButtonLock()
        {
            ;
        }
        public void Dispose()
        {
            Unlock();       
        }
        public void Lock(DebounceButton btn)
        {
            // Locking a second button first releases the one already held.
            if (m_btn != null)
            {
                Unlock();
            }
            // A null button leaves the guard empty, and Dispose then does nothing.
            if (btn == null)
            {
                return;
            }
            btn.OnClickLock();            
            m_btn = btn;
        }
        public void Unlock()
        {
            DebounceButton btn = m_btn;
            if (btn == null)
            {
                return;
            }
            // The field is cleared before unlocking, so a second Dispose does not unlock twice.
            m_btn = null;
            btn.OnClickUnlock();
        }


    }

}
