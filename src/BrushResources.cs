using Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.WeakHashTable;
using System.Windows;
using System.Windows.Media;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension
{
    /// <summary>
    /// Resource dictionary holding the default pattern and gradient brushes.
    /// </summary>
    public partial class BrushResources : ResourceDictionary
    {
        /// <summary>
        /// Finds the resource.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public Brush FindResource(string key)
        {
            // Returns null when no key matches, or when the matching entry is not a Brush.
            Brush brushResource = null;

            foreach (System.Collections.DictionaryEntry item in this)
            {
                // Keys are matched case-insensitively, so "pattern_0001" finds "Pattern_0001";
                // non-string keys compare as null and never match a non-null key.
                if (string.Compare(item.Key as string, key, true) == 0)
                {
                    brushResource = item.Value as Brush;
                    break;
                }
            }

            return brushResource;
        }
    }
}
