/*
 * Extension methods that empty a ConcurrentBag or take specific items out of it. ConcurrentBag has
 * no removal by value, so Remove drains the whole bag into a list, deletes the matches, and adds
 * the rest back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.AccessControl.Devices
{
    public static class ConcurrentBag
    {
        /// <summary>
        /// Static, so one lock serializes every Remove call for all element types; Clear and direct
        /// use of the bag are not blocked by it.
        /// </summary>
        private static object locker=new object();
        public static void Clear<T>(this ConcurrentBag<T> bag)
        {
            if (bag == null)
                return;
            T taken;
            // Takes until TryTake fails, which also takes items other threads add meanwhile.
            while (bag.TryTake(out taken)) { }
        }


        public static void Remove<T>(this ConcurrentBag<T> bag, List<T> itemlist)
        {
            try
            {
                lock(locker)
                {
                    List<T> removelist = new List<T>();
                    T taken;
                    while (bag.TryTake(out taken))
                        removelist.Add(taken);
                    foreach (T currentitem in itemlist)
                    {
                        // List.Remove drops only the first equal item per entry, so duplicates in
                        // the bag lose one copy per matching entry.
                        removelist.Remove(currentitem);
                    }

                    Parallel.ForEach(removelist, currentitem =>
                    {
                        bag.Add(currentitem);
                    });
                }
            }
            catch (Exception e)
            {
           
            }
        }

        public static void Remove<T>(this ConcurrentBag<T> bag, T removeitem)
        {
            try
            {
                lock (locker)
                {
                    List<T> removelist = new List<T>();
                    T taken;
                    while (bag.TryTake(out taken))
                        removelist.Add(taken);
                    removelist.Remove(removeitem);

                    Parallel.ForEach(removelist, currentitem =>
                    {
                        bag.Add(currentitem);
                    });
                }
            }
            catch (Exception e)
            {

            }
        }
    }
}
