/*
 * Runs an action over and over with a fixed pause between the end of one run and the start of the
 * next. It does this by re-arming a one-shot Timer after each call, so timer-driven runs never
 * overlap.
 */
using System;
using System.Threading;

namespace Calnoza.Utils
{
  public class ActionTimer: IActionTimer
  {
    private Timer timer;
    private readonly Action action;
    private int interval;

    public ActionTimer(TimeSpan timeInterval, Action action)
    {
      // Fractional milliseconds are dropped; an Infinite period makes the timer fire once, so
      // Invoke must re-arm it.
      this.interval = (int)timeInterval.TotalMilliseconds;
      this.action = action;
      this.timer = new Timer(Invoke, null, this.interval, Timeout.Infinite);
    }

    public void RunNow()
    {
      this.Invoke(null);
    }

    private void Invoke(object state)
    {
      try
      {
        this.action.Invoke();
      }
      finally
      {
        try
        {
          // Re-arming in finally keeps the schedule going even when the action throws.
          this.timer.Change(interval, Timeout.Infinite);
        }
        catch (Exception)
        {
          this.timer = new Timer(Invoke, null, this.interval, Timeout.Infinite);
        }
      }
    }

    public void Change(TimeSpan interval1)
    {
      // Only takes effect when Invoke next re-arms the timer; the countdown already running is
      // unchanged.
      this.interval = (int)interval1.TotalMilliseconds;
    }
  }
}
