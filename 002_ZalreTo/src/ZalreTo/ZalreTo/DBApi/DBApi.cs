using System;

namespace ZalreTo.Api
{
    class DBApi
    {
    }

    class Save_Guia 
    {
        public Object Post(string url, string json, string autorizacion=null)
        {
            try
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
                var jsonString = Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content);
                string encrip = Convert.ToString(Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content));

                return  jsonString;
            }
            catch (Exception ex)
            {
                return null;
            }
        }      
    }
}
