using System;
using System.Windows.Threading;

namespace com.dranelio.oxygen.helper
{
	public class DebounceDispatcher
	{
		/// <summary>
		/// Debounce and Throttle share this timer, so a call to either cancels the other's pending
		/// action.
		/// </summary>
		private DispatcherTimer timer;
		/// <summary>
		/// Starts a year back so the first Throttle call never shortens its interval.
		/// </summary>
		private DateTime timerStarted = DateTime.UtcNow.AddYears(-1);
		
		public void Debounce(int interval, Action<object> action, object param = null,
			DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
			Dispatcher disp = null)
		{
			// Dropping the pending timer means only the latest call's action runs.
			if (timer != null) {
				timer.Stop();
				timer = null;
			}
			
			// sets the timer to current dispatcher
			if (disp == null) {
				disp = Dispatcher.CurrentDispatcher;
			}

			// timers are recreated to avoid accumulating Tick handlers
			timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
			{
				// Guards against a tick arriving after the timer was cleared.
				if (timer == null)
				{
					return;
				}

				timer.Stop();
				timer = null;
				action.Invoke(param);
			}, disp);

			timer.Start();
		}

		public void Throttle(int interval, Action<object> action, object param = null,
			DispatcherPriority priority = DispatcherPriority.ApplicationIdle, 
			Dispatcher disp = null)
		{
			if (timer != null)
			{
				timer.Stop();
				timer = null;
			}

			// sets the timer to current dispatcher
			if (disp == null)
			{
				disp = Dispatcher.CurrentDispatcher;
			}

			var curTime = DateTime.UtcNow;
			// The wait shrinks by the time since the current window started: with interval 500 and a
			// window started 200 ms ago, it waits 300.
			if (curTime.Subtract(timerStarted).TotalMilliseconds < interval)
			{
				interval = interval - (int)curTime.Subtract(timerStarted).TotalMilliseconds;
			}
			else
			{
				timerStarted = curTime;
			}

			// timers are recreated to avoid accumulating Tick handlers
			timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority,
				(s, e) =>
				{
					if (timer == null)
					{
						return;
					}

					timer.Stop();
					timer = null;
					action.Invoke(param);
				}, disp);

			timer.Start();
			// Later calls measure their elapsed time from the start of the current window.
		}
	}
}
