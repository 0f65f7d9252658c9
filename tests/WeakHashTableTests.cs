/*
 * Checks that a value added under an object is found through Contains and read back through the
 * wrapped form of that key. It also checks that CleanUp removes entries whose key object is no
 * longer referenced.
 */
using System;
using System.Runtime.CompilerServices;
using Xunit;

namespace BrushExtension.Tests
{
    public class WeakHashTableTests
    {
        [Fact]
        public void AddedValue_IsFoundAndReadBackThroughTheWrappedKey()
        {
            var table = new Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.WeakHashTable.WeakHashTable();
            object brush = new object();
            table.Add(brush, "rcsr:iPCSBrushExtension Style=Pattern_0001, Color1=Red, Color2=Blue");

            Assert.True(table.Contains(brush));
            Assert.False(table.Contains(new object()));
            Assert.Equal("rcsr:iPCSBrushExtension Style=Pattern_0001, Color1=Red, Color2=Blue", table[table.WrappedKey(brush)]);
            // KeepAlive keeps the key reachable until the assertions have run, so its entry cannot
            // be lost early.
            GC.KeepAlive(brush);
        }

        [Fact]
        public void CleanUp_DropsKeysWhoseObjectWasCollected()
        {
            var table = new Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.WeakHashTable.WeakHashTable();
            object live = new object();
            table.Add(live, "live");
            AddUnreferencedKey(table);

            table.CleanUp();

            Assert.Single(table.Keys);
            Assert.True(table.Contains(live));
            GC.KeepAlive(live);
        }

        /// <summary>
        /// NoInlining keeps the new key object out of the test's own frame, leaving the table as
        /// its only holder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddUnreferencedKey(System.Collections.Hashtable table)
        {
            table.Add(new object(), "collected");
        }
    }
}
