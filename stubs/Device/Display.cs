// What the stand-in phone shows and how it is touched: the current page, then each open popup and
// alert, one line per visible element with its text; inputs numbered in screen order. Elements with
// a registered renderer get it (with its native control), as Android's platform creates them, and
// item views are made from their templates, with the item as binding context.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Stubs.Device
{
    sealed class Display
    {
        internal readonly List<AlertArguments> Alerts = new List<AlertArguments>();

        /// <summary>
        /// Views made here are kept per item for as long as the item stays in the source and are
        /// never recycled; a device's CollectionView makes views only for rows in sight and reuses
        /// them.
        /// </summary>
        readonly ConditionalWeakTable<ItemsView, List<(object item, View view)>> _itemViews = new ConditionalWeakTable<ItemsView, List<(object, View)>>();
        readonly ConditionalWeakTable<Element, ItemOf> _itemOf = new ConditionalWeakTable<Element, ItemOf>();
        readonly ConditionalWeakTable<ItemsView, View> _emptyViews = new ConditionalWeakTable<ItemsView, View>();
        readonly ConditionalWeakTable<CarouselView, object> _carousels = new ConditionalWeakTable<CarouselView, object>();
        readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> _renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        readonly List<VisualElement> _inputs = new List<VisualElement>();
        VisualElement _focused;

        sealed class ItemOf
        {
            public Element Owner;
            public object Item;
            public Action Tapped;
        }

        /// <summary>The page shown (a navigation page shows its current page), then the open popups, bottom first.</summary>
        static IEnumerable<Page> Roots()
        {
            var app = Application.Current;
            Page page = app?.NavigationProxy.ModalStack.LastOrDefault() ?? app?.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            if (page != null) yield return page;
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                yield return popup;
        }

        /// <summary>
        /// Readies what is shown: every element gets its platform (and its renderer, if one is
        /// registered for its type), then each page is laid out over the whole screen.
        /// </summary>
        internal void Realize()
        {
            if (Application.Current == null) return;
            var screen = Xamarin.Forms.Device.Info.ScaledScreenSize;
            for (Page page = Application.Current?.MainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                page.IsPlatformEnabled = true;
            foreach (var root in Roots().ToList())
            {
                root.IsPlatformEnabled = true;
                foreach (var element in Tree(root, visibleOnly: false).OfType<VisualElement>())
                {
                    element.IsPlatformEnabled = true;
                    if (!_renderers.TryGetValue(element, out _) && CreateRenderer(element) is IVisualElementRenderer renderer)
                    {
                        _renderers.Add(element, renderer);
                        renderer.SetElement(element);
                    }
                }
                // Every root is given the whole scaled screen, with no room taken off for a status
                // bar or a navigation page's toolbar.
                var bounds = new Rectangle(0, 0, screen.Width, screen.Height);
                if (root.Bounds != bounds) root.Layout(bounds);
                else root.ForceLayout();
            }
        }

        static IVisualElementRenderer CreateRenderer(VisualElement element)
        {
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type)) return null;
            var context = Xamarin.Essentials.Platform.CurrentActivity ?? Android.App.Application.Context;
            return (IVisualElementRenderer)Activator.CreateInstance(type, context);
        }

        internal List<string> Render()
        {
            var lines = new List<string>();
            _inputs.Clear();
            foreach (var root in Roots().ToList())
            {
                var title = string.IsNullOrEmpty(root.Title) ? "" : ": " + Escape(root.Title);
                lines.Add(root is Rg.Plugins.Popup.Pages.PopupPage ? $"== popup {root.GetType().Name}{title}" : $"== {root.GetType().Name}{title}");
                foreach (var element in Tree(root, visibleOnly: true))
                    if (Line(element) is string line) lines.Add(line);
            }
            foreach (var alert in Alerts)
            {
                lines.Add("== alert: " + Escape(alert.Title));
                lines.AddRange(new[] { alert.Message, alert.Cancel, alert.Accept }.Where(t => !string.IsNullOrEmpty(t)).Select(Escape));
            }
            return lines;
        }

        string Line(Element element)
        {
            string Input(string kind, string placeholder, string value)
            {
                _inputs.Add((VisualElement)element);
                return $"[{_inputs.Count}] {kind} \"{Escape(placeholder)}\" = \"{Escape(value)}\"";
            }

            switch (element)
            {
                case Entry e: return Input("entry", e.Placeholder, e.Text);
                case Editor e: return Input("editor", e.Placeholder, e.Text);
                case SearchBar s: return Input("search", s.Placeholder, s.Text);
                case Picker p: return Input("picker", p.Title, p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "");
                case DatePicker d: return Input("date", "", d.Date.ToString("yyyy-MM-dd"));
                case TimePicker t: return Input("time", "", t.Time.ToString(@"hh\:mm"));
                case Switch s: return Input("switch", "", s.IsToggled ? "on" : "off");
                case CheckBox c: return Input("checkbox", "", c.IsChecked ? "on" : "off");
                case SfCalendar c: return Input("calendar", "", c.SelectedDate?.ToString("yyyy-MM-dd") ?? "");
                case RadioButton r: return $"({(r.IsChecked ? "x" : " ")}) {Escape(r.Content?.ToString())}";
            }
            var text = Text(element);
            return string.IsNullOrEmpty(text) ? null : Escape(text);
        }

        static string Text(Element element) => element switch
        {
            Label l => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text,
            Button b => b.Text,
            TextCell c => c.Text,
            RadioButton r => r.Content?.ToString(),
            _ => null,
        };

        /// <summary>The elements under root in tree order; hidden ones and what they hold are left out if visibleOnly.</summary>
        IEnumerable<Element> Tree(Element root, bool visibleOnly)
        {
            foreach (var child in Children(root))
            {
                if (visibleOnly && child is VisualElement v && !v.IsVisible) continue;
                yield return child;
                foreach (var descendant in Tree(child, visibleOnly))
                    yield return descendant;
            }
        }

        IEnumerable<Element> Children(Element element) => element switch
        {
            ContentPage page => page.Content == null ? Enumerable.Empty<Element>() : new[] { page.Content },
            ItemsView items => ItemViews(items),
            ListView list => ListCells(list),
            ViewCell cell => cell.View == null ? Enumerable.Empty<Element>() : new[] { cell.View },
            SfCalendar calendar => calendar.HeaderView == null ? Enumerable.Empty<Element>() : new[] { calendar.HeaderView },
            _ => ((IElementController)element).LogicalChildren.ToList(),
        };

        /// <summary>
        /// An item view per item, made from the item template (a label with the item's text if there
        /// is none) and kept while the item stays; a carousel shows its current item only.
        /// </summary>
        IEnumerable<Element> ItemViews(ItemsView itemsView)
        {
            var items = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var views = _itemViews.GetValue(itemsView, _ => new List<(object, View)>());
            var kept = new List<(object item, View view)>();
            foreach (var item in items)
            {
                var index = views.FindIndex(v => Equals(v.item, item));
                if (index >= 0)
                {
                    kept.Add(views[index]);
                    views.RemoveAt(index);
                }
                else kept.Add((item, CreateItemView(itemsView, item)));
            }
            foreach (var (_, view) in views)
                itemsView.RemoveLogicalChild(view);
            views.Clear();
            views.AddRange(kept);

            if (items.Count == 0)
                return EmptyView(itemsView) is View empty ? new[] { empty } : Enumerable.Empty<Element>();
            if (itemsView is CarouselView carousel)
            {
                Follow(carousel);
                if (carousel.CurrentItem == null) ((IElementController)carousel).SetValueFromRenderer(CarouselView.CurrentItemProperty, items[Math.Clamp(carousel.Position, 0, items.Count - 1)]);
                var current = items.IndexOf(carousel.CurrentItem);
                return new[] { kept[current >= 0 ? current : Math.Clamp(carousel.Position, 0, items.Count - 1)].view };
            }
            return kept.Select(v => v.view);
        }

        /// <summary>The list's cells, made from its template with each item as binding context (not grouped).</summary>
        IEnumerable<Element> ListCells(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems.ToList();
            for (var i = 0; i < cells.Count; i++)
            {
                var (cell, index) = (cells[i], i);
                var target = (Element)(cell as ViewCell)?.View ?? cell;
                if (!_itemOf.TryGetValue(target, out _))
                    _itemOf.Add(target, new ItemOf { Owner = list, Item = cell.BindingContext, Tapped = () => list.NotifyRowTapped(index, cell) });
            }
            return cells;
        }

        /// <summary>As the carousel's renderer does: a new position scrolls to its item, which becomes current, and a new current item scrolls to its position.</summary>
        void Follow(CarouselView carousel)
        {
            if (_carousels.TryGetValue(carousel, out _)) return;
            _carousels.Add(carousel, null);
            carousel.PropertyChanged += (_, e) =>
            {
                var items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                if (items.Count == 0) return;
                var controller = (IElementController)carousel;
                if (e.PropertyName == CarouselView.PositionProperty.PropertyName)
                {
                    var item = items[Math.Clamp(carousel.Position, 0, items.Count - 1)];
                    if (!Equals(carousel.CurrentItem, item)) controller.SetValueFromRenderer(CarouselView.CurrentItemProperty, item);
                }
                else if (e.PropertyName == CarouselView.CurrentItemProperty.PropertyName)
                {
                    var index = items.IndexOf(carousel.CurrentItem);
                    if (index >= 0 && index != carousel.Position) controller.SetValueFromRenderer(CarouselView.PositionProperty, index);
                }
            };
        }

        View CreateItemView(ItemsView itemsView, object item)
        {
            var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
            var view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            itemsView.AddLogicalChild(view);
            _itemOf.Add(view, new ItemOf { Owner = itemsView, Item = item });
            return view;
        }

        View EmptyView(ItemsView itemsView)
        {
            if (itemsView.EmptyView == null && itemsView.EmptyViewTemplate == null) return null;
            return _emptyViews.GetValue(itemsView, _ =>
            {
                var view = itemsView.EmptyView as View
                    ?? itemsView.EmptyViewTemplate?.CreateContent() as View
                    ?? new Label { Text = itemsView.EmptyView.ToString() };
                itemsView.AddLogicalChild(view);
                return view;
            });
        }

        // --- Commands ---

        internal void Tap(string text)
        {
            var alert = Alerts.LastOrDefault(a => a.Accept == text || a.Cancel == text);
            if (alert != null)
            {
                Alerts.Remove(alert);
                alert.SetResult(alert.Accept == text);
                return;
            }
            // A tap finds its element by text, ClassId or AutomationId, searching the top popup
            // first, instead of by a point on the screen as a finger would; the first match in
            // tree order takes it, and then it and its ancestors up to the root are offered the
            // tap in turn.
            foreach (var root in Roots().Reverse().ToList())
                foreach (var element in Tree(root, visibleOnly: true))
                {
                    // A span is picked by its text, where a device picks the span under the
                    // finger.
                    var span = (element as Label)?.FormattedText?.Spans.FirstOrDefault(s => s.Text == text);
                    if (span == null && Text(element) != text && element.ClassId != text && element.AutomationId != text) continue;
                    if (span != null && Tapped(span.GestureRecognizers, (View)element)) return;
                    for (var e = element; e != null && e != root.Parent; e = e.Parent)
                        if (Handle(e)) return;
                    return;
                }
            throw new PhoneException($"nothing shows \"{Escape(text)}\"");
        }

        static bool Tapped(IList<IGestureRecognizer> recognizers, View view)
        {
            var taps = recognizers.OfType<TapGestureRecognizer>().ToList();
            foreach (var tap in taps)
                tap.SendTapped(view);
            return taps.Count > 0;
        }

        /// <summary>Gives the tap to the element if it takes taps; a disabled one takes it and does nothing.</summary>
        bool Handle(Element element)
        {
            if (element is VisualElement visual && visual.InputTransparent) return false;
            switch (element)
            {
                case Button button:
                    if (!button.IsEnabled) return true;
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    ((IButtonController)button).SendClicked();
                    return true;
                case ImageButton button:
                    if (!button.IsEnabled) return true;
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    ((IButtonController)button).SendClicked();
                    return true;
                case RadioButton radio:
                    if (radio.IsEnabled) radio.IsChecked = true;
                    return true;
                case CheckBox check:
                    if (check.IsEnabled) check.IsChecked = !check.IsChecked;
                    return true;
                case Switch @switch:
                    if (@switch.IsEnabled) @switch.IsToggled = !@switch.IsToggled;
                    return true;
            }
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                return !view.IsEnabled || Tapped(view.GestureRecognizers, view);
            if (_itemOf.TryGetValue(element, out var row) && row.Tapped != null)
            {
                row.Tapped();
                return true;
            }
            if (_itemOf.TryGetValue(element, out var itemOf) && itemOf.Owner is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
            {
                if (selectable.SelectionMode == SelectionMode.Single) selectable.SelectedItem = itemOf.Item;
                else if (!selectable.SelectedItems.Remove(itemOf.Item)) selectable.SelectedItems.Add(itemOf.Item);
                return true;
            }
            return false;
        }

        VisualElement InputAt(int n) =>
            n >= 1 && n <= _inputs.Count ? _inputs[n - 1] : throw new PhoneException($"no input [{n}] on the screen");

        void Focus(VisualElement element)
        {
            if (_focused == element) return;
            if (_focused != null) ((IElementController)_focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            _focused = element;
            if (element != null) ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        internal void Type(int n, string text)
        {
            if (!(InputAt(n) is InputView input)) throw new PhoneException($"input [{n}] takes no typing");
            if (!input.IsEnabled || input.IsReadOnly) return;
            Focus(input);
            // The whole text is set in one change, so listeners see one text change where typing
            // on a device gives one per key.
            input.Text = input.MaxLength >= 0 && text.Length > input.MaxLength ? text.Substring(0, input.MaxLength) : text;
        }

        internal void Enter(int n)
        {
            switch (InputAt(n))
            {
                case Entry entry: entry.SendCompleted(); break;
                case SearchBar search: search.OnSearchButtonPressed(); break;
                case Editor editor: editor.SendCompleted(); break;
                default: throw new PhoneException($"input [{n}] has no action key");
            }
            Focus(null);
        }

        internal void Pick(int n, string value)
        {
            var input = InputAt(n);
            if (!input.IsEnabled) return;
            switch (input)
            {
                case Picker picker:
                    var index = picker.Items.IndexOf(value);
                    picker.SelectedIndex = index >= 0 ? index : throw new PhoneException($"picker [{n}] has no item \"{value}\"");
                    break;
                // With no value, the date or time dialog opens and is cancelled.
                case DatePicker date:
                    // With no renderer, the date is set straight on the control and no dialog is
                    // shown.
                    if (_renderers.TryGetValue(date, out var renderer) && renderer is DatePickerRenderer dateRenderer)
                    {
                        var dialog = dateRenderer.ShowPickerDialog();
                        if (value == "") { dialog.Cancel(); break; }
                        dialog.UpdateDate(Date(value));
                        dialog.Confirm();
                    }
                    else date.Date = Date(value);
                    break;
                case TimePicker time:
                    if (_renderers.TryGetValue(time, out renderer) && renderer is TimePickerRenderer timeRenderer)
                    {
                        var dialog = timeRenderer.ShowPickerDialog();
                        if (value == "") { dialog.Cancel(); break; }
                        var picked = Time(value);
                        dialog.UpdateTime(picked.Hours, picked.Minutes);
                        dialog.Confirm();
                    }
                    else time.Time = Time(value);
                    break;
                case Switch @switch:
                    @switch.IsToggled = OnOff(value);
                    break;
                case CheckBox check:
                    check.IsChecked = OnOff(value);
                    break;
                case SfCalendar calendar:
                    calendar.SelectedDate = Date(value);
                    break;
                default:
                    throw new PhoneException($"input [{n}] is not picked");
            }
        }

        static TimeSpan Time(string value) => TimeSpan.ParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture);

        static DateTime Date(string value) =>
            DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date : throw new PhoneException("a date is yyyy-MM-dd: " + value);

        static bool OnOff(string value) =>
            value == "on" || (value == "off" ? false : throw new PhoneException("on or off: " + value));

        /// <summary>A finger on the sensor of the open biometric prompt: the enrolled one or another.</summary>
        internal void Finger(bool enrolled) =>
            (AndroidX.Biometric.BiometricPrompt.Shown ?? throw new PhoneException("no biometric prompt is open")).Touch(enrolled);

        /// <summary>The back key: an open biometric prompt is cancelled, else an alert, else the top popup closes, else the activity takes it.</summary>
        internal void Back(Android.App.Activity activity)
        {
            if (AndroidX.Biometric.BiometricPrompt.Shown != null)
            {
                AndroidX.Biometric.BiometricPrompt.Shown.Cancel();
                return;
            }
            if (Alerts.Count > 0)
            {
                var alert = Alerts.Last();
                Alerts.Remove(alert);
                alert.SetResult(false);
                return;
            }
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                _ = PopupNavigation.Instance.PopAsync();
                return;
            }
            activity?.OnBackPressed();
        }

        // --- Text on the screen and in commands: one line each, icon glyphs as \uXXXX ---

        internal static string Escape(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? "";
            var s = new StringBuilder();
            foreach (var c in text.Replace("\r\n", "\n"))
            {
                if (c == '\n') s.Append("\\n");
                else if (c >= '\uE000' && c <= '\uF8FF') s.Append("\\u").Append(((int)c).ToString("X4"));
                else s.Append(c);
            }
            return s.ToString();
        }

        internal static string Unescape(string text) =>
            Regex.Replace(text, @"\\u([0-9A-Fa-f]{4})|\\n", m => m.Value == "\\n" ? "\n" : ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
    }
}
