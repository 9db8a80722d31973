// Stand-in for the phone, since the app's Android head can't run here: Xamarin.Forms' platform
// services, one UI thread, the screen printed as text and commands typed in place of touches.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixtetia;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public class Phone : IPlatformServices, ISystemResourcesProvider
    {
        static readonly object alerts = new object();
        readonly UiThread ui = new UiThread();
        readonly StringBuilder output = new StringBuilder();

        /// <summary>Sets up the platform and starts the app at its first screen.</summary>
        public Phone()
        {
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            var url = Environment.GetEnvironmentVariable("IXTETIA_URL");
            if (!string.IsNullOrEmpty(url))
                App.Url = new Uri(url);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, ShowAlert);
            OnUiThread(() =>
            {
                var app = new App();
                app.DescendantAdded += (sender, e) => Enable(e.Element);
                app.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage))
                        Enable(app.MainPage);
                };
                Enable(app.MainPage);
            });
        }

        /// <summary>True once the app has quit.</summary>
        public bool Ended { get; private set; }

        /// <summary>The page shown: the main page followed through navigation tops and selected tabs.</summary>
        public Page Shown => Chain().Last();

        /// <summary>Runs one command, waits until the app is idle, and returns what was printed since the last call, the screen last.</summary>
        public string Run(string command)
        {
            OnUiThread(() => Do(command.Trim()));
            if (Ended)
                output.AppendLine("the app has closed");
            else
                OnUiThread(PrintScreen);
            return Output();
        }

        /// <summary>What was printed since the last call.</summary>
        public string Output()
        {
            var text = output.ToString();
            output.Clear();
            return text;
        }

        void OnUiThread(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                ui.Post(_ => action(), null);
                ui.RunUntilIdle();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        void Do(string command)
        {
            var words = command.Split(new[] { ' ' }, 2);
            var argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "":
                    return;
                case "type":
                    var parts = argument.Split(new[] { ' ' }, 2);
                    if (Shown.FindByName<object>(parts[0]) is InputView field)
                        field.Text = parts.Length > 1 ? parts[1] : "";
                    else
                        output.AppendLine("no text field named " + parts[0]);
                    return;
                case "tap":
                    if (!Tap(argument))
                        output.AppendLine("nothing to tap shows " + argument);
                    return;
                case "refresh":
                    var refresh = Visible(Shown).OfType<RefreshView>().FirstOrDefault();
                    if (refresh != null)
                        refresh.IsRefreshing = true;
                    else
                        output.AppendLine("nothing to refresh here");
                    return;
                case "back":
                    var navigation = Chain().OfType<NavigationPage>().LastOrDefault(page => page.Navigation.NavigationStack.Count > 1);
                    if (navigation != null)
                        navigation.PopAsync();
                    else
                        output.AppendLine("nothing to go back to");
                    return;
                default:
                    output.AppendLine("unknown command: " + command);
                    return;
            }
        }

        bool Tap(string text)
        {
            var names = Names();
            var elements = Visible(Shown).ToList();
            var button = elements.OfType<Button>().FirstOrDefault(b => b.Text?.Trim() == text || names.TryGetValue(b, out var name) && name == text);
            if (button != null)
            {
                button.SendClicked();
                return true;
            }
            foreach (var page in Chain())
            {
                if (page is TabbedPage tabs && tabs.Children.FirstOrDefault(child => child.Title?.Trim() == text) is Page tab)
                    tabs.CurrentPage = tab;
                else if (page is CarouselPage slides && slides.Children.FirstOrDefault(child => child.Title?.Trim() == text) is ContentPage slide)
                    slides.CurrentPage = slide;
                else
                    continue;
                return true;
            }
            for (Element element = elements.OfType<Label>().FirstOrDefault(l => l.Text?.Trim() == text); element != null; element = element.Parent)
            {
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)element);
                    return true;
                }
            }
            return false;
        }

        List<Page> Chain()
        {
            var chain = new List<Page>();
            for (var page = Application.Current.MainPage; page != null;)
            {
                chain.Add(page);
                page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage ?? (Page)(page as CarouselPage)?.CurrentPage;
            }
            return chain;
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        Dictionary<Element, string> Names()
        {
            var page = Shown;
            return page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(field => typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(page) != null)
                .GroupBy(field => (Element)field.GetValue(page))
                .ToDictionary(group => group.Key, group => group.First().Name);
        }

        void PrintScreen()
        {
            var page = Shown;
            output.AppendLine($"=== {page.GetType().Name}: {page.Title?.Trim()}");
            foreach (var tabs in Chain().OfType<TabbedPage>().Where(tabs => tabs.Children.Count > 1))
                output.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(tab => tab == tabs.CurrentPage ? $"*{tab.Title}*" : tab.Title)));
            var names = Names();
            foreach (var element in Visible(page))
            {
                names.TryGetValue(element, out var name);
                var line = Describe(element, name);
                if (!string.IsNullOrWhiteSpace(line))
                    output.AppendLine(line);
            }
            output.AppendLine("===");
        }

        static string Describe(Element element, string name)
        {
            switch (element)
            {
                case Label label:
                    return label.Text ?? label.FormattedText?.ToString();
                case Button button:
                    return $"[{button.Text?.Trim()}]";
                case Entry entry:
                    return $"{name ?? "field"}: " + (entry.IsPassword ? new string('•', entry.Text?.Length ?? 0) : entry.Text);
                case Picker picker:
                    return $"{name ?? "field"}: {picker.SelectedItem}";
                case DatePicker date:
                    return $"{name ?? "field"}: {date.Date.ToString(date.Format)}";
                case Image image:
                    return (name == null ? "image: " : $"image {name}: ") + Describe(image.Source);
                case WebView web:
                    return "web: " + (web.Source as UrlWebViewSource)?.Url;
                case ActivityIndicator activity:
                    return activity.IsRunning ? "(busy)" : null;
                default:
                    return null;
            }
        }

        static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case StreamImageSource stream:
                    using (var photo = stream.Stream(CancellationToken.None).Result)
                    using (var bytes = new MemoryStream())
                    {
                        photo.CopyTo(bytes);
                        return $"photo of {bytes.Length} bytes";
                    }
                default:
                    return "none";
            }
        }

        void ShowAlert(Page page, AlertArguments alert)
        {
            var buttons = new[] { alert.Accept, alert.Cancel }.Where(button => !string.IsNullOrEmpty(button)).Select(button => $"[{button}]");
            output.AppendLine($"alert: {alert.Title} | {alert.Message} | {string.Join(" ", buttons)}");
            // Every alert is answered at once with false, as if its cancel button were tapped, so
            // nothing waits for a touch. On a phone, the task stays pending until the user taps
            // and gives true for the accept button.
            alert.SetResult(false);
        }

        static void Enable(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            foreach (var descendant in element.Descendants().OfType<Page>())
                descendant.IsPlatformEnabled = true;
        }

        // IPlatformServices: what Xamarin.Forms asks of the platform.
        public bool IsInvokeRequired => !ui.IsCurrent;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is fixed at Light here, where Android reports the user's current light or dark
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => ui.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Header: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public void QuitApplication() => Ended = true;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Nothing is measured natively: every view gets a zero size request, so layout never gets
        /// the sizes a device renderer would supply.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public Color GetNamedColor(string name) => Color.Default;
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        /// <summary>
        /// Any animation asks for a ticker and gets NotSupportedException here, where a phone
        /// drives animations from its display's frame clock.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException("no animations on the phone stand-in");
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Opening a link throws here instead of handing the address to the phone's browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        /// <summary>The UI thread: runs what the app posts, on the thread that runs the commands.</summary>
        class UiThread : SynchronizationContext
        {
            static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
            readonly BlockingCollection<(SendOrPostCallback work, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            int operations;
            static int requests;
            Thread thread;

            // Pages load from their constructors without awaiting: count the HTTP requests in flight as work too.
            static UiThread() => ActivitySource.AddActivityListener(new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.PropagationData,
                ActivityStarted = activity => Interlocked.Increment(ref requests),
                ActivityStopped = activity => Interlocked.Decrement(ref requests),
            });

            public bool IsCurrent => Thread.CurrentThread == thread;

            public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));
            public override void OperationStarted() => Interlocked.Increment(ref operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref operations);
            public override SynchronizationContext CreateCopy() => this;

            /// <summary>Runs the posted work until the async handlers and HTTP requests have ended and nothing
            /// has been posted for a short spell, or half a minute has passed.</summary>
            public void RunUntilIdle()
            {
                thread = Thread.CurrentThread;
                var deadline = DateTime.UtcNow.AddSeconds(30);
                // Posted work runs only inside this loop. After it returns, anything the app posts
                // later waits in the queue until the next command pumps it, such as a timer tick
                // or a reply that took longer than 30 seconds. A phone's main thread keeps running
                // its queue all the time.
                while ((queue.TryTake(out var item, Quiet) || Volatile.Read(ref operations) > 0 || Volatile.Read(ref requests) > 0) && DateTime.UtcNow < deadline)
                    item.work?.Invoke(item.state);
            }
        }
    }
}
