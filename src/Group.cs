/*
 * Owns a fixed set of robots driven by one background thread. The constructor builds and
 * initialises the robots, and start launches the thread. The thread logs each robot in, in turn,
 * then loops over every robot's run, pausing 100 ms after each one. stop interrupts the thread,
 * and the loop ends at its next blocking sleep.
 */
using System.Threading;
using FennoDex.Log;

/// <summary>
/// Group.
/// </summary>
public class Group
{
		private int capacity = 10;
		private Thread myThread;
		private Robot[] robots;

		public Group (int capacity,string[] robotComponents)
		{
				this.capacity = capacity;
				myThread = new Thread(this.run);
				this.robots = new Robot[this.capacity];
				for(int i=0;i<this.capacity;i++)
				{
						Robot robot = new Robot();
						this.robots[i] = robot;
						robot.init(robotComponents);
				}
		}
	
		public void start()
		{
				myThread.Start();
		}

		public void stop()
		{
				myThread.Interrupt();
		}

		private void run()
		{ 
				for(int i=0;i<this.capacity;i++)
				{
						this.robots[i].login();
				}
		
				try
				{
						while(true)
						{
								for(int i=0;i<this.capacity;i++)
								{
										this.robots[i].run();
										Thread.Sleep(100);
								}
						}
				}
				catch(ThreadInterruptedException)
				{
						Logger.i("thread has been shut down.");
				}
		}
}
