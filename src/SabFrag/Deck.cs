/*
 * Defines the deck contract and a base that rejects negative lengths; Hole walks its decks in
 * order.
 */
using System;

namespace SabFrag
{
   public interface IDeck
   {
      double Length { get; set; }
   }

   public abstract class Deck : IDeck
   {
      private double _length;

      public virtual double Length
      {
         get => _length;
         set
         {
            // Zero passes, so an empty deck adds nothing to hole lengths.
            if (value < 0)
               throw new ArgumentException("Length cannot be negative.", nameof(Length));
            _length = value;
         }
      }
   }

   /// <inheritdoc />
   public class Air : Deck
   {
   }
}
