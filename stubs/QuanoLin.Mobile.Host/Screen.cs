// Stand-in for the phone's display (what the Android/iOS renderers would draw): the current page, or the pending alert,
// as text, one line per visible element; and the lookup of a visible element by its shown text or x:Name for the commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.StandIn;

namespace QuanoLin.Mobile.Host
{
    public static class Screen
    {
        public static string Render()
        {
            var alert = Platform.CurrentAlert;
            if (alert != null)
            {
                return alert.ToString();
            }
            var page = Platform.CurrentPage;
            if (page == null)
            {
                return "(no page)";
            }
            var lines = new List<string> { $"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)}" };
            var tabs = Platform.VisiblePages.OfType<TabbedPage>().LastOrDefault();
            if (tabs != null)
            {
                lines.Add("[Tabs] " + string.Join(" | ", tabs.Children.Select(p => p == tabs.CurrentPage ? $"*{p.Title}*" : p.Title)));
            }
            var toolbar = ToolbarItems().Select(t => t.Text).ToList();
            if (toolbar.Count > 0)
            {
                lines.Add("[Toolbar] " + string.Join(" | ", toolbar));
            }
            foreach (var child in Roots(page))
            {
                Walk(child, lines);
            }
            return string.Join("\n", lines);
        }

        public static IEnumerable<ToolbarItem> ToolbarItems() => Platform.VisiblePages.SelectMany(p => p.ToolbarItems);

        // What the page shows: the navigation bar's title views, then its content.
        static IEnumerable<Element> Roots(Page page) => Platform.VisiblePages.Select(p => NavigationPage.GetTitleView(p)).Where(v => v != null).Concat(Platform.GetChildren(page));

        // Shown: visible, not fully transparent, not scaled to nothing, and so are all its ancestors (Walk and Shown only descend through shown elements).
        static bool IsShown(Element e) => !(e is VisualElement v) || v.IsVisible && v.Opacity > 0 && v.Scale > 0;

        // Every shown element of the current page with its depth, toolbar items first.
        public static IEnumerable<(Element Element, int Depth)> Shown()
        {
            var page = Platform.CurrentPage;
            var items = ToolbarItems().Select(t => ((Element)t, 0));
            return page == null ? items : items.Concat(Roots(page).SelectMany(c => Shown(c, 1)));
        }

        static IEnumerable<(Element, int)> Shown(Element e, int depth)
        {
            if (!IsShown(e))
            {
                return Enumerable.Empty<(Element, int)>();
            }
            return new[] { (e, depth) }.Concat(Platform.GetChildren(e).SelectMany(c => Shown(c, depth + 1)));
        }

        public static string NameOf(Element e) => string.IsNullOrEmpty(e.StyleId) ? e.AutomationId : e.StyleId;

        // A control's name: its own x:Name, else that of the nearest named ancestor holding no other control (a MaterialEntry's Entry).
        public static string ControlName(Element control)
        {
            for (var e = control; e != null && !(e is Page) && !(e is Cell) && (e == control || Controls(e).Count() == 1); e = e.Parent)
            {
                if (!string.IsNullOrEmpty(NameOf(e)))
                {
                    return NameOf(e);
                }
            }
            return null;
        }

        static IEnumerable<Element> Controls(Element root) => Shown(root, 0).Select(s => s.Item1).Where(IsControl);

        public static bool IsControl(Element e) => e is Entry || e is DatePicker || e is Switch || e is Checkbox;

        public static string TextOf(Element e)
        {
            if (IsPicture(e))
            {
                return "picture";
            }
            switch (e)
            {
                case Label label:
                    var formatted = label.FormattedText?.ToString();
                    return string.IsNullOrEmpty(formatted) ? label.Text : formatted;
                case Span span:
                    return span.Text;
                case Button button:
                    return button.Text;
                case MenuItem item:
                    return item.Text;
                case Entry entry:
                    return entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                case DatePicker date:
                    return date.Date.ToString("yyyy-MM-dd");
                case Switch toggle:
                    return toggle.IsToggled ? "on" : "off";
                case Checkbox check:
                    return check.IsChecked ? "[x]" : "[ ]";
                case TextCell cell:
                    return Join(cell.Text, cell.Detail);
                case ViewCell cell:
                    return cell.View == null ? null : TextsIn(cell.View, Parts(cell.View).ToList());
                case Pin pin:
                    return Join(pin.Label, pin.Address);
            }
            return null;
        }

