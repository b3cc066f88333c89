namespace LORRIRIA
{
    /// <summary>
    /// The buttons of a logger's LCD; each value is the command byte that presses it.
    /// </summary>
    public enum LCDButton : byte
    {
        Up = 1,
        Down = 2,
        OK = 3,
        Esc = 4,
        F1 = 5,
        F2 = 6,
        F3 = 7,
        F4 = 8
    }
}
