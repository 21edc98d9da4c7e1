using System.Collections.Generic;
using UccAPI;
using UccSipPhone;
using Xunit;

namespace Tests.UccAPI
{
    public class SoundDeviceTests
    {
        /// <summary>
        /// The sound test as Help → Sound test runs it: the phone client lists the SIP stack's
        /// devices, chooses them from the settings, and the device test runs the chosen pair on the
        /// stack's clock and measures 20-ms frames in both directions; a device the stack does not
        /// have fails the test.
        /// </summary>
        [Fact]
        public void SoundTestMeasuresTheChosenDevices()
        {
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", false, "UccApiSoundTest", false, false, false, false, "");
            try
            {
                var microphones = new List<UccSipAudioDevice>();
                connection.PhoneClient.GetAvailableMicrophoneDevices(ref microphones);
                int microphone = -2, speakers = -2;
                connection.PhoneClient.GetCurrentVoiceDevices(ref microphone, ref speakers);
                Assert.Contains(microphones, d => d.PjSuaDeviceId == microphone && d.HasMicrophone);

                UccSipAudioTestResult result = null;
                Assert.True(connection.PhoneClient.SystestAudioDeviceTest(speakers, microphone, ref result));
                Assert.Equal(150, result.Play.FrameCount);
                Assert.Equal(150, result.Rec.FrameCount);
                Assert.Equal(20, result.Play.AvgInterval);
                Assert.Equal(0, result.RecDriftPerSec);

                Assert.False(connection.PhoneClient.SystestAudioDeviceTest(speakers, 7, ref result));
            }
            finally
            {
                connection.Dispose();
            }
        }
    }
}
