// Stand-in for the phone's screen and touch: it shows the page on top as text (title, tabs,
// toolbar, then its labels, buttons, entries, switches, pickers, list items with the controls
// inside them, and web views with the scripts each was given, in order) and does what a finger
// would (tap, type, toggle, pick, back) on the element a person names; a control inside a list
// item, or one of its context actions (shown as "actions:" under it), is named "<item> / <control>"
// (the item by its text, its first text, or "item <n>"); a web view's page script can post a
// message, as the renderer hands it on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DrariTec.Utilities;
using Xamarin.Forms;

namespace Phone
{
    public class Screen
    {
        private readonly Application _app;
        private readonly ConditionalWeakTable<HybridWebView, List<string>> _scripts = new ConditionalWeakTable<HybridWebView, List<string>>();

        public Screen(Application app)
        {
            _app = app;
            // As the platform renders a web view when it joins the app, it runs the scripts the
            // view is given from then on; here they are kept to be shown.
            app.DescendantAdded += (sender, e) =>
            {
                if (e.Element is HybridWebView web && !_scripts.TryGetValue(web, out _))
                    web.EvaluateJavascript += (view, script) => _scripts.GetOrCreateValue(web).Add(script);
            };
        }

        /// <summary>
        /// The page a person sees: the top modal page, else the main page, followed through
        /// navigation, tabs and flyouts to the page in front.
        /// </summary>
        public Page Visible
        {
            get
            {
                var page = _app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _app.MainPage;
                return Front(page);
            }
        }

