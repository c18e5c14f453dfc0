using System;

namespace PreSessionValidator
{
    public class Validator
    {
        public bool ValidateSession(string strSession, int nSeconds=5)
        {
            string strDecoded = SessionCodec.Decode(strSession);

            // A value like "1305070123" parses to 13:05:07.0123 on today's date. Any other shape
            // throws FormatException.
            DateTime time = DateTime.ParseExact(strDecoded, "HHmmssffff", System.Globalization.CultureInfo.InvariantCulture);

            // the token holds only the time of day: one later than now was made yesterday
            DateTime now = HighResolutionDateTime.Now;
            if (time > now)
                time = time.AddDays(-1);

            TimeSpan diff = now - time;
            // The limit is strict, so an age of exactly nSeconds fails.
            if(diff.TotalSeconds < nSeconds)
                return true;
            else
                return false;
        }
    }
}
