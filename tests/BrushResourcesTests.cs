/*
 * Loads BrushResources.xaml from the test output directory and indexes its top-level elements by
 * x:Key. It requires exactly seven pattern keys and sixteen gradient keys, then checks each
 * brush's element type, drawings and gradient stops.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace BrushExtension.Tests
{
    public class BrushResourcesTests
    {
        private static readonly XNamespace Wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Checks each default brush against the shape that iPCSBrushExtension casts it to.
        [Fact]
        public void EveryStyleHasTheShapeTheExtensionCastsItTo()
        {
            XElement root = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "BrushResources.xaml")).Root;
            // ToDictionary throws on a repeated x:Key, so a duplicate key fails the test before
            // any assertion runs.
            var brushes = root.Elements().ToDictionary(e => (string)e.Attribute(X + "Key"));

            // D4 pads to four digits, so 1 becomes Pattern_0001 and 16 becomes Gradient_0016.
            var expected = Enumerable.Range(1, 7).Select(i => $"Pattern_{i:D4}")
                .Concat(Enumerable.Range(1, 16).Select(i => $"Gradient_{i:D4}"));
            // Both sides are sorted ordinally, so the order of the XAML does not matter, but a
            // missing or extra key still fails.
            Assert.Equal(expected.OrderBy(k => k, StringComparer.Ordinal), brushes.Keys.OrderBy(k => k, StringComparer.Ordinal));

            for (int i = 1; i <= 7; i++)
            {
                XElement[] drawings = TwoGeometryDrawings(brushes[$"Pattern_{i:D4}"]);
                // Patterns 0001 to 0006 get the background as an opaque fill, 0007 through the first pen.
                Assert.Equal(i < 7 ? "White" : "Transparent", (string)drawings[0].Attribute("Brush"));
                if (i == 7)
                {
                    Assert.NotNull(drawings[0].Descendants(Wpf + "Pen").SingleOrDefault());
                }
                Assert.Equal("Transparent", (string)drawings[1].Attribute("Brush"));
                Assert.NotNull(drawings[1].Descendants(Wpf + "Pen").SingleOrDefault());
            }

            // Gradients 0001 to 0011 are plain gradient brushes: 0008 onward are radial and the
            // rest linear, with three stops only for 0003 and 0004.
            for (int i = 1; i <= 11; i++)
            {
                XElement gradient = brushes[$"Gradient_{i:D4}"];
                Assert.Equal(i >= 8 ? "RadialGradientBrush" : "LinearGradientBrush", gradient.Name.LocalName);
                Assert.Equal(i == 3 || i == 4 ? 3 : 2, gradient.Elements(Wpf + "GradientStop").Count());
            }

            // Gradients 0012 to 0016 use the DrawingBrush layout instead, and each of their two
            // drawings is filled by a two-stop linear gradient.
            for (int i = 12; i <= 16; i++)
            {
                foreach (XElement drawing in TwoGeometryDrawings(brushes[$"Gradient_{i:D4}"]))
                {
                    XElement fill = drawing.Element(Wpf + "GeometryDrawing.Brush").Elements().Single();
                    Assert.Equal("LinearGradientBrush", fill.Name.LocalName);
                    Assert.Equal(2, fill.Elements(Wpf + "GradientStop").Count());
                }
            }
        }

        /// <summary>
        /// Asserts a DrawingBrush whose Drawing property holds exactly one DrawingGroup with
        /// exactly two GeometryDrawing children, and returns those children in document order.
        /// </summary>
        private static XElement[] TwoGeometryDrawings(XElement brush)
        {
            Assert.Equal("DrawingBrush", brush.Name.LocalName);
            XElement group = brush.Element(Wpf + "DrawingBrush.Drawing").Elements().Single();
            Assert.Equal("DrawingGroup", group.Name.LocalName);
            XElement[] children = group.Elements().ToArray();
            Assert.Equal(2, children.Length);
            Assert.All(children, c => Assert.Equal("GeometryDrawing", c.Name.LocalName));
            return children;
        }
    }
}
