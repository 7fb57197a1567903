namespace Dravidor.Business
{
    /// <summary>
    /// Labels shown in the documents.
    /// </summary>
    public static class StringsBiz
    {
        public const string Client = "Client";
        public const string Date = "Date";
        public const string Project = "Project";
    }
}
