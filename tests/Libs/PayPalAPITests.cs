/*
 * Exercises the PayPal wrapper's connection test, the start of an express checkout and the parsing
 * of a payment answer. The first two tests send real calls that come back refused, and the third
 * parses an answer built by hand. Profile builds the sandbox signature profile that the call-based
 * tests hand over, either as an argument or through the Profile property, before the call is made.
 */
using System.Globalization;
using System.Threading;
using com.paypal.sdk.profiles;
using com.paypal.sdk.util;
using Zenrotix.PayPalNVPLibrary;
using Xunit;

namespace Tests.Libs
{
    /// <summary>
    /// The PayPal calls of 004 through the SDK stand-in, which refuses every request (ACK=Failure).
    /// </summary>
    public class PayPalAPITests
    {
        /// <summary>
        /// The environment is fixed to sandbox so every test targets the same place; the three
        /// credentials go in unchanged, an empty password included.
        /// </summary>
        private static SignatureAPIProfile Profile(string user, string pwd, string signature)
        {
            SignatureAPIProfile prof = new SignatureAPIProfile();
            prof.APIUsername = user;
            prof.APIPassword = pwd;
            prof.APISignature = signature;
            prof.TypeEnvironment = EnvironmentPayPal.SANDBOX;
            return prof;
        }

        /// <summary>
        /// The two cases differ only in the empty password, which alone moves the outcome from
        /// Error with 10001 to BadUserNameOrPassword with 10002.
        /// </summary>
        [Theory]
        [InlineData("vendeur", "secret", "sig", PayPalAPI.VerificationPayPalAPI.Error, "10001")]
        [InlineData("vendeur", "", "sig", PayPalAPI.VerificationPayPalAPI.BadUserNameOrPassword, "10002")]
        public void TestConnexion_GivesTheRefusalReadFromTheAnswer(string user, string pwd, string signature,
                                                                  PayPalAPI.VerificationPayPalAPI attendu, string code)
        {
            PayPalAPI.TestConnexionResult res = new PayPalAPI().TestConnexion(Profile(user, pwd, signature));

            Assert.Equal(attendu, res.Resultat);
            Assert.Equal(code, res.ErrorCode);
            // Data keeps the raw answer fields, so the refusal is checked apart from how Resultat
            // was derived from it.
            Assert.Equal("Failure", res.Data["ACK"]);
        }

        [Fact]
        public void SetExpressCheckout_RefusedGivesErrWithoutRedirection()
        {
            PayPalAPI api = new PayPalAPI();
            api.Profile = Profile("vendeur", "secret", "sig");
            PayPalAPI.SetExpressCheckoutData data = new PayPalAPI.SetExpressCheckoutData(12.5, "http://localhost/ok", "http://localhost/ko");

            PayPalAPI.SetExpressCheckoutResult res = api.SetExpressCheckout(data);

            Assert.Equal(PayPalAPI.ResultatSetExpressCheckout.ERR, res.Resultat);
            Assert.Equal("10001", res.ErrorCode);
            // A refused call leaves RedirectURL null or empty; IsNullOrEmpty accepts either.
            Assert.True(string.IsNullOrEmpty(res.RedirectURL));
            // The amount is sent with two decimals and a dot: 12.5 becomes "12.50".
            Assert.Equal("12.50", data.GetParameters()["AMT"]);
        }

        [Fact]
        public void PaymentResult_ReadsTheAmountsInPayPalsFormat_UnderACommaDecimalCulture()
        {
            // The culture is saved so the finally block can restore it; without that, de-DE would
            // carry over to later tests on this thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                NVPCodec answer = new NVPCodec();
                // %2c decodes to a comma, so AMT reads "1,234.56"; under de-DE the comma is the
                // decimal separator, so the test passes only if the amounts are parsed in the
                // dot-decimal format of the answer, not the thread's culture.
                answer.Decode("ACK=Success&AMT=1%2c234.56&FEEAMT=12.50");

                PayPalAPI.DoExpressCheckoutPaymentResult res = new PayPalAPI.DoExpressCheckoutPaymentResult(PayPalAPI.ResultatDoExpressCheckoutPayment.OK, answer);

                Assert.Equal(1234.56, res.Amount);
                Assert.Equal(12.5, res.FeeAmount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
