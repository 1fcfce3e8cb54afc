using System.Threading.Tasks;
using Pritatro;
using Xunit;

namespace Tests.PritatroUtil
{
    public class UtilTests
    {
        [Fact]
        public void HexTextIsCheckedToTheEndAndAudioCountIsSixteenBits()
        {
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0x2C }, Util.StringToHexVal("0a1b2c"));
            // Only the last two characters are invalid, so the whole string has to be checked.
            Assert.Null(Util.StringToHexVal("0A1BZZ"));

            int length = 0;
            var payload = new byte[515];
            // Only the second byte of the count is set, so the count is zero unless both bytes are
            // read.
            payload[1] = 1;
            Assert.True(Util.ValidAudioPayload(ref length, payload));
            Assert.Equal(515, length);
        }

        [Fact]
        public void CommandOutputLargerThanThePipeAndOutputClosedBeforeExitGiveTheExitCode()
        {
            string output = null;
            // 200000 bytes on each of stdout and stderr exceed a pipe buffer. Running it on a task
            // with a 20 s wait turns a deadlock into a failure instead of a hang.
            var run = Task.Run(() => Util.ExecuteCommand("sh", "-c \"head -c 200000 /dev/zero | tr '\\0' x; head -c 200000 /dev/zero >&2\"", true, out output));
            Assert.True(run.Wait(20000));
            Assert.Equal(0, run.Result);
            Assert.Equal(200000, output.Length);

            // stdout is closed a second before exit; the exit code 3 must still be returned and
            // "out" kept.
            Assert.Equal(3, Util.ExecuteCommand("sh", "-c \"echo out; exec >&-; sleep 1; exit 3\"", out output));
            Assert.Equal("out\n", output);
        }

        [Fact]
        public void DegreesWithoutSignAreUnsignedAndWithSignKeepItUnderOneDegree()
        {
            Assert.Equal("33° 30' 0\" N", Util.DegreeToDegreeMinSec(33.5, true, false));
            // The sign is kept even though the whole degrees are 0.
            Assert.Equal("-0° 30' 0\"", Util.DegreeToDegreeMinSec(-0.5, false, true));
        }
    }
}
