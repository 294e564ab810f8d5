public delegate void TimeOutEventDelegate();

/// <summary>
/// A listener receives the TimerEvent itself, while TimeOutEventDelegate takes no arguments and
/// gets no event data.
/// </summary>
public interface TimerListener{
	void onTimer(TimerEvent timerEvent);
}

/// <summary>
/// The event a TimerListener receives.
/// </summary>
public class TimerEvent
{
}
