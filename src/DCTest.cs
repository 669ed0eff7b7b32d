/*
 * Queues 300 enter-game events, more than EVENT_MAX_WAIT_NUM allows.
 */
using System;

[Serializable]
public class DCTest
{
	public DCTest ()
	{
	}
	
	static public void TestCase_01()
	{
		int i;
		for(i=0;i<300; i++)
			DataCollectManager.AddEvent(DCEvent.GenerateEnterGameEvent());
	}
}
