using System;

namespace PreSessionValidator
{
    public class Validator
    {
        public bool ValidateSession(string strSession, int nSeconds=5)
        {
            string strDecoded = SessionCodec.Decode(strSession);

            DateTime time = DateTime.ParseExact(strDecoded, "HHmmssffff", System.Globalization.CultureInfo.InvariantCulture);

            TimeSpan diff = HighResolutionDateTime.Now - time;
            if(diff.TotalSeconds < nSeconds)
                return true;
            else
                return false;
        }
    }
}