        public static string HintOf(Element e) => (e as Entry)?.Placeholder;

        // The texts shown inside root (a row, a tappable container), joined, less those inside the parts left out (a row's own taps).
        static string TextsIn(Element root, ICollection<Element> leftOut = null) => Join(Shown(root, 0).Select(s => s.Item1)
            .Where(c => !(c is Span) && !(c.Parent is Checkbox) && (leftOut == null || !Within(c, leftOut))).Select(TextOf).ToArray());

        static bool Within(Element e, ICollection<Element> parts) => e != null && (parts.Contains(e) || Within(e.Parent, parts));

        // The shown parts of a row that take their own tap (a button, a photo), outermost first.
        static IEnumerable<Element> Parts(Element e) => Platform.GetChildren(e).Where(IsShown).SelectMany(c => TakesTap(c) ? new[] { c } : Parts(c));

        // The name a row's part is shown and tapped by: its x:Name, else its texts ("picture" for a photo), else its first named
        // element, else the type of its first image.
        static string PartName(Element part)
        {
            var inside = Shown(part, 0).Select(s => s.Item1).ToList();
            return new[] { NameOf(part), TextsIn(part) }.Concat(inside.Select(NameOf)).FirstOrDefault(n => !string.IsNullOrEmpty(n))
                ?? (inside.FirstOrDefault(IsImage) ?? part).GetType().Name;
        }

        // The part of a row (a list cell) with that name.
        public static Element PartOf(Element row, string name) => row is ViewCell { View: { } view }
            ? Parts(view).FirstOrDefault(p => string.Equals(PartName(p), name, StringComparison.OrdinalIgnoreCase)) : null;

        // An image showing a picture (a stream source: a photo or receipt), not an icon.
        static bool IsPicture(Element e) => ((e as Image)?.Source ?? (e as FFImageLoading.Forms.CachedImage)?.Source)?.ToString() == "stream";

        static string Join(params string[] texts) => string.Join(" | ", texts.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()));

        public static bool IsImage(Element e)
        {
            for (var type = e.GetType(); type != null && type != typeof(View) && !(e is Layout); type = type.BaseType)
            {
                if (type.Name.Contains("Image"))
                {
                    return true;
                }
            }
            return false;
        }

        // Takes a tap itself (what Platform.Tap acts on, plus XamEffects' tap command).
        public static bool TakesTap(Element e) => e is Button || e is MenuItem || e is Cell || e is Switch || e is Entry
            || ((e as View)?.GestureRecognizers ?? (e as GestureElement)?.GestureRecognizers)?.OfType<TapGestureRecognizer>().Any() == true
            || e is BindableObject b && XamEffects.Commands.GetTap(b) != null;

