/*
 * Finds the generated resources class of the brush extension assembly by reflection and reads each
 * message property. The plain messages must be non-empty, and the value messages must carry a
 * format placeholder.
 */
using System.Reflection;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension;
using Xunit;

namespace BrushExtension.Tests
{
    public class ResourcesTests
    {
        // The messages iPCSBrushExtension throws are read through the generated Properties.Resources
        // class, whose ResourceManager must find the embedded resource; three of them format in a value.
        [Fact]
        public void EveryMessageIsFoundAndTheValueMessagesFormatInTheValue()
        {
            var resources = typeof(ColorPalette).Assembly.GetType("Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.Properties.Resources");
            string[] plain = { "STYLE_NOT_SET", "COLOR1_NOT_SET", "COLOR2_NOT_SET", "INVALID_STYLE_VALUE", "INVALID_COLORS_VALUE" };
            string[] withValue = { "UNKNOWN_STYLE_VALUE", "INVALID_COLOR1_VALUE", "INVALID_COLOR2_VALUE" };

            foreach (string name in plain)
            {
                Assert.False(string.IsNullOrEmpty(Message(resources, name)));
            }
            foreach (string name in withValue)
            {
                // Formatting in a sample key and finding it in the result shows that the message
                // holds a {0} placeholder.
                Assert.Contains("Pattern_9999", string.Format(Message(resources, name), "Pattern_9999"));
            }
        }

        private static string Message(System.Type resources, string name)
        {
            // The generated properties are static and not public, hence NonPublic | Static and a
            // null target.
            return (string)resources.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }
    }
}
