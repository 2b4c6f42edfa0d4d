namespace Classes
{
    public static partial class IO
    {
        /// <summary>Stamps the last access of the shop account (LastAccess as an invariant "s" time).</summary>
        public static void UpdateService(ServicesLogin servicesLogin, string culture, string user, string lastAccess) =>
            ClaseDB.UpdateService(servicesLogin, user, lastAccess, culture);
    }
}
