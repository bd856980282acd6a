using System;
using System.Linq;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using Xunit;

namespace Galmevo.Tests
{
    public class CommonDesignTests
    {
        public CommonDesignTests()
        {
            XmlUserPreferenceMgr.Initialize("GalmevoTests", "CommonDesignTests", "");
            BlastContext.SetupTest();
        }

        private static ExplResource Product(string name)
        {
            return BlastContext.Context.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
        }

        // A 10 m hole of 127 mm: 3 m stemming, 5 m of bulk ANFO, 2 m of packaged Magnum. The bulk
        // weighs its column (area x density x length), the packaged deck whole cartridges.
        [Fact]
        public void BulkAndPackagedDecksGiveTheirLengthsAndChargeWeights()
        {
            var loading = new HoleLoading();
            loading.Diameter = 127;
            loading.Length = 10;
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 3;
            var bulk = loading.AddDeck(1, HoleDeckType.Standard);
            bulk.Explosive = Product("ANFO");
            bulk.LengthSetter = 5;
            var packaged = loading.AddDeck(2, HoleDeckType.Standard);
            packaged.Explosive = Product("Magnum");
            packaged.LengthSetter = 2;
            loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
            loading.UpdatePositions();

            Assert.Equal(new[] { 0.0, 3.0, 8.0 }, loading.Decks.Select(d => Math.Round(d.DeckStart, 3)));
            Assert.Equal(new[] { 3.0, 8.0, 10.0 }, loading.Decks.Select(d => Math.Round(d.DeckEnd, 3)));
            Assert.Equal(0, loading.Decks[0].Weight);
            double area = Math.PI / 4 * 0.127 * 0.127;
            Assert.Equal(area * 800 * 5, bulk.Weight, 2);
            Assert.Equal(area * 1100 * 2 / packaged.Explosive.PackWght, packaged.NItems, 2);
            Assert.Equal(packaged.Explosive.PackWght * packaged.RoundedNItems, packaged.Weight, 3);
            Assert.Equal(bulk.Weight + packaged.Weight, loading.ExplosiveWeight, 2);
        }
    }
}
