/*
 * Checks the Android renderers by placing custom controls in a StackLayout on a pushed ContentPage
 * and then reading back the native views the platform built for them. Each renderer test launches
 * an AppSession first, because Show pushes through AppSession.MainPage. The tag handler test needs
 * no session: it drives TagHandler directly through reflection and writes into a small
 * string-backed IEditable.
 */
using System;
using System.Linq;
using System.Text;
using Android.Text;
using Android.Widget;
using AndroidStandIn;
using Bellenex.XForm.Controls;
using Bellenex.XForm.Droid.Renderers;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Android
{
    /// <summary>
    /// The exported renderers, created by the platform when a page holding their controls is shown.
    /// </summary>
    public class RendererTests
    {
        /// <summary>
        /// Pushes on the UI thread through Phone.Invoke; every NativeViewOf or RendererOf lookup in
        /// the tests comes after this call, once the page holding the controls is shown.
        /// </summary>
        private static void Show(params View[] views)
        {
            var layout = new StackLayout();
            foreach (var view in views)
            {
                layout.Children.Add(view);
            }
            Phone.Invoke(() => AppSession.MainPage.Navigation.PushAsync(new ContentPage { Content = layout }));
        }

        [Fact]
        public void EntryAndEditor_TakeBackgroundHintAndReadOnly()
        {
            using (new AppSession().Launch())
            {
                var entry = new ExtEntry { BackgroundColor = Color.Red, Placeholder = "Login" };
                var editor = new ExtEditor { BackgroundColor = Color.Blue, Placeholder = "Message", PlaceholderColor = Color.Lime, IsReadOnly = true };

                Show(entry, editor);

                var entryView = (TextView)Phone.NativeViewOf(entry);
                var editorView = (TextView)Phone.NativeViewOf(editor);
                Assert.IsType<ExtEntryRenderer>(Phone.RendererOf(entry));
                // Colors are compared as ARGB hex strings. The entry sets no PlaceholderColor, so
                // its expected hint color differs from the editor's Lime, which is expected as
                // #FF00FF00.
                Assert.Equal("#FFFF0000", Phone.BackgroundColorOf(entryView).ToString());
                Assert.Equal("#FF808080", Phone.HintTextColorOf(entryView).ToString());
                Assert.IsType<ExtEditorRenderer>(Phone.RendererOf(editor));
                Assert.Equal("#FF0000FF", Phone.BackgroundColorOf(editorView).ToString());
                Assert.Equal("Message", editorView.Hint);
                Assert.Equal("#FF00FF00", Phone.HintTextColorOf(editorView).ToString());
                // IsReadOnly on the editor is expected to surface as a disabled native view.
                Assert.False(editorView.Enabled);
            }
        }

        [Fact]
        public void WebViews_OpenLinksOutsideAndEachTakesItsOwnContentHeight()
        {
            using (new AppSession().Launch())
            {
                var label = new ExtLabelForHtml { Source = new HtmlWebViewSource { Html = "<p>Hello</p>" } };
                var first = new ExtWebView();
                var second = new ExtWebView();
                // Only the second web view is subscribed to HeightChanged, so raised stays 0
                // unless that view's event carries its own height.
                int raised = 0;
                second.HeightChanged += (s, height) => raised = height;
                Show(label, first, second);

                // Each control gets a different content height, so a shared or swapped value would
                // fail the per-view HeightRequest checks. RunUntilIdle lets queued work finish
                // before asserting.
                Phone.FinishLoading(label, 40);
                Phone.FinishLoading(first, 120);
                Phone.FinishLoading(second, 300);
                Phone.RunUntilIdle();

                Assert.Equal(40, label.HeightRequest);
                Assert.Equal(120, first.HeightRequest);
                Assert.Equal(300, second.HeightRequest);
                Assert.Equal(300, raised);
                // TapLink returns whether the renderer took the link over. Web links reach
                // OpenedUris, while the asset file link is refused, so OpenedUris must hold
                // exactly the two web addresses, in tap order.
                Assert.True(Phone.TapLink(label, "https://example.com/a"));
                Assert.True(Phone.TapLink(first, "https://example.com/b"));
                Assert.False(Phone.TapLink(first, "file:///android_asset/help.html"));
                Assert.Equal(new[] { "https://example.com/a", "https://example.com/b" }, Phone.OpenedUris.Select(u => u.ToString()));
            }
        }

        [Fact]
        public void TagHandler_WritesBulletsAndNumbersEachOrderedListFromOne()
        {
            // TagHandler is not public, so it is looked up by full name in the renderer assembly
            // and created with nonPublic set to true to reach its constructor.
            var type = typeof(ExtWebViewRenderer).Assembly.GetType("Bellenex.XForm.Droid.Renderers.TagHandler");
            var handler = (Html.ITagHandler)Activator.CreateInstance(type, true);
            var output = new Editable();
            // Writes one whole list into the shared output: the opening tag, then each item opened
            // and closed with no text, then the closing tag.
            void List(string tag, int items)
            {
                handler.HandleTag(true, tag, output, null);
                for (int i = 0; i < items; i++)
                {
                    handler.HandleTag(true, "li", output, null);
                    handler.HandleTag(false, "li", output, null);
                }
                handler.HandleTag(false, tag, output, null);
            }

            List("ul", 2);
            List("ol", 2);
            List("ol", 1);

            // Every item expects a newline and a tab before its marker. The second ol must restart
            // at 1, so numbering has to reset for each ordered list rather than carry over.
            Assert.Equal("\n\t• \n\t• \n\t1. \n\t2. \n\t1. ", output.ToString());
        }

        /// <summary>
        /// Records only appended text, which is all the handler needs to write into.
        /// </summary>
        private sealed class Editable : IEditable
        {
            private readonly StringBuilder _text = new StringBuilder();

            public IEditable Append(string text)
            {
                _text.Append(text);
                return this;
            }

            public override string ToString() => _text.ToString();
        }
    }
}
