// Does Android's part for the app: boots its launcher activity on the stand-in device, runs the main
// loop until idle, and prints the page shown and what the device recorded.
// The web API comes from BELLENEX_API_URL (read by the shared Settings).
using System;
using System.Linq;
using AndroidStandIn;
using Xamarin.Forms;

static Page OnTop(Page page) => page switch
{
    NavigationPage navigation => OnTop(navigation.CurrentPage),
    FlyoutPage flyout => OnTop(flyout.Detail),
    _ => page,
};

Phone.Boot(typeof(Bellenex.XForm.Droid.SplashScreenActivity).Assembly);
bool idle = Phone.RunUntilIdle();

var mainPage = Application.Current?.MainPage;
var top = mainPage?.Navigation.ModalStack.LastOrDefault() ?? mainPage;
Console.WriteLine("Idle:        " + idle);
Console.WriteLine("Activities:  " + string.Join(" > ", Phone.Activities.Select(a => a.GetType().Name)));
Console.WriteLine("MainPage:    " + (mainPage?.GetType().FullName ?? "(none)"));
Console.WriteLine("On top:      " + (top == null ? "(none)" : OnTop(top).GetType().FullName));
foreach (var alert in Phone.Alerts)
{
    Console.WriteLine("Alert:       " + alert);
}
foreach (var toast in Phone.Toasts)
{
    Console.WriteLine("Toast:       " + toast);
}
foreach (var notification in Phone.Notifications)
{
    Console.WriteLine("Notified:    " + notification);
}
foreach (var crash in Phone.Crashes)
{
    Console.WriteLine("Crash:       " + crash);
}
return Phone.Crashes.Count == 0 ? 0 : 1;
