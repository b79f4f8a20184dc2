/*
 * Html tag handler that writes list markers into the Android Html output: a tab and bullet for ul
 * items, and a tab and running number for ol items.
 */
using Android.Text;
using Java.Lang;
using Org.Xml.Sax;
using System.Linq;

namespace Bellenex.XForm.Droid.Renderers
{
    class TagHandler : Object, Android.Text.Html.ITagHandler
    {
        /// <summary>
        /// The opening argument is not read. Instead, first flips on each li call, so of an
        /// open/close pair only the first call writes a marker.
        /// </summary>
        bool first = true;
        string parent = null;
        /// <summary>
        /// Numbering restarts at 1 with each ol list.
        /// </summary>
        int index = 1;

        public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
        {
            if (tag.Equals("ul")) parent = "ul";
            else if (tag.Equals("ol"))
            {
                parent = "ol";
                index = 1;
            }
            if (tag.Equals("li"))
            {
                // parent holds the most recent ul or ol tag seen, so an li is marked as the kind
                // of list last opened or closed.
                if (parent.Equals("ul"))
                {
                    if (first)
                    {
                        output.Append("\n\t• ");
                        first = false;
                    }
                    else
                    {
                        first = true;
                    }
                }
                else
                {
                    if (first)
                    {
                        output.Append("\n\t" + index + ". ");
                        first = false;
                        index++;
                    }
                    else
                    {
                        first = true;
                    }
                }
            } 
        }
    }
}
