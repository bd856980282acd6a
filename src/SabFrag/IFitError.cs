/*
 * Scores Swebrec parameters against a reference; SwebrecFunction returns estimated minus target
 * size.
 */
namespace SabFrag
{
   public interface IFitError
   {
      double GetError(SwebrecParameters swPrms);
   }
}
