// Stand-in for the phone: launches MainActivity as Android does, shows the current page on the terminal,
// and reads lines until end of input: "<entry>=<text>" types into that Entry, a button's text taps it.
using System.Collections.Concurrent;
using System.Reflection;
using Xamarin.Forms;
using ZalreTo.Droid;

public static class Phone
{
    static readonly Looper looper = new();

    public static void Main()
    {
        Launch();
        for (string line; (line = Console.ReadLine()) != null;)
            Input(line);
    }

    public static void Launch()
    {
        typeof(MainActivity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new MainActivity(), [null]);
        Show(Application.Current.MainPage);
    }

    public static void Input(string line)
    {
        SynchronizationContext.SetSynchronizationContext(looper);
        var page = Application.Current.MainPage;
        var typed = line.Split('=', 2);
        if (typed.Length == 2)
            page.FindByName<Entry>(typed[0])?.Text = typed[1];
        else
            page.Views.OfType<Button>().FirstOrDefault(button => button.Text.Trim() == line.Trim())?.SendClicked();
        looper.Run();
        Show(page);
        if (Application.Current.MainPage != page)
            Show(Application.Current.MainPage);
    }

    static void Show(Page page)
    {
        Console.WriteLine($"=== {page.GetType().Name}");
        foreach (var view in page.Views)
        {
            if (view is Entry entry)
                Console.WriteLine($"[{entry.StyleId ?? entry.Placeholder}] {entry.Text}");
            else if (view is Button button)
                Console.WriteLine($"({button.Text.Trim()})");
            else if (view is Label label)
                Console.WriteLine(label.Text);
        }
    }

    // Android's main looper: runs the continuations of the app's async handlers on the phone's own thread, until they end.
    class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> work = new();
        int pending;

        public override void Post(SendOrPostCallback callback, object state) => work.Add(() => callback(state));
        public override void OperationStarted() => pending++;
        public override void OperationCompleted() => pending--;

        public void Run()
        {
            while (pending > 0)
                work.Take()();
        }
    }
}
