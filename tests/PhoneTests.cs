/*
 * Launches a stubbed phone once and checks that the device log shows the splash screen and
 * notification channel, and that the app ends on the calculator page.
 */
using Stubs.Device;
using Xunit;

namespace Tests
{
    public class PhoneTests
    {
        [Fact]
        public void LaunchRunsTheMainActivityToTheCalculator()
        {
            using var phone = new Phone();

            var screen = phone.Launch();

            Assert.Contains("device: splash screen shown for MainActivity", screen);
            Assert.Contains("device: notification channel channel_01 \"Channel1\"", screen);
            Assert.StartsWith("== HeadingFooterPage", phone.Screen());
            Assert.Contains("\nAC\n", screen);
        }
    }
}
