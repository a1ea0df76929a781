using System;
using System.IO;
using JalnoTia;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // 015 on the stand-in stubs/native/WD-Dask64.c, whose EEPROM holds no check code: the card
    // registers, then the card check refuses it, so no JalnoTia job gets past opening the device.
    public class JalnoTiaTests
    {
        [Fact]
        public void CardCheckRefusesTheStandInCard()
        {
            var log = new StringWriter();
            TextWriter stderr = Console.Error;
            Console.SetError(log);
            try
            {
                var e = Assert.Throws<JYDriverException>(() => new JalnoTiaAITask(0));
                Assert.Equal((int)VALDERIX.JYDriverExceptionPublic.InitializeFailed, e.ErrorCode);
            }
            finally
            {
                Console.SetError(stderr);
            }
            Assert.Contains("PCIe69834板卡校验失败，请与厂商联系！", log.ToString());
        }
    }
}
