using Xamarin.Forms;
using Xunit;

// The app's jobs, run as the phone runs them: MainActivity -> App -> pages -> DBApi/Save_Guia -> server.
public class Jobs
{
    readonly StringWriter terminal = new();

    public Jobs()
    {
        Console.SetOut(terminal);
        Phone.Launch();
    }

    [Fact]
    public void StartShowsLogin()
    {
        var login = Assert.IsType<ZalreTo.Login>(Application.Current.MainPage);
        Assert.NotNull(login.FindByName<Entry>("txtUser"));
        Assert.NotNull(login.FindByName<Entry>("txtPassword"));
        Assert.Contains(login.Views, view => view is Button button && button.Text == "Login");
    }
}
