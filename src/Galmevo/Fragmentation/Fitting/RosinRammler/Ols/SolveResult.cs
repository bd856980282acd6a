/*
 * Carries the outcome of GaussNewtonMethod.Solve: the two Rosin-Rammler parameters and a status.
 * Failure builds a new instance on each access, with both parameters zero and
 * FitStatus.FailedToConverge, which makes OlsFit's queries return zero.
 */
using Galmevo.Fragmentation.Fitting.Common;

namespace Galmevo.Fragmentation.Fitting.RosinRammler.Ols
{
    class SolveResult
    {
        public double CharacteristicSize { get; }
        public double UniformityIndex { get; }
        public FitStatus Status { get; }

        public SolveResult(double characteristicSize, double uniformityIndex, FitStatus status)
        {
            CharacteristicSize = characteristicSize;
            UniformityIndex = uniformityIndex;
            Status = status;
        }

        public static SolveResult Failure
        {
            get { return new SolveResult(0, 0, FitStatus.FailedToConverge); }
        }
    }

}
