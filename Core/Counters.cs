namespace Core{
	using System;
	using System.Diagnostics;
	using System.Timers;
	
	//Question:  duration, is an cumulative value in regards to 
	//            a burst of counter reaching a threshold.
	//
	//           Or is it supposed to restart from the first tick of the 
	//            counter when de counter hits a value?
	public class Counters{
		// Definition for A counter This increments every second once the 
		//  thredhold is reached.
		static Timer aTimer = new Timer(1000);
		static Timer DurationTimer = new Timer(1000);
		static private bool DurationTimerStarted=false;
		static private bool ShutDown=false;
		static private bool CounterTestConidtion=false;

		//  Counters -Constructor
		public Counters(){}
		
		//  SetCounter - Sets counter info in main controller static variables
		public static void SetCounter(string obj,string inst,string counter,long threshold,int duration ){
            Storage.objectName = obj;
            Storage.instanceName = inst;
            Storage.counterName = counter;
            Storage.threshold = threshold;
            Storage.duration = duration;
		}
		public static string GetObject(){
			return Storage.objectName;
		}
		public static string GetInstance(){
			return Storage.instanceName;
		}
		public static string GetCounter(){
			return Storage.counterName;
		}
		public static long GetThreshold(){
			return Storage.threshold;
		}
		public static int GetDuration(){
			return Storage.duration;
		}
		
		/* Start Counter-Starts a new performance counter, 
		 * Registers the ontimerevent method to run every second at the elapsed event
		 * loads values related to properly HOWTO shutdown according to
		 * HighWater, should it drop below, and the duration of high 
		 * usage to start the shutdown.
		 */
		static private PerformanceCounter theCounter;
		/// <summary>
		/// Returns false without starting the timer when the category or counter does not exist, so
		/// callers must check the result.
		/// </summary>
		static public bool StartCounter(){
			if(!PerformanceCounterCategory.Exists(Storage.objectName))
				return false;
			if(!PerformanceCounterCategory.CounterExists(Storage.counterName,Storage.objectName))
				return false;
			theCounter = new PerformanceCounter(Storage.objectName,Storage.counterName,Storage.instanceName);
			// hook up the ontimedevent method, it runs every second
			aTimer.Elapsed-=new ElapsedEventHandler(Counters.OnTimedEvent);
			aTimer.Elapsed+=new ElapsedEventHandler(Counters.OnTimedEvent);
			aTimer.AutoReset=true;
			aTimer.Start();
			return true;
		}// end start counter
				
		/* OnTimedEvent - ran every second by a running performance counter object
		 * 		It reads the value of the counter, and will take action based on the use 
		 *		being higher than a threshold value, parameter.  Or higher.
		 *
		 *		What ever the action may be, if the the use is high for at least the duration value,
		 *		The system is shutdown.
		 *
		 *		if the use drops before the duration time is finished,
		 * 		shutdown is dissabled again until the threshold is reached again, 
		 * 		at which time the duration timer starts over, if the use remains above the threshold, 
		 * 		the shutdown should finally occur.
        *
        * 		if the use fluctuates above and below on occassion, the system will not shutdown, 
		* 		unless the uses continues to remain above the threshold for the duration.
		 */
        public static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            float myThreshold, myCounter;

            myThreshold = GetThreshold();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so this runs off the UI
            // thread.
            myCounter = theCounter.NextValue();


            // check to see if the counter value just read drops below threshold
            // to determine if shutdown should occur.
            if (GetDropsBelow())
            {
                // Strictly less: a reading equal to the threshold does not meet the drops-below
                // condition.
                if (myCounter < myThreshold)
                    CounterTestConidtion = true;
                else
                    CounterTestConidtion = false;
            }





            // check to see if the counter value just read climbs above threshold
            // to determine if shutdown should occur.
            if (GetDropsBelow() != true)
            {
                // Strictly greater: a reading equal to the threshold does not meet the condition.
                if (myCounter > myThreshold)
                    CounterTestConidtion = true;
                else if (myCounter == 0)
                {
                    // people reported this WMI counter sometimes reads zero erroneously
                    // if zero, do nothing, regard it as a bad counter reading
                }
                else
                    CounterTestConidtion = false;
            }


            if (CounterTestConidtion) // if system utilization of perfcounter is right
            {	// if duration timer is not already running, start it
                if (DurationTimerStarted != true)
                {
                    // set duration timer up
                    DurationTimerStarted = true;
                    // The duration is in seconds and the interval in milliseconds. For example, a
                    // duration of 30 gives 30000 ms.
                    DurationTimer.Interval = GetDuration() * 1000;
                    DurationTimer.Elapsed -= new ElapsedEventHandler(Counters.OnDurationEvent);
                    DurationTimer.Elapsed += new ElapsedEventHandler(Counters.OnDurationEvent);
                    // The duration timer fires once. ShutDown is raised only if no tick in between
                    // found the condition false.
                    DurationTimer.AutoReset = false;
                    DurationTimer.Start();
                }//end if duration timer is not already started
            }// end if counter value is right, it's time to start duration timer
            else// if counter can't start timer, kill and reset timer if it's already running
            {
                // Any tick that misses the condition restarts the whole duration, so the usage
                // must hold for an unbroken span.
                if (DurationTimerStarted == true)
                {
                    DurationTimer.Stop();
                    DurationTimerStarted = false;
                    ShutDown = false;
                }// end if timer is running
            }//end if counter can't start duration timer, kill it if it's running
        }//end ontimedevent method
		
		/* OnDurationEvent  Ran by the duration timer when the event completes
		 * shutdown condition becomes true, all counting and timers are stopped.
		 * shutdown operation begins.  NOTE:  when stopcounter() does its thing
		 * The controller method is notified that the last chance is here to cleanup
		 * and save anything the user wants to save before shutting down, this
		 * is for saving data from active programs.
		 */
		public static void OnDurationEvent(Object source, ElapsedEventArgs e){
			DurationTimer.Stop();
			DurationTimerStarted=false;
			// ShutDown stays true until StopCounter or a failed tick resets it. TimeToShutDown is
			// polled for it.
			ShutDown = true;
		}
		
		//returns a value, use of the set up resource as a string
		public static string GetUsage()
        {
			return theCounter.NextValue().ToString();
		}
				   
		/*  StopCounter - Stop counter stops both timers, closes perfmon session, if one is running,
		 * resets all shutdown values.
		 */
		public static void StopCounter() {
			if(aTimer.Enabled == true)
				aTimer.Stop();
			if(theCounter != null)
				theCounter.Close();
			if(DurationTimer.Enabled == true)
				DurationTimer.Stop();
				
        	// The flags are reset even if the timers were not running, so a later StartCounter
        	// begins from a clean state.
        	DurationTimerStarted=false;
        	ShutDown=false;
        	CounterTestConidtion=false;
		}// end stop
				
		/* TimeToShutDown - returns a true/fasle value, so main timer knows
		 * whether or not to go into the shutdown routine, 
		 * this is true only if the use stays above threshold for duration
		 *  this has no bearing on standard shutdown logic
		 */
		public static bool TimeToShutDown(){
			return ShutDown;
		}
		public static void SetDropsBelow(bool drops){
            Storage.CounterDropsBelow = drops;
		}
		public static bool GetDropsBelow(){
            return Storage.CounterDropsBelow;
		}
	}
}