        public static bool CanTap(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement v && !v.IsEnabled)
                {
                    return false;
                }
                if (!(e is VisualElement t && t.InputTransparent) && TakesTap(e))
                {
                    return true;
                }
            }
            return false;
        }

        static void Walk(Element e, List<string> lines)
        {
            if (!IsShown(e))
            {
                return;
            }
            var name = NameOf(e);
            var label = string.IsNullOrEmpty(name) ? "" : " " + name;
            var disabled = e is VisualElement v && !v.IsEnabled ? " (disabled)" : "";
            void Add(string kind, string text) => lines.Add($"[{kind}{label}]{(string.IsNullOrEmpty(text) ? "" : " " + text)}{disabled}");
            switch (e)
            {
                case Label _:
                    var text = TextOf(e);
                    if (!string.IsNullOrWhiteSpace(text) || TakesTap(e) || label != "")
                    {
                        Add(TakesTap(e) ? "Link" : "Label", text);
                    }
                    return;
                case Button _:
                    Add("Button", TextOf(e));
                    return;
                case Entry _:
                case DatePicker _:
                case Switch _:
                case Checkbox _:
                    var control = ControlName(e);
                    label = control == null ? "" : " " + control;
                    var hint = HintOf(e);
                    Add(e.GetType().Name, string.IsNullOrEmpty(hint) ? TextOf(e) : $"{hint}: {TextOf(e)}");
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                    {
                        Add("Busy", null);
                    }
                    return;
                case WebView web:
                    var html = (web.Source as HtmlWebViewSource)?.Html;
                    var shown = html == null ? (web.Source as UrlWebViewSource)?.Url : Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ").Trim();
                    Add("WebView", shown?.Length > 300 ? shown.Substring(0, 300) + "..." : shown);
                    return;
                case Map map:
                    Add("Map", null);
                    foreach (var pin in map.Pins)
                    {
                        lines.Add($"  [Pin] {TextOf(pin)}");
                    }
                    return;
                case ListView list:
                    WalkList(list, lines);
                    return;
            }
            var children = Platform.GetChildren(e);
            if (IsImage(e) || children.Count == 0)
            {
                if (TakesTap(e))
                {
                    label = label == "" && IsImage(e) ? " " + e.GetType().Name : label;
                    Add(IsImage(e) ? "Image" : e.GetType().Name, null);
                }
                else if (label != "" && !IsImage(e) && !(e is BoxView) && !(e is Layout))
                {
                    Add(e.GetType().Name, null);
                }
                else if (IsPicture(e))
                {
                    Add("Image", "picture");
                }
                return;
            }
            // A tappable container with no other input in it (a list item, a picker, an icon button): one line, its texts joined.
            if (TakesTap(e) && !Shown(e, 0).Any(s => s.Item1 != e && (TakesTap(s.Item1) || IsControl(s.Item1))))
            {
                var texts = TextsIn(e);
                if (label == "" && texts == "")
                {
                    label = " " + (Shown(e, 0).Select(s => NameOf(s.Item1)).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? e.GetType().Name);
                }
                Add("Tap", texts);
                return;
            }
            foreach (var child in children)
            {
                Walk(child, lines);
            }
        }

        static void WalkList(ListView list, List<string> lines)
        {
            var groups = list.IsGroupingEnabled ? list.ItemsSource?.Cast<object>().ToList() : null;
            foreach (var child in Platform.GetChildren(list))
            {
                if (!(child is Cell cell))
                {
                    Walk(child, lines);
                    continue;
                }
                var parts = cell is ViewCell { View: { } view } ? Parts(view).Select(p => $"[{PartName(p)}]") : Enumerable.Empty<string>();
                var text = Join(TextOf(cell), string.Join(" ", parts));
                var disabled = cell.IsEnabled ? "" : " (disabled)";
                if (groups != null && groups.Any(g => ReferenceEquals(g, cell.BindingContext)))
                {
                    lines.Add($"[Group] {text}");
                }
                else
                {
                    lines.Add($"{(groups != null ? "  " : "")}[Row] {text}{disabled}");
                }
            }
        }

        // The visible element the user means by query: shown text (exact, ignoring case), else x:Name, else text containing it;
        // among several, one that takes the tap, innermost first; "<query> #n" is the n-th of those on screen.
        public static Element Find(string query, Func<Element, bool> filter = null)
        {
            var nth = Regex.Match(query, @"^(.*\S)\s+#([1-9]\d*)$");
            query = nth.Success ? nth.Groups[1].Value : query;
            var shown = Shown().Where(s => filter == null || filter(s.Element)).ToList();
            var tests = new Func<Element, bool>[]
            {
                e => string.Equals(TextOf(e)?.Trim(), query, StringComparison.OrdinalIgnoreCase) || string.Equals(HintOf(e), query, StringComparison.OrdinalIgnoreCase),
                e => string.Equals(NameOf(e), query, StringComparison.OrdinalIgnoreCase) || IsControl(e) && string.Equals(ControlName(e), query, StringComparison.OrdinalIgnoreCase),
                e => TextOf(e)?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0 || HintOf(e)?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0,
                e => string.Equals(e.GetType().Name, query, StringComparison.OrdinalIgnoreCase),
            };
            foreach (var test in tests)
            {
                var matches = shown.Where(s => test(s.Element)).ToList();
                if (matches.Count > 0)
                {
                    var tappable = matches.Where(s => CanTap(s.Element)).ToList();
                    var best = tappable.Count > 0 ? tappable : matches;
                    var depth = best.Max(s => s.Depth);
                    return best.Where(s => s.Depth == depth).Skip(nth.Success ? int.Parse(nth.Groups[2].Value) - 1 : 0).FirstOrDefault().Element;
                }
            }
            return null;
        }
    }
}
