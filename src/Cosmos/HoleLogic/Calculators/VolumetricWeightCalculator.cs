/*
 * Converts between cylinder length and weight for a given diameter and density, where weight =
 * π(d/2)² × length × density × 1000 and length inverts this. The class works in double. The
 * decimal extension methods convert the values, round to three places and return a length of 0
 * when weight or density is zero.
 */
using System;

namespace Cosmos.HoleLogic.Calculators
{
    public class VolumetricWeightCalculator
    {
        public virtual double WeightOfCylinder(double length, double diameter, double density)
        {
            // Example: length 2, diameter 0.1 and density 1 give an area of 0.007854, a volume of
            // 0.015708 and a weight of 15.708.
            return CylinderVolume(length, diameter) * density * 1000;
        }

        public virtual double LengthOfCylinder(double weight, double diameter, double density)
        {
            if (diameter <= 0)
                throw new ArgumentException("must be greater than 0", nameof(diameter));
            return weight / (CircleArea(diameter) * density * 1000);
        }

        private static double CircleArea(double diameter) => Math.PI * Math.Pow(diameter/2, 2);

        private static double CylinderVolume(double height, double diameter) => CircleArea(diameter) * height;
    }
    
    public static class VolumetricWeightCalculatorExtensions
    {
        public static decimal LengthOfCylinder(this VolumetricWeightCalculator calculator, decimal weight, decimal diameter, decimal density)
        {
            if (calculator == null) throw new ArgumentNullException(nameof(calculator));
            // This early return avoids dividing by a zero density; a zero weight also returns
            // here, so the diameter is not checked in that case.
            if (weight == 0 || density == 0)
                return 0;
            return (decimal) Math.Round(calculator.LengthOfCylinder((double) weight, (double) diameter, (double) density), 3);
        }
        
        public static decimal WeightOfCylinder(this VolumetricWeightCalculator calculator, decimal length, decimal diameter, decimal density)
        {
            if (calculator == null) throw new ArgumentNullException(nameof(calculator));
            return (decimal) Math.Round(calculator.WeightOfCylinder((double)length, (double)diameter, (double)density), 3);
        }
    }
}
