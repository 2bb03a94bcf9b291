// Stand-in for both web services the app calls: the tracking service (POST /api/User) and the API
// (POST /api/User/Update, /api/User/SaveImage), working on the devices in devices.json beside it.
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var devices = JsonSerializer.Deserialize<List<Device>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "devices.json")));
var images = Directory.CreateDirectory(app.Configuration["Images"] ?? "images").FullName;
var pascalCase = new JsonSerializerOptions();

app.Use((context, next) =>
{
    Console.WriteLine($"{context.Request.Method} {context.Request.Path}");
    return next(context);
});
app.MapPost("/api/User", (Login login) => Results.Json(devices
    .Where(device => device.Device_Id.EndsWith(login.User) && device.Pin == login.Pin)
    .Select(device => new { device.Id, login.User, device.Pin, device.Device_Id, device.Note, device.Url })
    .FirstOrDefault(), pascalCase));
app.MapPost("/api/User/Update", (Device update) => { devices.Find(device => device.Id == update.Id).Note = update.Note; });
app.MapPost("/api/User/SaveImage", async (HttpRequest request) =>
{
    var archivo = (await request.ReadFormAsync()).Files["archivo"];
    using (var stored = File.Create(Path.Combine(images, archivo.FileName)))
        await archivo.CopyToAsync(stored);
    Console.WriteLine($"Saved image {archivo.FileName}, {archivo.Length} bytes");
});
app.Run();

record Login(string User, int Pin);

class Device
{
    public int Id { get; set; }
    public string Device_Id { get; set; }
    public int Pin { get; set; }
    public string Note { get; set; }
    public string Url { get; set; }
}
