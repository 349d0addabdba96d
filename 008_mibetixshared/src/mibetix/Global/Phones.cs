namespace mibetix.Global
{
    /// <summary>
    /// Which of a contact's numbers its DefaultPhone names (the order Customers_Contacts.DefPhone reads them in).
    /// </summary>
    public enum Phones
    {
        Work = 0,
        Home = 1,
        Mobile = 2,
        HomeMobile = 3
    }
}
