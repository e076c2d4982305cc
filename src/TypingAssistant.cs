/*
 * Debounces typing: each TextChanged call restarts a one-shot timer, and Idled fires once,
 * WaitingMilliSeconds after the last call, on a thread-pool thread.
 */
using System;
using System.Timers;


namespace System.Windows.Forms
{
         
    class TypingAssistant
    {
        
        public int WaitingMilliSeconds
        {
            get;
            set;
        }

        System.Threading.Timer waitingTimer;

        public TypingAssistant(int waitingMilliSeconds = 1000)
        {
            this.WaitingMilliSeconds = waitingMilliSeconds;

            // Created with no due time, so it stays idle until the first TextChanged.
            this.waitingTimer = new System.Threading.Timer(p => { Idled(this, EventArgs.Empty); });
        }

        public event EventHandler Idled = delegate { };

        public virtual void TextChanged()
        {
            this.waitingTimer.Change(this.WaitingMilliSeconds, System.Threading.Timeout.Infinite);
        }
    }
}
