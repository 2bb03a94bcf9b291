/*
 * Shows the device id and a note taken from the shared static Valores values, and offers four
 * actions. It can take a rear-camera photo, display it and upload it as multipart form data, or
 * send the edited note as JSON. It can also open the stored URL in a browser, or clear the shared
 * values and return to the Login page.
 */
using ZalreTo.Api;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static ZalreTo.Login;

namespace ZalreTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page : ContentPage
    {
        Save_Guia Save_Guia= new Save_Guia();
        public Page()
        {
            InitializeComponent();

            // Fields are filled once at construction, so later changes to Valores are not shown
            // until a new Page is created.
            data();
        }
        private void data()
        {
            ID_Device.Text = Valores.Device_Id;
            Datos.Text = Valores.Note;
        }
        /// <summary>
        /// Serialized by Save_Clicked; with Newtonsoft defaults the JSON keys are "Id" and "Note".
        /// </summary>
        public class ShipmentNote
        {
            public int Id { get; set; }
            public string Note { get; set; }

        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {

                MediaFile LastFoto;
                var mediaOptions = new Plugin.Media.Abstractions.StoreCameraMediaOptions()
                {
                    DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Rear,
                    Name = DateTime.Now.ToString("yyyyMMdd_HHmmss"),
                    Directory = "ZalreTo",
                    SaveToAlbum = true,


                };
                var media = CrossMedia.Current;
                 LastFoto = await media.TakePhotoAsync(mediaOptions);

                // A null result skips display, upload and the success alert, and shows no message.
                if (LastFoto != null)
                {
                    // The factory reopens the photo file each time the image source asks for a
                    // stream.
                    ImgCamera.Source = ImageSource.FromStream(() =>
                    {
                        return LastFoto.GetStream();
                    });

                    ObtenerHttpClienteFactory();

                    using (HttpClient client = HttpClientFactory.Create())
                    {
                        var baseUrl = Servicios.Api + "/api/User/SaveImage";
                        string foto = LastFoto.Path;
                        string Id = Valores.Device_Id;

                        using (MultipartFormDataContent formData = new MultipartFormDataContent())
                        {
                            // Reads the local copy the plugin saved at LastFoto.Path.
                            FileStream fs = File.OpenRead(@foto);

                            // The part is named "archivo", and the device id is sent as its file
                            // name instead of the photo's name.
                            formData.Add(new StreamContent(fs), "archivo", Id);

                            var response1 = await client.PostAsync(baseUrl, formData);
                            // A non-success status throws here, so the user sees the error alert
                            // instead of the success one.
                            response1.EnsureSuccessStatusCode();
                        }
                    }

                    await DisplayAlert("Good job", "Image saved successfully", "Ok");
                }
            }
            catch (Exception)
            {
                // Camera, file and HTTP failures all end in this one message.
                await DisplayAlert("Alert!", "Error saving image", "Ok");
            }


        }

            private static object ObtenerHttpClienteFactory()
        {
           
                return new NotImplementedException();


            
        }
      
        private async void Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Pairs the stored Id with the current, possibly edited, text of Datos.
                string Llavejson = JsonConvert.SerializeObject(new ShipmentNote()
                {
                    Id = Valores.Id,
                    Note = Datos.Text

                });
                Save_Guia.Post(Servicios.Api + "/api/User/Update",Llavejson,null);
            }
            catch (Exception)
            {
                await DisplayAlert("Alert!", "Error saving text", "Ok");
            }



        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            try
            {
                await Browser.OpenAsync(Valores.Url, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                // A failure to open the browser is ignored without telling the user.
                return;
            }
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            // Every shared value goes back to its default so the next login starts empty;
            // replacing MainPage then discards this page.
            Valores.Id = 0;
            Valores.User = string.Empty;
            Valores.Pin = 0;
            Valores.Device_Id = string.Empty;
            Valores.Note = string.Empty;
            Valores.Url = string.Empty;

            App.Current.MainPage = new Login();

        }
    }
}
