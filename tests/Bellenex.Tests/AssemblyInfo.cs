// Xamarin.Forms, the service locator and the stand-in device are process-wide.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
