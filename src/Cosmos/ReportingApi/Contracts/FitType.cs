/*
 * Names the curve fits a fragmentation request can ask for: linear, Rosin-Rammler or Swebrec.
 */
namespace Cosmos.ReportingApi.Contracts;
public enum FitType
{
    Linear,
    RosinRammler,
    Swebrec
}
