/*
 * Times a named operation between start and end calls, logging a Dbg warning when it lasts 100 ms
 * or more; start must come before end.
 */
using System;
using UnityEngine;

namespace KBEngine
{

public class Profile
{
	private DateTime startTime;
	private string _name = string.Empty;

	public Profile(string name)
	{
		_name = name;
	}
	
	~Profile()
	{
	}
	
	public void start()
	{
		startTime = DateTime.Now;
	}
	
	public void end()
	{
		TimeSpan elapsed = DateTime.Now - startTime;
		
		// For example, 250.7 ms passes this check and is logged as 250 ms, because the cast
		// truncates.
		if(elapsed.TotalMilliseconds >= 100)
		{
			Dbg.WARNING_MSG("Profile::profile(): '" + _name + "' took " + (long)elapsed.TotalMilliseconds + " ms");
		}
	}
}

} // end namespace
