// Stand-in for Android and Xamarin.Forms.Platform.Android: only what MainActivity and the Resource pieces call.
// The phone (stubs/Phone) creates the activity and runs its OnCreate, as Android does.
using System;

namespace Android.App
{
    public class Activity
    {
        protected virtual void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
        }
    }

    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The app's resource ids are its own here: there are no libraries' ids to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            // Here this only sets Current; Xamarin's LoadApplication also displays MainPage.
            Application.Current = application;
        }
    }
}
