/*
 * Creates the Forms application and shows the Login page as its first screen.
 */
using Xamarin.Forms;

namespace ZalreTo
{
    public class App : Application
    {
        public App()
        {
            MainPage = new Login();
        }
    }
}
