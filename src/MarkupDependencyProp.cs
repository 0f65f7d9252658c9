/*
 * Registers one attached string property and exposes static helpers that store it on and read it
 * from any UIElement.
 */
using System;
using System.Windows;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension
{
    [Serializable()]
    public class MarkupDependencyProp
    {
        public static readonly DependencyProperty MarkUpDependencyProperty;

        static MarkupDependencyProp()
        {
            // The static constructor runs before either helper, so the field is always registered
            // when used.
            MarkupDependencyProp.MarkUpDependencyProperty = DependencyProperty.RegisterAttached("Value", typeof(String), typeof(MarkupDependencyProp));
        }

        public static void SetValue(UIElement element, String value)
        {
            element.SetValue(MarkUpDependencyProperty, value);
        }

        public static String GetValue(UIElement element)
        {
            // The "as" cast yields null when no string is stored.
            return element.GetValue(MarkUpDependencyProperty) as String;
        }
    }
}
