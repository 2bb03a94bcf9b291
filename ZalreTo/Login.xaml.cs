/*
 * Handles the login button: the user name and numeric PIN are serialized to JSON and posted to the
 * tracking service's user endpoint, then Valores.Device_Id decides whether the main page is
 * replaced or an error shown.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalreTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        Api.DBApi dBApi = new Api.DBApi();

        public Login()
        {
            InitializeComponent();
        }

        public class Credentials
        {
            public int Pin { get; set; }
            public string User { get; set; }

        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws FormatException for text like "12a" and OverflowException
                // for "3000000000"; both reach the catch's PIN message.
                var user = JsonConvert.SerializeObject(new Credentials
                {
                    User = txtUser.Text,
                    Pin = Convert.ToInt32(txtPassword.Text),
                });
                dBApi.Post1(Servicios.Tracking + "/api/User", user, null);
                // Success is judged by Valores.Device_Id being set, not by anything returned from
                // Post1.
                if (Valores.Device_Id != null)
                {
                    LblResult.TextColor = Color.Green;
                    LblResult.Text = "Welcome!!";
                    Application.Current.MainPage = new Page();
                }
                else
                {
                    LblResult.TextColor = Color.Red;
                    LblResult.Text = "Pin Error!!";
                }


                }
                catch (Exception ex)
                {
                    LblResult.TextColor = Color.Red;
                    // Any other exception is shown as a connection error.
                    LblResult.Text = ex is FormatException || ex is OverflowException ? "PIN error!!" : "Connection error!!";
                }


            
        }
    }
}
