using System;

namespace LORRIRIA.Security
{
    /// <summary>
    /// What a user's group allows; a group keeps its permissions as these flags.
    /// </summary>
    [Flags]
    public enum UserPermissions : long
    {
        None = 0,
        MoveDeleteDatasets = 1,
        MoveDeleteReports = 2,
        DismissAlarms = 4,
        AcknowledgeAlarms = 8,
        All = MoveDeleteDatasets | MoveDeleteReports | DismissAlarms | AcknowledgeAlarms
    }
}
