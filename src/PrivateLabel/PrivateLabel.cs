using System;
using System.IO;
using System.Linq;

namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// The labels of this build: a private-label build is the program's file named after the
    /// private label; any other name presents the program under its own labels.
    /// </summary>
    public static class PrivateLabel
    {
        private static readonly PrivateLabelInfo[] privateLabels = { DorreDexPrivateLabelInfo.Instance };

        public static PrivateLabelInfo LabelingInformation { get; } =
            privateLabels.FirstOrDefault(l => l.ExeName == Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName)) ?? new PrivateLabelInfo();
    }
}
