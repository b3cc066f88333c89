namespace LORRIRIA.Security
{
    /// <summary>
    /// The outcome of checking a username and password.
    /// </summary>
    public enum LoginValidationResult
    {
        Valid,
        InvalidUsername,
        InvalidPassword,
        Deactivated
    }
}
