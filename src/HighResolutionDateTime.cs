using System;

namespace PreSessionValidator
{
    static class HighResolutionDateTime
    {
        // DateTime.Now reads the system clock in 100 ns ticks, enough for the token's ten-thousandths of a second
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
