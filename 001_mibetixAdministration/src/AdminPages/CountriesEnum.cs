namespace mibetix.Administration.AdminPages
{
    /// <summary>
    /// The CountryID of each country the company can be set in, as the pages compare it (1 AU, 2 CA, 3 US, 4 GB).
    /// </summary>
    public enum CountriesEnum : long
    {
        Australia = 1,
        Canada = 2,
        US = 3,
        UK = 4
    }
}
