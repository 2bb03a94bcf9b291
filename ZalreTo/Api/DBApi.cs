/*
 * Posts a JSON body to a URL, with an optional Authorization header, and copies fields from the
 * JSON reply into the static Valores properties. DBApi.Post1 calls Save_Guia.Post, which throws
 * when the request fails, so Valores is then left unchanged.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ZalreTo.Api
{
    class DBApi
    {
        public void Post1(string url, string json, string autorizacion = null)
        {
            // A reply that is an array or a plain value becomes an empty object, so each field
            // below takes its fallback.
            var registro = new Save_Guia().Post(url, json, autorizacion) as JObject ?? new JObject();
            // Missing or null fields fall back to 0 or the empty string; for example, the reply
            // {"User":"a"} leaves Id and Pin at 0.
            Valores.Id = (int?)registro["Id"] ?? 0;
            Valores.User = (string)registro["User"] ?? string.Empty;
            Valores.Pin = (int?)registro["Pin"] ?? 0;
            // Device_Id has no fallback, so a missing field stores null.
            Valores.Device_Id = (string)registro["Device_Id"];
            Valores.Note = (string)registro["Note"] ?? string.Empty;
            Valores.Url = (string)registro["Url"] ?? string.Empty;
        }
    }

    class Save_Guia 
    {
        public Object Post(string url, string json, string autorizacion=null)
        {
            RestSharp.RestClient client = new RestSharp.RestClient(url);
            var request = new RestSharp.RestRequest(RestSharp.Method.POST);
            request.AddHeader("content-type", "application/json");
            request.AddParameter("application/json", json, RestSharp.ParameterType.RequestBody);

            if (autorizacion != null)
            {
                request.AddHeader("Authorization", autorizacion);
            }

            RestSharp.IRestResponse response = client.Execute(request);
            if (!response.IsSuccessful)
            {
                // Throws the transport error when there is one, otherwise an exception carrying
                // the status text.
                throw response.ErrorException ?? new Exception(response.StatusDescription);
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content);
        }      
    }
}
