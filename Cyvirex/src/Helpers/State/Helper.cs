using System.Collections.ObjectModel;
using Cyvirex.Models.Misc;

namespace Cyvirex.Helpers.State
{
    public static class Helper
    {
        /// <summary>
        /// Selects the item whose Text matches and clears the others; returns the selected item's Id,
        /// or -1 when none matches.
        /// </summary>
        public static int SetState(string text, ObservableCollection<ParamHelper> items)
        {
            var id = -1;
            foreach (var item in items)
            {
                item.Selected = item.Text == text;
                if (item.Selected)
                    id = item.Id;
            }

            return id;
        }
    }
}
