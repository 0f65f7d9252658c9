using System;
using System.Collections;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.WeakHashTable
{
    /// <summary>
    /// The WeakHashtable allows you 
    /// to add an objects resource 
    /// when the object is collected
    /// they are both removed from the 
    /// hashtable.
    /// </summary>
    public class WeakHashTable : Hashtable
    {
        /// <summary>
        /// Static, so the cleanup cadence is shared by every table instance.
        /// </summary>
        private static int count = 0;

        private const int CLEANUP_TIME = 1000;

        /// <summary>
        /// Gets the key that was registered inside the hashtable.
        /// </summary>
        /// <param name="key">The key to find.</param>
        /// <returns>The weak reference key found or null</returns>
        public object WrappedKey(object key)
        {
            object returnKey = null;

            foreach (WeakReference weakKey in Keys)
            {
                object target = weakKey.Target;

                // this is written to match the search in hashtable exactly
                if (weakKey.IsAlive && target != null && key.GetHashCode() == target.GetHashCode() && target == key)
                {
                    target = null;
                    returnKey = weakKey;
                    break;
                }

                // make sure the object does not register a live reference
                target = null;
            }

            return returnKey;
        }


        /// <summary>
        /// Add
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        public override void Add(object key, object value)
        {
			// Every 1000th Add forces a full garbage collection before purging dead keys, which is
			// costly in proportion to the table size.
			if ((++count % CLEANUP_TIME) == 0)
			{                
                CleanUp();
				count = 1;
			}

			// wrap the key into a weak reference, for gc.
            WeakReference wkKey = new WeakReference(key, false);
            // Each call creates a new wrapper, so adding the same object twice yields two entries
            // and never a duplicate-key error.
            base.Add(wkKey, value);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public void CleanUp()
        {
            // call gc from here, since we cannot rely on weak references
            // until after gc has collected the objects.
            GC.Collect();
            

            List<Object> keysToRemove = new List<Object>();

            //move item from active to inactive table
            foreach (WeakReference weakKey in Keys)
            {
                // Dead keys are collected into a separate list first, because removing them while
                // enumerating Keys would throw.
                if (!weakKey.IsAlive && weakKey.Target == null)
                    keysToRemove.Add(weakKey);
            }

            foreach (WeakReference key in keysToRemove)
            {
                Remove(key);
            }
        }

        /// <summary>
        /// Contains
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>result</returns>
        public override bool Contains(object key)
        {
            // This is a linear scan, since a new WeakReference never hashes equal to a stored one.
            foreach (WeakReference weakKey in Keys)
            {
                object target = weakKey.Target;

                // Code copied from Hashtable.KeyEquals for a small performance boost
                if (weakKey.IsAlive && target != null && key.GetHashCode() == target.GetHashCode() && target == key)
				{
                    target = null;
					return true;
				}  

				// make sure the object does not register a live reference
				target = null;              
            }

            return false;
        }

    }

    /// <summary>
    /// Caches the hash code at construction so that it stays available after the target is
    /// collected.
    /// </summary>
    class KeyWrapper
    {
        WeakReference weakEntry;
        int hashCode;

        public KeyWrapper(object key)
        {
            this.weakEntry = new WeakReference(key);
            this.hashCode = key.GetHashCode();
        }

        public object Value
        {
            get
            {
                if (weakEntry.IsAlive)
                {
                    return weakEntry.Target;
                }

                return null;
            }
        }

        public int HashCode
        {
            get
            {
                return this.hashCode;
            }
        }

        public bool IsAlive
        {
            get
            {
                return weakEntry.IsAlive;
            }
        }
    }
}
