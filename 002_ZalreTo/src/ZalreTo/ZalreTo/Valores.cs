namespace ZalreTo
{
    class Valores
    {
        public static int Id { get; set; }
        public static string User { get; set; }
        public static int Pin { get; set; }
        public static string Device_Id { get; set; }
        public static string Note { get; set; }
        public static string Url { get; set; }
    }
}
