/*
 * Gives the current Unix time in whole seconds, with the fraction dropped by the long cast.
 */
using System;

namespace dscore
{
    public class Time
    {
        public Time()
        {
        }
        public static long time
        {
            get { return (long)(DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds; }
        }

    }
}
