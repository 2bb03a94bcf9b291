/*
 * Drives the app end to end as a user would. A static constructor starts the server once on a free
 * loopback port and points both settings at it. Each test then relaunches the app, types and taps
 * through Phone, and checks the pages, the printed lines and the stored image. The settings and
 * Application.Current are shared by the whole process, so TapWith restores a changed setting right
 * after its tap.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xamarin.Forms;
using Xunit;

// The app's jobs, run as the phone runs them: MainActivity -> App -> pages -> DBApi/Save_Guia -> the server replacement.
public class Jobs
{
    static readonly string Server = "http://127.0.0.1:" + FreePort();
    static readonly string Images = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// xUnit creates one instance per test, so this buffer holds only that test's console output,
    /// alerts and browser lines included.
    /// </summary>
    readonly StringWriter terminal = new();

    static Jobs()
    {
        var arguments = new[] { "--urls", Server, "--Images", Images };
        // The entry point blocks while serving, so it runs on a pool thread; the loop then polls
        // for up to about 10 seconds (100 tries of 100 ms) until the port accepts connections.
        Task.Run(() => Assembly.Load("Server").EntryPoint.Invoke(null, [arguments]));
        for (var tries = 0; tries < 100 && !Listening(new Uri(Server).Port); tries++)
            Thread.Sleep(100);
        Environment.SetEnvironmentVariable("ZALRETO_TRACKING", Server);
        Environment.SetEnvironmentVariable("ZALRETO_API", Server);
    }

    public Jobs()
    {
        // Redirected before Launch so the first page's printout also lands in this test's buffer.
        Console.SetOut(terminal);
        Phone.Launch();
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free port, and stopping the listener releases it, so the
        // number also serves as an address nobody listens on.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static bool Listening(int port)
    {
        try
        {
            new TcpClient("127.0.0.1", port).Dispose();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns whatever page is current after the tap: Login again on failure, the device page on
    /// success, as the tests expect.
    /// </summary>
    static Page LogIn(string user, string pin)
    {
        Phone.Input("txtUser=" + user);
        Phone.Input("txtPassword=" + pin);
        Phone.Input("Login");
        return Application.Current.MainPage;
    }

    static void TapWith(string setting, string address, string button)
    {
        Environment.SetEnvironmentVariable(setting, address);
        Phone.Input(button);
        // Restored at once so later steps reach the running server again.
        Environment.SetEnvironmentVariable(setting, Server);
    }

    [Fact]
    public void StartShowsLogin()
    {
        var login = Assert.IsType<ZalreTo.Login>(Application.Current.MainPage);
        Assert.NotNull(login.FindByName<Entry>("txtUser"));
        Assert.NotNull(login.FindByName<Entry>("txtPassword"));
        Assert.Contains(login.Views, view => view is Button button && button.Text == "Login");
    }

    [Fact]
    public void LogInNeedsTheDevicesPin()
    {
        // A non-numeric PIN, a wrong numeric PIN and an unreachable tracking address each produce
        // a different message.
        Assert.Equal("PIN error!!", LogIn("12345", "abcd").FindByName<Label>("LblResult").Text);
        Assert.Equal("Pin Error!!", LogIn("12345", "2222").FindByName<Label>("LblResult").Text);
        TapWith("ZALRETO_TRACKING", "http://127.0.0.1:" + FreePort(), "Login");
        Assert.Equal("Connection error!!", Application.Current.MainPage.FindByName<Label>("LblResult").Text);
        var page = Assert.IsType<ZalreTo.Page>(LogIn("12345", "1111"));
        // User 12345 selects the device whose Device_Id ends in 12345, through the server's
        // EndsWith match.
        Assert.Equal("a1b2c3d4e5f12345", page.FindByName<Label>("ID_Device").Text);
        Assert.Equal("REF-0001", page.FindByName<Entry>("Datos").Text);
    }

    [Fact]
    public void SaveTextKeepsTheNoteForTheNextLogIn()
    {
        LogIn("67890", "2222");
        Phone.Input("Datos=REF-0099");
        Phone.Input("Save Text");
        Assert.DoesNotContain("Error saving text", terminal.ToString());
        TapWith("ZALRETO_API", Server + "/missing", "Save Text");
        Assert.Contains("[Alert!] Error saving text", terminal.ToString());
        Phone.Input("Log out");
        // Logging in again reads the note back from the server, so the text saved before the
        // failed attempt is what persists.
        Assert.Equal("REF-0099", LogIn("67890", "2222").FindByName<Entry>("Datos").Text);
    }

    [Fact]
    public void TrackOnMapOpensTheDevicesUrl()
    {
        LogIn("12345", "1111");
        Phone.Input("Track On Map");
        Assert.Contains("Browser: https://maps.example/track/1", terminal.ToString());
    }

    [Fact]
    public void AddPhotoSendsThePictureUnderTheDeviceId()
    {
        var picture = Path.GetTempFileName();
        File.WriteAllBytes(picture, [1, 2, 3, 4]);
        Environment.SetEnvironmentVariable("ZALRETO_CAMERA", picture);
        LogIn("12345", "1111");
        Phone.Input("Add Photo");
        Assert.Contains("[Good job] Image saved successfully", terminal.ToString());
        Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(Path.Combine(Images, "a1b2c3d4e5f12345")));

        TapWith("ZALRETO_API", "http://127.0.0.1:" + FreePort(), "Add Photo");
        Assert.Contains("[Alert!] Error saving image", terminal.ToString());

        // Cleared so that the earlier success line cannot satisfy the DoesNotContain check below.
        terminal.GetStringBuilder().Clear();
        TapWith("ZALRETO_API", Server + "/missing", "Add Photo");
        Assert.DoesNotContain("Good job", terminal.ToString());
        Assert.Contains("[Alert!] Error saving image", terminal.ToString());
    }

    [Fact]
    public void LogOutClearsTheDevice()
    {
        LogIn("12345", "1111");
        Phone.Input("Log out");
        Assert.IsType<ZalreTo.Login>(Application.Current.MainPage);
        Assert.Equal("Pin Error!!", LogIn("12345", "2222").FindByName<Label>("LblResult").Text);
    }
}
