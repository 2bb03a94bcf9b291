using System;

namespace ZalreTo
{
    /// <summary>
    /// The logged-in device, shared by the whole app. It is static, so only one login is held at a
    /// time.
    /// </summary>
    class Valores
    {
        public static int Id { get; set; }
        public static string User { get; set; }
        public static int Pin { get; set; }
        public static string Device_Id { get; set; }
        public static string Note { get; set; }
        public static string Url { get; set; }
    }

    // The two services' addresses: a setting each, whose default is the service's own address.
    class Servicios
    {
        /// <summary>
        /// Read on every access, so a changed setting applies to the next request.
        /// </summary>
        public static string Tracking => Environment.GetEnvironmentVariable("ZALRETO_TRACKING") ?? "https://tracking-service.example";
        public static string Api => Environment.GetEnvironmentVariable("ZALRETO_API") ?? "https://api.zalreto.example";
    }
}
