using System;
using System.Collections;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.WeakHashTable;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.Exception;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension
{
    /// <summary>
    /// Markup extension that builds a cloned pattern or gradient brush from Style, Color1 and
    /// Color2, and records its markup text for GetMarkupExtension.
    /// </summary>
    public class iPCSBrushExtension : MarkupExtension
    {
        /// <summary>
        /// Keys are held weakly, so recorded markup does not keep a brush alive.
        /// </summary>
        private static WeakHashTable.WeakHashTable patternCollection = new WeakHashTable.WeakHashTable();
        private string color1;
        private string color2;
        private string style;
        private static BrushResources defaultPatterns = null;

        private const string PatternIdPrefix = "Pattern_";
        private const string GradientIdPrefix = "Gradient_";

        ///<summary>
        ///Namespace Prefix
        ///</summary>
        private const string PrefixNamespace = "rcsr";

        ///<summary>
        ///象徴線の属性
        ///</summary>
        private const string FillProperty = "Fill";
        private const string ChildrenProperty = "Children";
        private const string ContentProperty = "Content";

        private const string SearchLinearGradient = "LinearGradientBrush";
        private const string SearchRadialGradient = "RadialGradientBrush";
        private const string SearchDrawingBrush = "DrawingBrush";
        private const int FIRST_CHILD = 0;
        private const int SECOND_CHILD = 1;

        /// <summary>
        /// The default brush dictionary is loaded once and shared by all instances; each use clones
        /// from it.
        /// </summary>
        static iPCSBrushExtension()
        {
            defaultPatterns = new BrushResources();
		    defaultPatterns.InitializeComponent();
        }
         
        public iPCSBrushExtension()
        {
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public string Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        /// <summary>
        /// Gets or sets the color1.
        /// </summary>
        /// <value>The color1.</value>
        public string Color1
        {
            get { return this.color1; }
            set { this.color1 = value; }
        }

        /// <summary>
        /// Gets or sets the color2.
        /// </summary>
        /// <value>The color2.</value>
        public string Color2
        {
            get { return this.color2; }
            set { this.color2 = value; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Brush brushReturn = null;

            CheckParameters();

            // Only the first letter selects the kind, so the remainder of the style must still be
            // a key present in the dictionary.
            if (style[0] == 'P')
            {
                brushReturn = CreatePatternBrush();
            }
            else if (style[0] == 'G')
            {
                brushReturn = CreateGradientBrush();
            }
            else
            {
                throw new iPCSBrushExtensionException(Properties.Resources.INVALID_STYLE_VALUE);
            }

            // Store the new Brush instance in a collection for quick accessing
            patternCollection.Add(brushReturn, CreateMarkUpString());

            return brushReturn;
        }

        private void CheckParameters()
        {
            // Check if the style is specified
            if (String.IsNullOrEmpty(style))
            {
                throw new iPCSBrushExtensionException(Properties.Resources.STYLE_NOT_SET);
            }

            // Check if the color1 is specified
            if (String.IsNullOrEmpty(color1))
            {
                throw new iPCSBrushExtensionException(Properties.Resources.COLOR1_NOT_SET);
            }

            // Check if the color2 is specified
            if (String.IsNullOrEmpty(color2))
            {
                throw new iPCSBrushExtensionException(Properties.Resources.COLOR2_NOT_SET);
            }
        }

        private string CreateMarkUpString()
        {
            // For example, Style=Pattern_0001, Color1=Red, Color2=Blue gives
            // "rcsr:iPCSBrushExtension Style=Pattern_0001, Color1=Red, Color2=Blue"; the braces
            // are added by GetMarkupExtension.
            return String.Format("{0}:iPCSBrushExtension Style={1}, Color1={2}, Color2={3}", PrefixNamespace, style, color1, color2);
        }

        private Brush CreateGradientBrush()
        {
            Brush brushGradientReturn = null;

            // Try to load the FillStyle, and exit if the brush style was not found
            if (defaultPatterns.Contains(style))
            {
                // The resource is cloned so that recolouring never alters the shared default.
                brushGradientReturn = defaultPatterns.FindResource(style).Clone();
            }
            else
            {
                throw new iPCSBrushExtensionException(String.Format(Properties.Resources.UNKNOWN_STYLE_VALUE, style));
            }

            // Set the Colors of the Gradient
            Color background;
            Color foreground;
            try
            {
                // Color2 is the background and Color1 the foreground; either can fail to parse,
                // and both failures produce the same message.
                background = (Color)ColorConverter.ConvertFromString(color2);
                foreground = (Color)ColorConverter.ConvertFromString(color1);
            }
            catch (System.Exception exception)
            {
                throw new iPCSBrushExtensionException(Properties.Resources.INVALID_COLORS_VALUE, exception); 
            }

            if (!(brushGradientReturn is DrawingBrush))
            {
                // For these types it is quiet easy, we just replace the colors of the GradientStops
                System.Windows.Media.GradientBrush gradientBrush = brushGradientReturn as System.Windows.Media.GradientBrush;

                bool colorchange = true;

                // In these cases we need to set the background color first, because the gradient is just filling half of the background color.
                if ((gradientBrush is RadialGradientBrush) || (String.Compare(style, "Gradient_0006", true) == 0))
                {
                    colorchange = false;
                }

                foreach (GradientStop gradientStop in gradientBrush.GradientStops)
                {
                    if (colorchange)
                    {
                        gradientStop.Color = foreground;
                    }
                    else
                    {
                        gradientStop.Color = background;
                    }

                    colorchange = !colorchange;
                }

                /////////////////////////////////////////////
                // Enhancement for a more 3D-like appearance
                // This will slightly modify the brushGradient object's GradientStops property
                System.Windows.Media.Brush gb = gradientBrush;
                // This must follow the recolouring, because the middle tone is derived from the
                // colours that were just set.
                EnhanceBrushToLookLikeR3(this.Style, ref gb, background, foreground);
            }
            else if (brushGradientReturn is DrawingBrush)
            {
                // These types are more complex, because we have two LinearGradientBrushes in a DrawingBrush object

                System.Windows.Media.DrawingBrush drawingBrush = brushGradientReturn as System.Windows.Media.DrawingBrush;
                // The underlying DrawingGroup object is the root of the drawing, containing the children of type GeometryDrawing, which specify some geometry and the fill, etc.
                System.Windows.Media.DrawingGroup drawingGroup = drawingBrush.Drawing as System.Windows.Media.DrawingGroup;

                // Gradient_0015 swaps the colours before both the stops and the middle tone are
                // set.
                if (String.Compare(style, "Gradient_0015", true) == 0)
                {
                    Color color = foreground;
                    foreground = background;
                    background = color;
                }

                // The byte values for the GradientStop must correspond to the color values specified in the xaml document
                System.Windows.Media.LinearGradientBrush linearGradient1 = ((drawingGroup.Children[FIRST_CHILD] as System.Windows.Media.GeometryDrawing).Brush as System.Windows.Media.LinearGradientBrush);
                linearGradient1.GradientStops[0].Color = foreground;
                linearGradient1.GradientStops[1].Color = background;

                System.Windows.Media.LinearGradientBrush linearGradient2 = ((drawingGroup.Children[SECOND_CHILD] as System.Windows.Media.GeometryDrawing).Brush as System.Windows.Media.LinearGradientBrush);
                linearGradient2.GradientStops[0].Color = foreground;
                linearGradient2.GradientStops[1].Color = background;

                /////////////////////////////////////////////
                // Enhancement for a more 3D-like appearance
                // This will slightly modify the brushGradient object's GradientStops property
                System.Windows.Media.Brush db = drawingBrush;
                EnhanceBrushToLookLikeR3(this.Style, ref db, background, foreground);
            }

            // Return the modified Brush object
            return brushGradientReturn;
        }

        private DrawingBrush CreatePatternBrush()
        {
            DrawingBrush brushPatternReturn = null;

            // Try to load the FillStyle
            if (defaultPatterns.Contains(style))
            {
                // Throws if the named pattern resource is not a DrawingBrush.
                brushPatternReturn = ((System.Windows.Media.DrawingBrush)defaultPatterns.FindResource(style)).Clone();
            }
            else
            {
                throw new iPCSBrushExtensionException(String.Format(Properties.Resources.UNKNOWN_STYLE_VALUE, style));
            }

            // Patterns reside in a DrawingGroup and are GeometryDrawings
            System.Windows.Media.DrawingGroup dg = brushPatternReturn.Drawing as System.Windows.Media.DrawingGroup;

            System.Windows.Media.GeometryDrawing geoDraw1 = dg.Children[FIRST_CHILD] as System.Windows.Media.GeometryDrawing;
            System.Windows.Media.GeometryDrawing geoDraw2 = dg.Children[SECOND_CHILD] as System.Windows.Media.GeometryDrawing;


            // Set the Colors of the Pattern
            Color background;
            Color foreground;

            try
            {
                background = (Color)ColorConverter.ConvertFromString(color2);
            }
            catch (System.Exception exception)
            {
                throw new iPCSBrushExtensionException(string.Format(Properties.Resources.INVALID_COLOR2_VALUE, color2), exception);
            }

            try
            {
                foreground = (Color)System.Windows.Media.ColorConverter.ConvertFromString(color1);
            }
            catch (System.Exception exception)
            {
                throw new iPCSBrushExtensionException(string.Format(Properties.Resources.INVALID_COLOR1_VALUE, color1), exception);
            }

            // The comparison is case-sensitive, unlike the resource lookup, so "pattern_0001" is
            // found but takes the asymmetric branch.
            if ((style == "Pattern_0001") || (style == "Pattern_0002") || (style == "Pattern_0003") || (style == "Pattern_0004") ||
                (style == "Pattern_0005") || (style == "Pattern_0006"))
            {
                geoDraw1.Brush = new System.Windows.Media.SolidColorBrush(background);
            }
            else
            {
                // Asymmetric pattern: we have to insert the background gradient stop into the background pattern (which is the first geoDraw element)
                geoDraw1.Pen.Brush = new System.Windows.Media.SolidColorBrush(background);
            }

            // the foreground goes into the pen of the second geoDraw element
            geoDraw2.Pen.Brush = new System.Windows.Media.SolidColorBrush(foreground);

            // Return the modified Brush object
            return brushPatternReturn;
        }

        /// <summary>
        /// Returns "{...}" for a brush that this extension created and that is still alive, and an
        /// empty string for any other brush.
        /// </summary>
        public static string GetMarkupExtension(System.Windows.Media.Brush myBrush)
        {
            string markupExtension = string.Empty;

            if (myBrush == null)
            {
                // The Argument was null.
                throw new ArgumentNullException("myBrush");
            }

            // Get the Value from the Hashtable
            if (patternCollection.Contains(myBrush))
            {
                markupExtension = "{" + patternCollection[patternCollection.WrappedKey(myBrush)] + "}";
            }

            // Return the MarkupExtension or an empty string if there is no value for this object
            return markupExtension;
        }

        /// <summary>
        /// Returns a recoloured copy, or null unless the brush is a DrawingBrush whose group holds
        /// exactly two GeometryDrawings, both filled with solid colours.
        /// </summary>
        public static System.Windows.Media.Brush CreatePatternBrushVariant(System.Windows.Media.Brush brush, System.Windows.Media.Color newBgColor)
        {
            System.Windows.Media.Brush brushVariant = null;

            if (brush is DrawingBrush)
            {
                System.Windows.Media.DrawingBrush db = (DrawingBrush)brush.Clone();

                // Patterns reside in a DrawingGroup and are GeometryDrawings
                System.Windows.Media.DrawingGroup dg = (db.Drawing as DrawingGroup);
                if (dg != null)
                {
                    if (dg.Children != null)
                    {
                        if (dg.Children.Count == 2)
                        {
                            System.Windows.Media.GeometryDrawing geoDraw1 = dg.Children[FIRST_CHILD] as System.Windows.Media.GeometryDrawing;
                            System.Windows.Media.GeometryDrawing geoDraw2 = dg.Children[SECOND_CHILD] as System.Windows.Media.GeometryDrawing;
                            if ((geoDraw1 != null) && (geoDraw1.Brush is SolidColorBrush))
                                if ((geoDraw2 != null) && (geoDraw2.Brush is SolidColorBrush))
                                {
                                    // A fully transparent fill on the first drawing marks the
                                    // colour as belonging to its pen rather than its fill.
                                    if (((SolidColorBrush)geoDraw1.Brush).Color.A == 0)
                                    {
                                        // Symmetric pattern: we have to insert the background gradient stop into the pen of the first geoDraw element
                                        geoDraw1.Pen.Brush = new System.Windows.Media.SolidColorBrush(newBgColor);
                                    }
                                    else
                                    {
                                        // Asymmetric pattern: we have to insert the background gradient stop into the background pattern (which is the first geoDraw element)
                                        geoDraw1.Brush = new System.Windows.Media.SolidColorBrush(newBgColor);
                                    }
                                    // Assign the modified brush as the return value.
                                    brushVariant = db;
                                }
                        }
                    }
                }
            }
            return brushVariant;
        }

        /// <summary>
        /// The member names must match the style strings exactly, because Enum.Parse here is
        /// case-sensitive.
        /// </summary>
        private enum GradientBrushEnum
        {
            Gradient_Unknown,
            Gradient_0001,
            Gradient_0002,
            Gradient_0003,
            Gradient_0004,
            Gradient_0005,
            Gradient_0006,
            Gradient_0007,
            Gradient_0008,
            Gradient_0009,
            Gradient_0010,
            Gradient_0011,
            Gradient_0012,
            Gradient_0013,
            Gradient_0014,
            Gradient_0015,
            Gradient_0016,
        }

        private GradientBrushEnum ConvertStringToEnum(string thisBrush)
        {
            GradientBrushEnum brushEnum = GradientBrushEnum.Gradient_Unknown;
            // The prefix test ignores case but the parse does not, so "gradient_0001" maps to
            // Unknown.
            if (thisBrush != null && thisBrush.Length > 0 && thisBrush.ToLower().StartsWith(GradientIdPrefix.ToLower())) {
                try {
                    brushEnum = (GradientBrushEnum) Enum.Parse(typeof(GradientBrushEnum), thisBrush); 
                } catch (ArgumentNullException) {
                } catch (ArgumentException) {
                }
            }
            return brushEnum;
        }

        private string ConvertColorToRGB(System.Windows.Media.Color color)
        {
            // Alpha is dropped, giving the "#RRGGBB" form that the palette table uses.
            return string.Format(@"#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// Adds stops in the palette middle colour; nothing changes when the style is unknown or
        /// either colour is not in the palette.
        /// </summary>
        private void EnhanceBrushToLookLikeR3(string style, ref System.Windows.Media.Brush thisBrush, System.Windows.Media.Color background, System.Windows.Media.Color foreground)
        {
            GradientBrushEnum brushEnum = ConvertStringToEnum(style);
            if (brushEnum == GradientBrushEnum.Gradient_Unknown)
                return; // there's nothing to do if the brush is not H/R/X/Y-pattern or is an empty background

            string strCenterColor = ColorPalette.DetermineCentralColor(ConvertColorToRGB(background), ConvertColorToRGB(foreground));

            if (strCenterColor == null || strCenterColor.Length == 0) 
                return;

            System.Windows.Media.GradientBrush gradientBrush = null;
            System.Windows.Media.DrawingBrush drawingBrush = null;

            gradientBrush = thisBrush as System.Windows.Media.GradientBrush;
            if (gradientBrush == null)
                drawingBrush = thisBrush as System.Windows.Media.DrawingBrush;

            if (gradientBrush == null && drawingBrush == null)
                return;

            Color centerColor = (Color) ColorConverter.ConvertFromString(strCenterColor);

            // Gradient cases need a GradientBrush and cases 0012 to 0016 need a DrawingBrush; if
            // the resource type does not match the case, this throws a null reference.
            switch (brushEnum)
            {
                /*
                 * Expain why Gradient brushes are treated differently from DrawingBrushes below.
                 * Generally speaking, if the final brush shows like /
                 * or it shows like |
                 * then I add a ONE middle GradientStop as shown below.  The values: 0.25, 0.5 or 0.75
                 * determine where that middle color is placed.
                 */

                case GradientBrushEnum.Gradient_0001:
                case GradientBrushEnum.Gradient_0002:
                case GradientBrushEnum.Gradient_0005:
                case GradientBrushEnum.Gradient_0006:
                case GradientBrushEnum.Gradient_0007:
                case GradientBrushEnum.Gradient_0008:
                case GradientBrushEnum.Gradient_0009:
                case GradientBrushEnum.Gradient_0010:
                case GradientBrushEnum.Gradient_0011:
                    // add the centre-middle gradient stop at the middle point of the brush
                    gradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop(centerColor, 0.5));
                    break;
                case GradientBrushEnum.Gradient_0003:
                case GradientBrushEnum.Gradient_0004:
                    // Two middle stops give a band profile that runs from the edge to the middle
                    // tone, back to the edge, then to the middle tone again.
                    gradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop(centerColor, 0.25));
                    gradientBrush.GradientStops.Add(new System.Windows.Media.GradientStop(centerColor, 0.75));
                    break;
                case GradientBrushEnum.Gradient_0012:
                case GradientBrushEnum.Gradient_0013:
                case GradientBrushEnum.Gradient_0014:
                case GradientBrushEnum.Gradient_0015:
                case GradientBrushEnum.Gradient_0016:
                        System.Windows.Media.DrawingGroup dg2 = drawingBrush.Drawing as System.Windows.Media.DrawingGroup;
                        System.Windows.Media.LinearGradientBrush linearGradient1 = ((dg2.Children[FIRST_CHILD] as System.Windows.Media.GeometryDrawing).Brush as System.Windows.Media.LinearGradientBrush);
                        linearGradient1.GradientStops.Add(new System.Windows.Media.GradientStop(centerColor, 0.5));

                        System.Windows.Media.LinearGradientBrush linearGradient2 = ((dg2.Children[SECOND_CHILD] as System.Windows.Media.GeometryDrawing).Brush as System.Windows.Media.LinearGradientBrush);
                        linearGradient2.GradientStops.Add(new System.Windows.Media.GradientStop(centerColor, 0.5));

                        break;
            }
        }
    }
}
