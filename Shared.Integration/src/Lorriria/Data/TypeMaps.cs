/*
 * Maps one integer payment-means code to another. Keys 7 and 8 both give 7, so the map cannot be
 * reversed one-to-one.
 */
using System.Collections.Generic;

namespace Shared.Integration.Lorriria.Data
{
    public class TypeMaps
    {
        public static readonly Dictionary<int, int> PaymentMeans = new Dictionary<int, int>
        {
            { 0, 1},
            { 1, 2},
            { 2, 3},
            { 3, 5},
            { 4, 20},
            { 5, 10},
            { 6, 6},
            { 7, 7},
            { 8, 7},
        };
    }
}
