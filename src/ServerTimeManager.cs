using UnityEngine;

/// <summary>
/// Synchronizes the clients time with the server time on each client, taking into account a configured
/// refresh rate as well as the ping time lag.
/// </summary>
public class ServerTimeManager : MonoBehaviour
{
	/// <summary>
	/// The singleton instance available at all times
	/// </summary>
	public static ServerTimeManager instance;
	
	/// <summary>
	/// Time at which the last server time request was sent.
	/// Used to measure the ping for the average ping.
	/// </summary>
	private float timeBeforeSync;
	
	/*
	 * -------------------------------------------------
	 * 
	 * - The following set of values are used for calculations in Update to compare tick increments to see if its reached the refresh rate limit
	 * 
	 * Note: These are not exposed to the client so the only real way to access the server time is via the NetworkTime property
	 * 		 which is based on the values of the last server synchronization.
	 * 
	 * -------------------------------------------------
	 */
	private bool synchronized;
	/// <summary>
	/// lastServerTime and lastLocalTime form one anchor pair. NetworkTime adds the local time
	/// passed since lastLocalTime to lastServerTime.
	/// </summary>
	private double lastServerTime;
	private double lastLocalTime;
	
	/// <summary>
	/// Period between synchronization
	/// </summary>
	private readonly float period = 5f;
	/// <summary>
	/// Starts at 3 against a period of 5, so the first poll after the first sync comes about 2
	/// seconds later, not 5.
	/// </summary>
	private float lastRequestTime = 3f;
	
	/// <summary>
	/// By default, its set to false until the first synchronization. When false, this manager is effectively in sleep and will not do any server refreshing.
	/// This can be changed via the StopMonitor method.
	/// </summary>
	private bool running = false;	
	
	/// <summary>
	/// The average ping time of the client
	/// </summary>
	private double averagePing;
	
	/// <summary>
	/// The number of ping samples that exist
	/// </summary>
	private int pingCount = 0;
	
	/// <summary>
	/// How many ping times to average together
	/// </summary>
	private readonly int averagePingCount = 10;
	
	/// <summary>
	/// Array of calculated pings
	/// </summary>
	private double[] pingValues;
	
	/// <summary>
	/// The index into the ping array
	/// </summary>
	private int pingValueIndex = 0;

	
	/// <summary>
	/// Sets the singleton instance. Ensures its available for other objects once this awakes.
	/// </summary>
	void Awake(){
		// Set in Awake so that other objects can reach it from their Start.
		instance = this;
	}
	
	/// <summary>
	/// Initialize the time monitor.
	/// </summary>
	public void Init(){
		// init the ping values
		pingValues = new double[averagePingCount];
			
		// reset the ping count for a fresh calculation
		pingCount = 0;
		
		// reset the ping index
		pingValueIndex = 0;
		
		// start a clock for ping tracing
		timeBeforeSync = Time.time;
		
		// tell the smartfox to send a message for the server
		SmartFoxManager.instance.RequestServerTime();
	}
	
	/// <summary>
	/// An external object is calling this to update the server time.
	/// Calculate a new average ping if need be, then update the values
	/// that are used to calculate elapsed time.
	/// </summary>
	/// <param name='timeValue'>
	/// The current server time in milliseconds
	/// </param>
	public void Synchronize(double timeValue){
		
		// Round trip in milliseconds, from the request that set timeBeforeSync to this reply.
		// Time.time is in seconds, hence the factor of 1000.
		double ping = (Time.time - timeBeforeSync) * 1000;
		
		CalculateAveragePing(ping);
		
		// Half the average round trip is taken as the one-way delay, so the reported server time
		// is moved forward by that much. For example, a server value of 1,000,000 with an average
		// ping of 200 is stored as 1,000,100.
		double extrapolationPing = averagePing / 2f; // interpolation time
		lastServerTime = timeValue + extrapolationPing;
		lastLocalTime = Time.time;
		
		// Polling begins only after the first reply, so Init's single request is what wakes the
		// manager. Init must run first: it creates pingValues, which CalculateAveragePing writes
		// into.
		if(!running){
			running = true;
		}
		
		synchronized = true;
	}
	
	/// <summary>
	/// While awake (active and running) ensure we check for time sync
	/// </summary>
	void Update(){
		if(!running) return; // do nothing to save CPU time
		
		// check if our poll window is met yet
		if(lastRequestTime > period){
			// Restarting the ping clock here pairs it with this request. Replies that overlap or
			// arrive late would measure against the newest send.
			lastRequestTime = 0f;
			timeBeforeSync = Time.time;
			SmartFoxManager.instance.RequestServerTime();
		}else{
			lastRequestTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// The Current Server Time. Any object can access this value at any time.
	/// </summary>
	public double NetworkTime
	{
		get{
			// Moves forward with local time between syncs. For example, after the sync above at
			// Time.time 10 s, a read at 12.5 s gives 2500 + 1,000,100 = 1,002,600 ms.
			return ((Time.time - lastLocalTime) * 1000) + lastServerTime;
		}
	}
	
	/// <summary>
	/// The Average Ping Time. Any object can access this value at any time.
	/// </summary>
	public double AveragePing{
		get{
			return averagePing;
		}
	}

	/// <summary>
	/// Returns true if synchronized with the server.
	/// </summary>
	public bool IsSync{
		get{
			return synchronized;
		}
	}
	
	/// <summary>
	/// Retrieves the average ping over averagePingCount entries
	/// </summary>
	/// <param name='ping'>
	/// Ping.
	/// </param>
	private void CalculateAveragePing(double ping){
		// A ring buffer of the last averagePingCount samples. When full, the oldest sample is
		// overwritten.
		pingValues[pingValueIndex] = ping;
		
		// increment the index and reset if needed
		pingValueIndex++;
		if (pingValueIndex >= averagePingCount){
			pingValueIndex = 0;
		}
		
		// if we have not reached the max number of samples yet, in
		// the array that would be used to calculate the average ping,
		// increment the tracker
		if(pingCount < averagePingCount){
			// Until the buffer fills, only the first pingCount slots hold real samples. Because
			// the index starts at 0, those are exactly slots 0 to pingCount-1. For example, pings
			// of 100 and 300 give an average of 200, not 400/10.
			pingCount++;
		}
		
		// create a new sum
		double sum = 0;
		
		// add all known entries up
		for (int i = 0; i < pingCount; i++){
			sum += pingValues[i];
		}
		
		// average it out, saving the result
		averagePing = sum / (double)pingCount;
	}
	
	/// <summary>
	/// Stops synchronizing with the server. Please use very sparingly as it 
	/// effectively freezes server time at the last session, and can mess up
	/// other objects which rely on this class for event triggering
	/// </summary>
	public void StopMonitor(){
		// Clearing synchronized makes IsSync false. NetworkTime keeps running from the last
		// anchor. Only a new Synchronize call restarts polling.
		running = false;
		synchronized = false;
	}
}
