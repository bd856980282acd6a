using System.Xml.Serialization;
using Microsoft.Win32;
using QuateLio;

namespace Galmevo.CommonDesign.Initiation
{
    /// <summary>
    /// Order in which initiation rules are placed along the hole.
    /// </summary>
    public enum HoleInitRuleDirection
    {
        BottomUp,
        TopDown
    }

    /// <summary>
    /// Provides the values of a hole required by the inititiation rule evaluator   
    /// </summary>
    public interface IInitiationRulesHoleData
    {
        double Diameter { get; }
        int HoleType { get; }
        double? Temperature { get; }
        
        /// <summary>
        /// Returns the required intercept lengths
        /// </summary>
        /// <param name="intercept">Intercept to query</param>
        double GetIntercept(int intercept);
    }
}
