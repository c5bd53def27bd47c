/*
 * Stand-in for MaterialDesignThemes (not served here): DrawerHost with its drawers and open/close
 * commands, a TimePicker text box, PaletteHelper and Theme (base light/dark and primary colour as
 * application resources), and the MaterialDesignSwitchToggleButton style (Themes/Switch.xaml).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>Content with a left, right and bottom drawer laid over it; the commands open and close them.</summary>
    public class DrawerHost : ContentControl
    {
        public static readonly RoutedCommand OpenDrawerCommand = new RoutedCommand();
        public static readonly RoutedCommand CloseDrawerCommand = new RoutedCommand();

        public static readonly DependencyProperty LeftDrawerContentProperty = DependencyProperty.Register(nameof(LeftDrawerContent), typeof(object), typeof(DrawerHost));
        public static readonly DependencyProperty RightDrawerContentProperty = DependencyProperty.Register(nameof(RightDrawerContent), typeof(object), typeof(DrawerHost));
        public static readonly DependencyProperty BottomDrawerContentProperty = DependencyProperty.Register(nameof(BottomDrawerContent), typeof(object), typeof(DrawerHost));
        public static readonly DependencyProperty IsLeftDrawerOpenProperty = DependencyProperty.Register(nameof(IsLeftDrawerOpen), typeof(bool), typeof(DrawerHost));
        public static readonly DependencyProperty IsRightDrawerOpenProperty = DependencyProperty.Register(nameof(IsRightDrawerOpen), typeof(bool), typeof(DrawerHost));
        public static readonly DependencyProperty IsBottomDrawerOpenProperty = DependencyProperty.Register(nameof(IsBottomDrawerOpen), typeof(bool), typeof(DrawerHost));

        static DrawerHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));
        }

        public DrawerHost()
        {
            CommandBindings.Add(new CommandBinding(OpenDrawerCommand, (sender, e) =>
            {
                var dock = e.Parameter is Dock d ? d : Dock.Left;
                IsLeftDrawerOpen = dock == Dock.Left;
                IsRightDrawerOpen = dock == Dock.Right;
                // Dock.Top opens the bottom drawer here because this stub has no top drawer,
                // unlike the library's DrawerHost, which has its own top drawer.
                IsBottomDrawerOpen = dock == Dock.Bottom || dock == Dock.Top;
            }));
            CommandBindings.Add(new CommandBinding(CloseDrawerCommand, (sender, e) =>
            {
                IsLeftDrawerOpen = IsRightDrawerOpen = IsBottomDrawerOpen = false;
            }));
        }

        public object LeftDrawerContent { get => GetValue(LeftDrawerContentProperty); set => SetValue(LeftDrawerContentProperty, value); }
        public object RightDrawerContent { get => GetValue(RightDrawerContentProperty); set => SetValue(RightDrawerContentProperty, value); }
        public object BottomDrawerContent { get => GetValue(BottomDrawerContentProperty); set => SetValue(BottomDrawerContentProperty, value); }
        public bool IsLeftDrawerOpen { get => (bool)GetValue(IsLeftDrawerOpenProperty); set => SetValue(IsLeftDrawerOpenProperty, value); }
        public bool IsRightDrawerOpen { get => (bool)GetValue(IsRightDrawerOpenProperty); set => SetValue(IsRightDrawerOpenProperty, value); }
        public bool IsBottomDrawerOpen { get => (bool)GetValue(IsBottomDrawerOpenProperty); set => SetValue(IsBottomDrawerOpenProperty, value); }
    }

    /// <summary>A time entered as text (H:mm).</summary>
    public class TimePicker : TextBox
    {
    }

    public enum BaseTheme
    {
        Light,
        Dark,
    }

    public class Theme
    {
        public static readonly BaseTheme Light = BaseTheme.Light;
        public static readonly BaseTheme Dark = BaseTheme.Dark;

        public BaseTheme Base { get; private set; } = BaseTheme.Light;
        public Color PrimaryColor { get; private set; } = Color.FromRgb(0x67, 0x3A, 0xB7);

        public void SetBaseTheme(BaseTheme baseTheme) => Base = baseTheme;

        public void SetPrimaryColor(Color color) => PrimaryColor = color;
    }

    /// <summary>Reads and applies the theme through the application's resources.</summary>
    public class PaletteHelper
    {
        const string ThemeKey = "MaterialDesignTheme";

        public Theme GetTheme()
        {
            return Application.Current?.Resources[ThemeKey] as Theme ?? new Theme();
        }

        public void SetTheme(Theme theme)
        {
            var resources = Application.Current?.Resources;
            if (resources == null)
            {
                return;
            }
            // Only these three brushes are set here, while the library's PaletteHelper updates its
            // whole set of theme brushes from the theme.
            resources[ThemeKey] = theme;
            var dark = theme.Base == BaseTheme.Dark;
            resources["MaterialDesignPaper"] = new SolidColorBrush(dark ? Color.FromRgb(0x30, 0x30, 0x30) : Colors.White);
            resources["MaterialDesignBody"] = new SolidColorBrush(dark ? Colors.White : Color.FromRgb(0x21, 0x21, 0x21));
            resources["PrimaryHueMidBrush"] = new SolidColorBrush(theme.PrimaryColor);
        }
    }
}
