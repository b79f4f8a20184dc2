// Stand-in for what the Xamarin.Forms Android platform sets up behind Forms.Init and LoadApplication:
// Device.PlatformServices (main-thread dispatch to the stand-in looper, a synchronous ticker, OpenUri
// recorded, ...), Device.Info, the system resources, the properties store, the XAML resources loader, the
// renderer registrar, alerts answered by AndroidStandIn.Phone, and the renderer part of the platform
// (shown pages become platform-enabled, appear, and get renderers for their elements).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidStandIn
{
    internal interface IRenderer
    {
        void SetElement(VisualElement element);

        Android.Views.View NativeView { get; }
    }

    internal static class FormsPlatform
    {
        static readonly object AlertSubscriber = new object();
        static readonly ConditionalWeakTable<VisualElement, IRenderer> Renderers = new ConditionalWeakTable<VisualElement, IRenderer>();
        static readonly ConditionalWeakTable<Element, Page> Shown = new ConditionalWeakTable<Element, Page>();
        static readonly ConditionalWeakTable<Page, object> Hooked = new ConditionalWeakTable<Page, object>();

        internal static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new List<string>());
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertyStore>();
            var loader = typeof(Xamarin.Forms.Xaml.Extensions).Assembly.GetType("Xamarin.Forms.Xaml.ResourcesLoader", true);
            var loaderInterface = typeof(Device).Assembly.GetType("Xamarin.Forms.IResourcesLoader", true);
            typeof(DependencyService).GetMethods().Single(m => m.Name == "Register" && m.GetGenericArguments().Length == 2)
                .MakeGenericMethod(loaderInterface, loader).Invoke(null, null);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Unsubscribe<Page, AlertArguments>(AlertSubscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, Page.AlertSignalName, OnAlert);
        }

        static void OnAlert(Page page, AlertArguments arguments)
        {
            var alert = new AlertRecord(arguments);
            Phone.Add(Phone.AlertList, alert);
            // When AlertAnswer is missing or returns null, the alert is recorded but never
            // answered, so an awaiting DisplayAlert does not complete. On the Android platform a
            // dialog would wait for the user.
            if (Phone.AlertAnswer?.Invoke(alert) is bool accept)
            {
                Phone.Post(() => alert.Answer(accept));
            }
        }

        // ---- the renderer part of the platform

        internal static void Attach(Application app)
        {
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    Update(app, app.MainPage);
                }
            };
            app.ModalPushed += (s, e) => Update(app, e.Modal);
            app.ModalPopped += (s, e) => Update(app, app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app.MainPage);
            Update(app, app.MainPage);
        }

        /// <summary>The page the owner (the application, a navigation or flyout page) shows changes.</summary>
        static void Update(Element owner, Page now)
        {
            Shown.TryGetValue(owner, out var before);
            if (before == now)
            {
                return;
            }
            Shown.AddOrUpdate(owner, now);
            if (before != null)
            {
                Hide(before);
            }
            if (now != null)
            {
                Show(now);
            }
        }

        static void Show(Page page)
        {
            page.IsPlatformEnabled = true;
            foreach (var element in page.Descendants().ToList())
            {
                Render(element);
            }
            Hook(page);
            ((IPageController)page).SendAppearing();
            if (page is NavigationPage navigation)
            {
                Update(navigation, navigation.CurrentPage);
            }
            else if (page is FlyoutPage flyout)
            {
                if (flyout.Flyout != null)
                {
                    Show(flyout.Flyout);
                }
                Update(flyout, flyout.Detail);
            }
        }

        static void Hide(Page page)
        {
            ((IPageController)page).SendDisappearing();
            if (Shown.TryGetValue(page, out var child))
            {
                Shown.Remove(page);
                if (child != null)
                {
                    Hide(child);
                }
            }
            if (page is FlyoutPage flyout && flyout.Flyout != null)
            {
                ((IPageController)flyout.Flyout).SendDisappearing();
            }
        }

        static void Hook(Page page)
        {
            if (Hooked.TryGetValue(page, out _))
            {
                return;
            }
            Hooked.Add(page, null);
            page.DescendantAdded += (s, e) => Render(e.Element);
            if (page is NavigationPage navigation)
            {
                EventHandler<NavigationEventArgs> changed = (s, e) =>
                {
                    if (Shown.TryGetValue(navigation, out _))
                    {
                        Update(navigation, navigation.CurrentPage);
                    }
                };
                navigation.Pushed += changed;
                navigation.Popped += changed;
                navigation.PoppedToRoot += changed;
            }
            else if (page is FlyoutPage flyout)
            {
                flyout.PropertyChanged += (s, e) =>
                {
                    if (!Shown.TryGetValue(flyout, out _))
                    {
                        return;
                    }
                    if (e.PropertyName == nameof(FlyoutPage.Detail))
                    {
                        Update(flyout, flyout.Detail);
                    }
                    else if (e.PropertyName == nameof(FlyoutPage.Flyout) && flyout.Flyout != null)
                    {
                        Show(flyout.Flyout);
                    }
                };
            }
        }

        /// <summary>Creates the registered renderer of the element, if it has one, and gives it the element.</summary>
        static void Render(Element element)
        {
            if (!(element is VisualElement visual) || Renderers.TryGetValue(visual, out _))
            {
                return;
            }
            var type = Registrar.Registered.GetHandlerType(visual.GetType());
            if (type == null || !typeof(IRenderer).IsAssignableFrom(type))
            {
                return;
            }
            var renderer = (IRenderer)Activator.CreateInstance(type);
            Renderers.Add(visual, renderer);
            renderer.SetElement(visual);
        }

        internal static IRenderer RendererOf(VisualElement element) => Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        // ---- the platform services

        sealed class PlatformServices : IPlatformServices
        {
            static readonly HashSet<Timer> Timers = new HashSet<Timer>();
            public bool IsInvokeRequired => !Phone.IsMainThread;
            /// <summary>
            /// The theme is always Light here, whereas the Android platform reports the device's
            /// night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => Phone.Post(action);
            public Ticker CreateTicker() => new SynchronousTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            public Color GetNamedColor(string name) => default(Color);

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Caption => 12,
                NamedSize.Header => 96,
                NamedSize.Subtitle => 16,
                NamedSize.Title => 24,
                _ => 14,
            };

            /// <summary>
            /// Every native size is zero here, where the Android platform measures the renderer's
            /// native view, so layout that relies on native measurement gets no size.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
                }
            }

            /// <summary>
            /// The Android platform hands back isolated storage for the app; here it always throws.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the stand-in");
            /// <summary>
            /// The Android platform starts an activity to view the URI; here the URI is only
            /// appended to OpenedUriList.
            /// </summary>
            public void OpenUriAction(Uri uri) => Phone.Add(Phone.OpenedUriList, uri);
            public void QuitApplication() => Android.Util.Log.Debug("Xamarin.Forms", "The stand-in cannot quit the app");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Phone.Post(() =>
                {
                    if (callback())
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    }
                    else
                    {
                        lock (Timers)
                        {
                            Timers.Remove(timer);
                        }
                        timer.Dispose();
                    }
                }));
                lock (Timers)
                {
                    Timers.Add(timer);
                }
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>Runs the frames of animations at once, 16 ms apart, so they complete synchronously.</summary>
        sealed class SynchronousTicker : Ticker
        {
            bool _enabled, _running;

            protected override void EnableTimer()
            {
                _enabled = true;
                if (_running)
                {
                    return;
                }
                _running = true;
                try
                {
                    // On Android frames come from the system animator in real time. Here all
                    // frames run inside EnableTimer, each advancing 16 ms, until DisableTimer is
                    // called or 100000 frames pass, so an animation finishes before the call that
                    // started it returns.
                    for (int frame = 0; _enabled && frame < 100000; frame++)
                    {
                        SendSignals(16);
                    }
                }
                finally
                {
                    _running = false;
                }
            }

            protected override void DisableTimer() => _enabled = false;
        }

        sealed class PhoneDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// The screen size and scaling factor are fixed here, instead of being read from the
            /// device's display metrics.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 2160);
            public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);
            public override double ScalingFactor => 2.75;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var resources = new ResourceDictionary();
                void Add(string key, NamedSize size) =>
                    resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } } };
                Add(Device.Styles.TitleStyleKey, NamedSize.Title);
                Add(Device.Styles.SubtitleStyleKey, NamedSize.Subtitle);
                Add(Device.Styles.BodyStyleKey, NamedSize.Body);
                Add(Device.Styles.CaptionStyleKey, NamedSize.Caption);
                Add(Device.Styles.ListItemTextStyleKey, NamedSize.Default);
                Add(Device.Styles.ListItemDetailTextStyleKey, NamedSize.Small);
                return resources;
            }
        }

        /// <summary>Application.Properties, kept in a file of the app data folder as the Android platform does.</summary>
        sealed class PropertyStore : IDeserializer
        {
            static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PropertyStore.forms");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!File.Exists(FilePath))
                {
                    return Task.FromResult<IDictionary<string, object>>(null);
                }
                using (var stream = File.OpenRead(FilePath))
                {
                    return Task.FromResult<IDictionary<string, object>>((Dictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
                }
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (var stream = File.Create(FilePath))
                {
                    new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
                }
                return Task.CompletedTask;
            }
        }
    }
}
