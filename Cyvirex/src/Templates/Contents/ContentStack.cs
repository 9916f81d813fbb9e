using System.Collections;
using Xamarin.Forms;

namespace Cyvirex.Templates.Contents
{
    /// <summary>
    /// Vertical stack of page or popup rows; rows can be given in a collection initialiser.
    /// </summary>
    public class ContentStack : StackLayout, IEnumerable
    {
        public ContentStack()
        {
            Orientation = StackOrientation.Vertical;
            Spacing = 0;
        }

        public void Add(View view) => Children.Add(view);

        public void AddRow(View view) => Children.Add(view);

        public void AddRows(params View[] views)
        {
            foreach (var view in views)
                Children.Add(view);
        }

        IEnumerator IEnumerable.GetEnumerator() => Children.GetEnumerator();
    }
}
