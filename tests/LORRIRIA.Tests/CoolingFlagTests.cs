using System.Collections.Generic;
using LORRIRIA.Reports;
using Xunit;

namespace LORRIRIA.Tests
{
    public class CoolingFlagTests
    {
        [Fact]
        public void Threshold_IsRoundedToTwoDecimalsAndNotifiesOnlyOnChange()
        {
            var flag = new CoolingFlag("Chill", 20.0);
            var changed = new List<string>();
            flag.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            flag.Threshold = 37.456;
            flag.Threshold = 37.46;

            Assert.Equal(37.46, flag.Threshold);
            Assert.Equal(new[] { nameof(CoolingFlag.Threshold) }, changed);
        }
    }
}