        private static Page Front(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case NavigationPage nav when nav.CurrentPage != null:
                        page = nav.CurrentPage;
                        break;
                    case FlyoutPage flyout when flyout.Detail != null:
                        page = flyout.Detail;
                        break;
                    case MultiPage<Page> multi when multi.CurrentPage != null:
                        return page;
                    default:
                        return page;
                }
            }
        }

        private Page _inFront;

        /// <summary>
        /// Tells the pages when one comes to the front, as the phone's renderers do: the page that
        /// left it disappears and the new one appears.
        /// </summary>
        public void ShowFront()
        {
            var page = _app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _app.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            if (page == _inFront)
                return;
            _inFront?.SendDisappearing();
            _inFront = page;
            page?.SendAppearing();
        }

        /// <summary>
        /// What stands on the screen, one line an element.
        /// </summary>
        public IList<string> Render()
        {
            var lines = new List<string>();
            var page = Visible;
            if (page == null)
            {
                lines.Add("(no page)");
                return lines;
            }
            Describe(page, lines, "");
            return lines;
        }

        private void Describe(Page page, List<string> lines, string indent)
        {
            lines.Add($"{indent}page: {Name(page)}{(string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")}");
            foreach (var item in page.ToolbarItems)
                lines.Add($"{indent}  toolbar: {item.Text ?? item.AutomationId}");
            if (page is MultiPage<Page> multi)
            {
                foreach (var child in multi.Children)
                    lines.Add($"{indent}  tab: {child.Title ?? Name(child)}{(child == multi.CurrentPage ? " (current)" : "")}");
                if (multi.CurrentPage != null)
                    Describe(Front(multi.CurrentPage), lines, indent + "  ");
                return;
            }
            if (page is ContentPage content && content.Content != null)
                Walk(content.Content, lines, indent + "  ");
        }

        private void Walk(Element element, List<string> lines, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var line = Line(element);
            if (line != null)
                lines.Add(indent + line);
            if (element is HybridWebView web && _scripts.TryGetValue(web, out var scripts))
                lines.AddRange(scripts.Select(script => $"{indent}  script: {script}"));
            if (element is ListView list)
            {
                var i = 0;
                foreach (var cell in Cells(list))
                {
                    lines.Add($"{indent}  item {i++}: {CellText(cell)}");
                    // The controls inside the item, reached as "<item> / <control>".
                    if (cell is ViewCell vc && vc.View != null)
                    {
                        var inner = new List<string>();
                        Walk(vc.View, inner, indent + "    ");
                        lines.AddRange(inner.Where(l => !l.TrimStart().StartsWith("label:") || l.EndsWith("(tap)")));
                    }
                    if (cell.ContextActions.Count > 0)
                        lines.Add($"{indent}    actions: {string.Join(", ", cell.ContextActions.Select(m => m.Text))}");
                }
                return;
            }
            foreach (var child in Children(element))
                Walk(child, lines, indent);
        }

        private static string Line(Element element)
        {
            var tap = Tappable(element) ? " (tap)" : "";
            switch (element)
            {
                case Button button: return $"button: {button.Text ?? button.StyleId}{(button.IsEnabled ? "" : " (disabled)")}";
                case Label label: return string.IsNullOrEmpty(label.Text) && string.IsNullOrEmpty(tap) ? null : $"label: {label.Text}{tap}";
                case Entry entry: return $"entry: {entry.StyleId ?? entry.Placeholder} = \"{entry.Text}\"{(string.IsNullOrEmpty(entry.Placeholder) ? "" : " (" + entry.Placeholder + ")")}";
                case Editor editor: return $"entry: {editor.StyleId ?? editor.Placeholder} = \"{editor.Text}\"";
                case Switch sw: return $"switch: {sw.StyleId} {(sw.IsToggled ? "on" : "off")}";
                case CheckBox box: return $"switch: {box.StyleId} {(box.IsChecked ? "on" : "off")}";
                case Picker picker:
                    return $"picker: {picker.StyleId ?? picker.Title} = {(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)")} [{string.Join(", ", picker.Items)}]";
                case ListView list: return $"list: {list.StyleId}";
                case HybridWebView web: return $"web view: {web.StyleId} ({web.Uri})";
                case Image image when Tappable(image): return $"image: {image.StyleId}{tap}";
                case Layout layout when Tappable(layout): return $"row: {layout.StyleId ?? Text(layout)}{tap}";
                default: return null;
            }
        }

        private static bool Tappable(Element element) =>
            element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case Layout<View> layout: return layout.Children;
                case ContentView view: return view.Content == null ? new Element[0] : new Element[] { view.Content };
                case ScrollView scroll: return scroll.Content == null ? new Element[0] : new Element[] { scroll.Content };
                default: return ((IElementController)element).LogicalChildren;
            }
        }

        public static IList<Cell> Cells(ListView list)
        {
            var cells = new List<Cell>();
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                foreach (var group in items.OfType<object>().Select((_, i) => items.GetGroup(i)))
                    cells.AddRange(group.Cast<Cell>());
            }
            else
            {
                for (var i = 0; i < items.Count; i++)
                    cells.Add(items[i]);
            }
            return cells;
        }

        private static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell text: return string.Join(" | ", new[] { text.Text, text.Detail }.Where(t => !string.IsNullOrEmpty(t)));
                case SwitchCell sw: return $"{sw.Text} {(sw.On ? "on" : "off")}";
                case EntryCell entry: return $"{entry.Label} = \"{entry.Text}\"";
                case ViewCell view when view.View != null: return Text(view.View);
                default: return cell?.BindingContext?.ToString() ?? "";
            }
        }

        /// <summary>
        /// The texts shown inside a view, in order.
        /// </summary>
        private static string Text(Element element)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e is VisualElement v && !v.IsVisible)
                    return;
                if (e is Label l && !string.IsNullOrEmpty(l.Text)) texts.Add(l.Text);
                else if (e is Button b && !string.IsNullOrEmpty(b.Text)) texts.Add(b.Text);
                foreach (var c in Children(e))
                    Collect(c);
            }
            Collect(element);
            return string.Join(" | ", texts);
        }

        private static string Name(Element element) => element.StyleId ?? element.GetType().Name;

        /// <summary>
        /// All elements on the visible page, with what a person would call them.
        /// </summary>
        private IEnumerable<(string name, object target, Element owner)> Targets()
        {
            var page = Visible;
            if (page == null)
                yield break;
            foreach (var t in PageTargets(page))
                yield return t;
        }

        private IEnumerable<(string, object, Element)> PageTargets(Page page)
        {
            foreach (var item in page.ToolbarItems)
                yield return (item.Text ?? item.AutomationId, item, page);
            if (page is MultiPage<Page> multi)
            {
                foreach (var child in multi.Children)
                    yield return (child.Title ?? Name(child), child, multi);
                if (multi.CurrentPage != null)
                    foreach (var t in PageTargets(Front(multi.CurrentPage)))
                        yield return t;
                yield break;
            }
            if (page is ContentPage content && content.Content != null)
                foreach (var t in ElementTargets(content.Content))
                    yield return t;
        }

        private IEnumerable<(string, object, Element)> ElementTargets(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            if (element.StyleId != null)
                yield return (element.StyleId, element, element);
            switch (element)
            {
                case Button b when b.Text != null: yield return (b.Text, b, b); break;
                case Label l when l.Text != null: yield return (l.Text, l, l); break;
                case Entry e when e.Placeholder != null: yield return (e.Placeholder, e, e); break;
                case Picker p when p.Title != null: yield return (p.Title, p, p); break;
            }
            if (element is ListView list)
            {
                var i = 0;
                foreach (var cell in Cells(list))
                {
                    yield return ($"item {i}", cell, list);
                    yield return (CellText(cell), cell, list);
                    if (cell is ViewCell vc && vc.View != null)
                        foreach (var t in ElementTargets(vc.View))
                        {
                            yield return t;
                            yield return ($"item {i} / {t.Item1}", t.Item2, t.Item3);
                            yield return ($"{CellText(cell)} / {t.Item1}", t.Item2, t.Item3);
                        }
                    foreach (var action in cell.ContextActions)
                    {
                        yield return ($"item {i} / {action.Text}", action, cell);
                        yield return ($"{CellText(cell)} / {action.Text}", action, cell);
                        yield return ($"{CellText(cell).Split(" | ")[0]} / {action.Text}", action, cell);
                    }
                    i++;
                }
                yield break;
            }
            foreach (var child in Children(element))
                foreach (var t in ElementTargets(child))
                    yield return t;
        }

        private (string name, object target, Element owner) Find(string what)
        {
            var all = Targets().Where(t => !string.IsNullOrEmpty(t.name)).ToList();
            // An element's own name counts before a text that reads the same.
            var found = all.FirstOrDefault(t => t.target is Element e && string.Equals(e.StyleId, what, StringComparison.OrdinalIgnoreCase));
            if (found.target == null)
                found = all.FirstOrDefault(t => string.Equals(t.name, what, StringComparison.OrdinalIgnoreCase));
            if (found.target == null)
                found = all.FirstOrDefault(t => t.name.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0);
            if (found.target == null)
                throw new InvalidOperationException($"nothing called \"{what}\" on this screen");
            return found;
        }

        public void Tap(string what)
        {
            var (_, target, owner) = Find(what);
            switch (target)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case ToolbarItem item:
                    ((IMenuItemController)item).Activate();
                    return;
                case MenuItem action:
                    ((IMenuItemController)action).Activate();
                    return;
                case Page tab when owner is MultiPage<Page> multi:
                    multi.CurrentPage = tab;
                    return;
                case Cell cell when owner is ListView list:
                    var index = Cells(list).IndexOf(cell);
                    list.NotifyRowTapped(index, cell);
                    return;
                case Switch sw:
                    sw.IsToggled = !sw.IsToggled;
                    return;
                case View view:
                    for (Element e = view; e != null; e = e.Parent)
                    {
                        if (e is View v)
                        {
                            var tap = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                            if (tap != null)
                            {
                                tap.SendTapped(v);
                                return;
                            }
                            if (v is Button b)
                            {
                                b.SendClicked();
                                return;
                            }
                        }
                        if (e is Cell c)
                        {
                            var list = c.Parent as ListView;
                            if (list != null)
                            {
                                list.NotifyRowTapped(Cells(list).IndexOf(c), c);
                                return;
                            }
                        }
                    }
                    throw new InvalidOperationException($"\"{what}\" does not take a tap");
                default:
                    throw new InvalidOperationException($"\"{what}\" does not take a tap");
            }
        }

        public void Type(string what, string text)
        {
            var (_, target, _) = Find(what);
            switch (target)
            {
                case Entry entry:
                    // Text is set in one step and Completed is raised at once, whereas on a
                    // phone's keyboard the text changes key by key and Completed comes only when
                    // the return key is pressed, so a page here gets Completed on every type.
                    entry.Text = text;
                    entry.SendCompleted();
                    return;
                case Editor editor:
                    editor.Text = text;
                    return;
                default:
                    throw new InvalidOperationException($"\"{what}\" takes no text");
            }
        }

        public void Toggle(string what)
        {
            var (_, target, _) = Find(what);
            switch (target)
            {
                // IsEnabled is not checked here, so a disabled switch or check box still flips,
                // whereas on a phone a disabled control takes no touch.
                case Switch sw: sw.IsToggled = !sw.IsToggled; return;
                case CheckBox box: box.IsChecked = !box.IsChecked; return;
                default: throw new InvalidOperationException($"\"{what}\" is not a switch");
            }
        }

        public void Pick(string what, string item)
        {
            var (_, target, _) = Find(what);
            if (!(target is Picker picker))
                throw new InvalidOperationException($"\"{what}\" is not a picker");
            var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase)));
            if (index < 0)
                throw new InvalidOperationException($"\"{what}\" has no item \"{item}\"");
            picker.SelectedIndex = index;
        }

        /// <summary>
        /// The page's script in the web view in front posts a message to the app.
        /// </summary>
        public void Post(string message)
        {
            var web = Targets().Select(t => t.target).OfType<HybridWebView>().FirstOrDefault()
                ?? throw new InvalidOperationException("no web view on this screen");
            web.InvokeAction(message);
        }

        /// <summary>
        /// The phone's back button: the page in front handles it, else the top modal or pushed
        /// page is closed.
        /// </summary>
        public void Back()
        {
            var root = _app.MainPage;
            if (root == null)
                return;
            var modal = root.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    root.Navigation.PopModalAsync();
                return;
            }
            root.SendBackButtonPressed();
        }
    }
}
