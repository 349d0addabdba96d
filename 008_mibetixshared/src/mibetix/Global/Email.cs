namespace mibetix.Global
{
    /// <summary>
    /// Which of a contact's addresses its DefaultEmail names: the work or the personal one.
    /// </summary>
    public enum Email
    {
        Work = 0,
        Personal = 1
    }
}
