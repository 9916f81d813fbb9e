using Stubs.Device;
using Xunit;

namespace Tests
{
    public class TmpTwoPhones
    {
        [Fact]
        public void TwoPhones()
        {
            using (var phone = new Phone()) { phone.Launch(); phone.Do("tap 7"); }
            using var phone2 = new Phone();
            var s = phone2.Launch();
            s = phone2.Do("tap 7");
            s = phone2.Do("tap +");
            s = phone2.Do("tap 2");
            s = phone2.Do("tap =");
            Assert.Contains("\n9\n", s);
            Assert.DoesNotContain("crash", s);
        }
    }
}
