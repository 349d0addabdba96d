namespace mibetix.shared.ModelsCore
{
    //Get server time without date time kind.  all client code can handle dates as is from server with this instead of DateTime.Now
    public static class DateTimeProvider
    {
        /// <summary>
        /// Strips the Kind so the value serializes without an offset and clients show server local
        /// time unchanged.
        /// </summary>
        public static DateTime Now => DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
    }
}
