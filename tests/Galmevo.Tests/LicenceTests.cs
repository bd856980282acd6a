using System;
using Condor;
using Xunit;

namespace Galmevo.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void ProductKeyChecksumIsAcceptedAndAChangedKeyRefused()
        {
            string text = new ProductKey("TESTPROD", 513).ToString();
            ProductKey read = new ProductKey(text);
            Assert.Equal("TESTPROD", read.ProductID);
            Assert.Equal(513u, read.SequenceNum);

            // change one character of the encoded part
            int last = text.Length - 1;
            string changed = text.Substring(0, last) + (text[last] == 'A' ? 'B' : 'A');
            Assert.Throws<ArgumentException>(() => new ProductKey(changed));
        }

        [Fact]
        public void ProductKeyOfWrongLengthIsRefused()
        {
            string text = new ProductKey("TESTPROD", 7).ToString();
            Assert.Throws<ArgumentException>(() => new ProductKey(text + "A"));
        }

        [Fact]
        public void ActivationKeyForAnotherInstallationIsRefused()
        {
            ProductKey productKey = new ProductKey("TESTPROD", 42);
            byte[] otherInstallation = new byte[16];
            for (int i = 0; i < 16; i++)
                otherInstallation[i] = (byte)(i + 1);

            ActivationRequest request = new ActivationRequest();
            Buffer.BlockCopy(new byte[16] { 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 }, 0, request.data, 0, 16);
            request.RequestSeq = 5000;
            request.CRC = CopyProtection.CRC16Blk(request.data, 18);
            Assert.True(request.Valid());

            ActivationKey key = new ActivationKey();
            for (int i = 0; i < 20; i++)
                key.data[i] = (byte)(31 * i + 7);

            Assert.False(key.Valid(otherInstallation, productKey, request, CopyProtection.BaseDate.AddDays(5000)));
        }

        [Fact]
        public void EmptyActivationKeyActivatesNothing()
        {
            ProductKey productKey = new ProductKey("TESTPROD", 42);
            Assert.False(new ActivationKey().Valid(new byte[16], productKey, new ActivationRequest(), CopyProtection.BaseDate));
        }
    }
}
