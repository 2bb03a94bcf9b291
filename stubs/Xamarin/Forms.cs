// Stand-in for Xamarin.Forms and its XAML loader: the pages and views ZalreTo uses, holding their text,
// their events and their x:Name (as StyleId). Nothing renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Does nothing here, unlike Xamarin.Forms, whose Init sets up the platform for the
        /// activity.
        /// </summary>
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
        }
    }

    public class Application
    {
        public static Application Current { get; set; }
        public Page MainPage { get; set; }
    }

    public class Page
    {
        public List<View> Views { get; } = new List<View>();

        public T FindByName<T>(string name) where T : View
        {
            return Views.Find(view => view.StyleId == name) as T;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            // Shows no dialog and completes at once after printing one line, unlike Xamarin.Forms,
            // whose task ends when the user dismisses the alert.
            Console.WriteLine($"[{title}] {message} ({cancel})");
            return Task.CompletedTask;
        }
    }

    public class ContentPage : Page { }
    public class View { public string StyleId { get; set; } }
    public class Label : View { public string Text { get; set; } public Color TextColor { get; set; } }
    public class Entry : View { public string Text { get; set; } public string Placeholder { get; set; } }
    public class Image : View { public ImageSource Source { get; set; } }
    public class Grid : View { }
    public class StackLayout : View { }
    public class BoxView : View { }
    public class RowDefinition { }
    public enum Color { Default, Green, Red }

    public class Button : View
    {
        public string Text { get; set; }
        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageSource
    {
        public Func<Stream> Stream { get; private set; }

        public static ImageSource FromStream(Func<Stream> stream)
        {
            return new ImageSource { Stream = stream };
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    public class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions options) { }
    }

    public static class Extensions
    {
        // Builds the page's views from its embedded XAML, in order: string attributes, events and x:Name are set,
        // the rest (colours, fonts, margins, rows, images) is left aside.
        public static void LoadFromXaml(Page page, Type type)
        {
            var xaml = XDocument.Load(type.Assembly.GetManifestResourceStream(type.Name + ".xaml"));
            foreach (var element in xaml.Root.Descendants().Where(e => !e.Name.LocalName.Contains(".")))
            {
                var view = Activator.CreateInstance(typeof(View).Assembly.GetType("Xamarin.Forms." + element.Name.LocalName, true));
                foreach (var attribute in element.Attributes())
                {
                    var name = attribute.Name.LocalName == "Name" ? "StyleId" : attribute.Name.LocalName;
                    var clicked = view.GetType().GetEvent(name);
                    var property = view.GetType().GetProperty(name);
                    if (clicked != null)
                        clicked.AddEventHandler(view, Delegate.CreateDelegate(clicked.EventHandlerType, page, attribute.Value));
                    else if (property?.PropertyType == typeof(string))
                        property.SetValue(view, attribute.Value);
                }
                if (view is View v)
                    page.Views.Add(v);
            }
        }
    }
}
