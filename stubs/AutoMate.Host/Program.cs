// The start: the host's part of AutoMate, in short. It shows one editor of the OCR plug-in as AutoMate would,
// loaded from the step's parameters given, and on OK prints the step's parameters as the editor saves them.
//   AutoMate.Host ACTIVITY [NAME=value ...]     e.g.  AutoMate.Host Crop SourceImage=C:\in.png Top=10
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using AutoMate.Plugins;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;

namespace AutoMate.Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: AutoMate.Host ACTIVITY [NAME=value ...]   (ACTIVITY: Crop, Insert, ..., GetText, GetLines, GetWords)");
                return 2;
            }
            var name = args[0];
            var parameters = new AmlParam();
            foreach (var pair in args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)))
                parameters[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;

            // The plug-in's presentation for WPF, and through its attributes the plug-in, the editor and the action.
            var ui = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoMate.Plugins.OCR.UI.dll"));
            var presentation = ui.GetTypes().Single(t => typeof(AmPresentation).IsAssignableFrom(t) && t.GetCustomAttribute<PluginPresentationAttribute>()?.Ui == typeof(WpfUi));
            var plugin = presentation.GetCustomAttribute<PluginAttribute>().DefinedBy.Assembly;
            var activity = plugin.GetTypes().Single(t => t.Name == name + "Activity");
            var editorType = ui.GetTypes().Single(t => t.GetCustomAttribute<ActivityPresentationAttribute>()?.Presents == activity);
            var group = activity.Namespace.Substring(activity.Namespace.LastIndexOf('.') + 1);
            var action = (ActionPresentation)Activator.CreateInstance(ui.GetTypes().Single(t => t.GetCustomAttribute<ActionPresentationAttribute>()?.Presents.Name == group + "Action"));
            var binder = (ActivityBinder)Activator.CreateInstance(plugin.GetTypes().Single(t => t.Name == name + "Binder"));
            binder.Load(parameters);

            var editor = (ActivityPropertyPane)Activator.CreateInstance(editorType);
            if (editorType.GetCustomAttribute<ActivityPresentationAttribute>().AutowireBinder)
                editor.DataContext = binder;
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(new ScrollViewer { Content = editor });
            var window = new Window
            {
                Title = name,
                Width = 520,
                Height = action.DefaultWindowHeight,
                Content = panel,
                Icon = Imaging.CreateBitmapSourceFromHIcon(action.ActionIcon16.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions())
            };
            ok.Click += (sender, e) =>
            {
                ok.Focus(); // the field being edited hands its text to the binder
                if (!editor.RaiseActivityValidating())
                    return;
                editor.RaiseActivityChanging(parameters);
                Console.WriteLine($"<AM{group.ToUpperInvariant()} ACTIVITY=\"{name.ToLowerInvariant()}\" {parameters} />");
                window.Close();
            };
            editor.RaiseActivityChanged(binder);
            return new Application().Run(window);
        }
    }
}
