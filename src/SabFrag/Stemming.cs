namespace SabFrag
{
   /// <inheritdoc />
   public class Stemming : Deck
   {
   }
}
