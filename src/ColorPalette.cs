using System;
using System.Linq;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension
{
    /// <summary>
    /// Ranks colours by their position in a fixed table so that a middle tone can be picked between
    /// two colours.
    /// </summary>
    public class ColorPalette
    {
        /// <summary>
        /// Ranks 1 to 7 are empty and rank 0 is never returned; each colour band holds twelve
        /// entries and the final band holds sixteen grey steps.
        /// </summary>
        private static readonly string[] R3COLOR = {
                                                        "",																		/* [0] */
                                                        "", "", "", "", "", "", "",									/* [1]- [7] */
                                                        
                                                        "#FFB5B5", "#FF9595", "#FF7575", "#FF5555", "#FF3535", "#FF1515", "#F40000",	"#D50000", "#B50000", "#950000", "#750000", "#550000",	/* [8]-[19] */
                                                        "#FFDAB5", "#FFCA95", "#FFBA75", "#FFAA55", "#FF9A35", "#FF8A15", "#F47A00", "#D56A00", "#B55A00", "#954A00", "#753A00", "#552B00",	/* [20]-[31] */
                                                        "#FFFFB5", "#FFFF95", "#FFFF75", "#FFFF55", "#FFFF35", "#FFFF15", "#F4F400", "#D5D500", "#B5B500", "#959500", "#757500", "#555500",	/* [32]-[43] */
                                                        "#DAFFB5", "#CAFF95", "#BAFF75", "#AAFF55", "#9AFF35", "#8AFF15", "#7AF400", "#6AD500", "#5AB500", "#4A9500", "#3A7500", "#2B5500",	/* [44]-[55] */
                                                        "#B5FFB5", "#95FF95", "#75FF75", "#55FF55", "#35FF35", "#15FF15", "#00F400", "#00D500", "#00B500", "#009500", "#007500", "#005500",	/* [56]-[67] */
                                                        "#B5FFDA", "#95FFCA", "#75FFBA", "#55FFAA", "#35FF9A", "#15FF8A", "#00F47A", "#00D56A", "#00B55A", "#00954A", "#00753A", "#00552B",	/* [68]-[79] */
                                                        "#B5FFFF", "#95FFFF", "#75FFFF", "#55FFFF", "#35FFFF", "#15FFFF", "#00F4F4", "#00D5D5", "#00B5B5", "#009595", "#007575", "#005555",	/* [80]-[91] */
                                                        "#B5DAFF", "#95CAFF", "#75BAFF", "#55AAFF", "#359AFF", "#158AFF", "#007AF4", "#006AD5", "#005AB5", "#004A95", "#003A75", "#002B55",	/* [92]-[103] */
                                                        "#B5B5FF", "#9595FF", "#7575FF", "#5555FF", "#3535FF", "#1515FF", "#0000F4", "#0000D5", "#0000B5", "#000095", "#000075", "#000055",	/* [104]-[115] */
                                                        "#DAB5FF", "#CA95FF", "#BA75FF", "#AA55FF", "#9A35FF", "#8A15FF", "#7A00F4", "#6A00D5", "#5A00B5", "#4A0095", "#3A0075", "#2B0055",	/* [116]-[127] */
                                                        "#FFB5FF", "#FF95FF", "#FF75FF", "#FF55FF", "#FF35FF", "#FF15FF", "#F400F4", "#D500D5", "#B500B5", "#950095", "#750075", "#550055",	/* [128]-[139] */
                                                        "#FFB5DA", "#FF95CA", "#FF75BA", "#FF55AA", "#FF359A", "#FF158A", "#F4007A", "#D5006A", "#B5005A", "#95004A", "#75003A", "#55002B",	/* [140]-[151] */
                                                        "#FFB5B7", "#FF9598", "#FF7578", "#FF5559", "#FF353A", "#FF151C", "#F40006", "#D50005", "#B50004", "#950004", "#750003", "#550002",	/* [152]-[163] */
                                                        "#333333", "#3F3F3F", "#4D4D4D", "#595959", "#666666", "#727272", "#7F7F7F", "#8C8C8C", "#999999", "#A5A5A5", "#B2B2B2", "#BFBFBF", "#CCCCCC", "#D9D9D9", "#E5E5E5", "#F2F2F2",	/* [164]-[179] */
                                                    };

      	private const short WHITE_BAND_BASE = 164;
        private const short WHITE_BAND_TOP = 179; 						

         public ColorPalette()
        {
        }

        /// <summary>
        /// Returns the table colour halfway between two ranked colours, or an empty string when
        /// either colour is not in the table.
        /// </summary>
        public static string DetermineCentralColor(string color1, string color2)
         {
            string strReturn = string.Empty;

             short color1Rank = GetRank(color1);
             short color2Rank = GetRank(color2);

             if (color1Rank != -1 && color2Rank != -1) {
                 // If the two colours are in the WHITE band, then the resulting middle colour will depend
                 // on how close the rank is to the upper or base edge of the white band, then rounding up or down, respectively.

                 // first, just use the average of the two ranks.
                 double ranksAvg = (color1Rank + color2Rank) / 2.0;

                 ushort rank = 0;    // nothing

                 // Inside the 164..179 band the average is rounded up, so ranks 170 and 173 give
                 // 171.5 and then 172; elsewhere ranks 20 and 23 give 21.5 and then 21.
                 if (ranksAvg >= WHITE_BAND_BASE && ranksAvg <= WHITE_BAND_TOP) {
                    // so we must round up to use colour in white band
                    rank = (ushort)Math.Ceiling(ranksAvg);
                } else {
                    // so not in the white band ... use standard rounding for the middle colour
                    rank = (ushort)Math.Floor(ranksAvg);		// don't bother trying to round since a closer position is not going to change the colour
                }
                 strReturn = GetColor(rank);
             }

             return strReturn;
         }

        /// <summary>
        /// Matches with or without the leading '#', so "#FF5555" and "FF5555" both give rank 11;
        /// the comparison is case-sensitive, so lowercase hex is not found.
        /// </summary>
        private static short GetRank(string color)
        {
            // set it to an invalid rank to detect errors; FYI don't start from [0]
            short colorRank = -1;

            foreach (string thisColor in R3COLOR) {
            // The rank starts at -1 and is incremented before each test, so it equals the index of
            // the current entry.
            colorRank++;

                // Empty entries are skipped so that an empty input never matches ranks 0 to 7.
                if (thisColor != null && thisColor.Length > 0) {
                    if (thisColor.CompareTo(color) == 0 || thisColor.Substring(1).CompareTo(color) == 0) {
                        break;
                    }
                }
            }

        // special case, found a blank colour in our array of colours at white band.  Try again?
            if (colorRank == WHITE_BAND_TOP && color.CompareTo(R3COLOR[WHITE_BAND_TOP]) != 0 && color.CompareTo(R3COLOR[WHITE_BAND_TOP].Substring(1)) != 0) {
            colorRank = -1;
            }

        return colorRank;
        }

		private static string GetColor(ushort rank) {
			string color = string.Empty;

			// Rank 0 and out-of-range ranks give an empty string, which callers treat as having no
			// middle colour.
			if (rank > 0 && rank < R3COLOR.Length) {
				color = R3COLOR[rank];
			}
			return color;
		}
    }
}
