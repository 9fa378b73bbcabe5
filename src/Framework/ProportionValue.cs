/*
 * Pairs values with weights and picks one at random by roulette selection over the weights in
 * collection order.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
    public class ProportionValue<T>
    {
        public double Proportion { get; set; }
        public T Value { get; set; }
    }

    public static class ProportionValue
    {
        /// <summary>
        /// One generator shared by all calls.
        /// </summary>
        static System.Random random = new System.Random();

        public static ProportionValue<T> Create<T>(double proportion, T value)
        {
            return new ProportionValue<T>
            {
                Proportion = proportion,
                Value = value
            };
        }

        /// <summary>
        /// Example with weights 0.2 and 0.8 and a draw of 0.5: 0.5 is not below 0.2, so 0.2 is
        /// subtracted, and 0.3 is below 0.8, so the second value wins. The call throws when the
        /// weights sum to less than the draw.
        /// </summary>
        public static T ChooseByRandom<T>(this IEnumerable<ProportionValue<T>> collection)
        {
            var rnd = random.NextDouble();
            foreach (var item in collection)
            {
                if (rnd < item.Proportion)
                    return item.Value;
                rnd -= item.Proportion;
            }
            throw new InvalidOperationException("The proportions in the collection do not add up to 1.");
        }
    }
}
