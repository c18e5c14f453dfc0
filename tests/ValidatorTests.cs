/*
 * Checks that a token made by encoding a time of day as ten digits passes only while recent
 * enough, that the codec maps a fixed pair both ways, and that malformed tokens throw.
 */
using System;
using Xunit;

namespace PreSessionValidator
{
    public class ValidatorTests
    {
        private static string MakeSession(DateTime time)
        {
            // The digits are hours, minutes, seconds and ten-thousandths, so 13:45:07.1234 gives
            // 1345071234.
            return SessionCodec.Encode(time.ToString("HHmmssffff"));
        }

        [Fact]
        public void ValidateSession_AcceptsFreshTokenAndRefusesOldOneUnderDefault()
        {
            Validator validator = new Validator();
            string strOld = MakeSession(HighResolutionDateTime.Now.AddSeconds(-10));

            Assert.True(validator.ValidateSession(MakeSession(HighResolutionDateTime.Now)));
            // A token ten seconds old fails under the default limit but passes with a 60-second
            // limit.
            Assert.False(validator.ValidateSession(strOld));
            Assert.True(validator.ValidateSession(strOld, 60));
            // a time of day later than now was made yesterday
            Assert.False(validator.ValidateSession(MakeSession(HighResolutionDateTime.Now.AddSeconds(30)), 60));
        }

        [Fact]
        public void SessionCodec_MatchesAesCounterVectorBothWays()
        {
            Assert.Equal("A40E6E6503", SessionCodec.Encode("2052132393"));
            Assert.Equal("2052132393", SessionCodec.Decode("A40E6E6503"));
        }

        [Fact]
        public void ValidateSession_ThrowsOnMalformedTokens()
        {
            Validator validator = new Validator();

            Assert.Throws<ArgumentOutOfRangeException>(() => validator.ValidateSession("ABC"));
            // Hour 99 is no valid time of day, so this token throws FormatException.
            Assert.Throws<FormatException>(() => validator.ValidateSession(SessionCodec.Encode("9999999999")));
        }
    }
}
