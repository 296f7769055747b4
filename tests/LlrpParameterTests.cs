using System.Collections;
using Org.LLRP.LTK.LLRPV1;
using Org.LLRP.LTK.LLRPV1.DataType;
using Org.LLRP.LTK.LLRPV1.Impinj;
using Xunit;

namespace DRARELOR.Channel.Tests
{
    public class LlrpParameterTests
    {
        private static BitArray Encode(PARAM_Custom param)
        {
            var bits = new AutoGrowingBitArray();
            param.AppendToBitArray(bits);
            var arr = new bool[bits.Length];
            var cursor = 0;
            param.ToBitArray(ref arr, ref cursor);
            return new BitArray(arr);
        }

        [Fact]
        public void TransmitPower_round_trips_and_another_subtype_is_refused()
        {
            var bits = Encode(new PARAM_ImpinjTransmitPower { TransmitPower = 3150 });

            var cursor = 0;
            var back = PARAM_ImpinjTransmitPower.FromBitArray(ref bits, ref cursor, bits.Length);
            Assert.Equal(3150, back.TransmitPower);
            Assert.Equal(bits.Length, cursor);

            bits[95] = !bits[95];
            cursor = 0;
            Assert.Null(PARAM_ImpinjTransmitPower.FromBitArray(ref bits, ref cursor, bits.Length));
            Assert.Equal(0, cursor);
        }
    }
}
