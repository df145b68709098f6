/*
 * Three one-shot timer callbacks lock the class's Type object and wait on it; after two seconds
 * Main wakes all, and they resume one at a time as each reacquires the lock.
 */
using System;
using System.Threading;
 
namespace PulseAllDemo
{
	class MonitorPulseDemo
	{
		[STAThread]
		static void Main(string[] args)
		{
			Timer t1 = new Timer(new TimerCallback(MySyncMethod),"Eins",100,0);
			Timer t2 = new Timer(new TimerCallback(MySyncMethod),"Zwei",100,0);
			Timer t3 = new Timer(new TimerCallback(MySyncMethod),"Drei",100,0);
			
			Thread.Sleep(2000);
			
			lock (typeof(MonitorPulseDemo)) {
				Monitor.PulseAll(typeof(MonitorPulseDemo));
				Console.WriteLine("PulseAll");
			}
			
			Console.ReadLine();
		}
		
		public static void MySyncMethod(object Context) {
			Console.WriteLine(Context+": Enter");
			
			lock (typeof (MonitorPulseDemo))
			{
				Console.WriteLine(Context+": Got Lock, Enter Wait");
				// Wait releases the lock so the other callbacks can also enter.
				Monitor.Wait(typeof(MonitorPulseDemo));
				Console.WriteLine(Context+": End Wait");
				Thread.Sleep(3000);
				Console.WriteLine(Context+": Release Lock");
			}
		}
	}
}
