// A stand-in for the PayPal SDK's API profiles (com.paypal.sdk.profiles): the credentials of one
// PayPal API account and the environment they belong to.
namespace com.paypal.sdk.profiles
{
    /// <summary>
    /// The callers spell the two environments three ways; the spellings share the same values.
    /// </summary>
    public enum EnvironmentPayPal
    {
        Live = 0,
        Sandbox = 1,
        LIVE = Live,
        SANDBOX = Sandbox,
        SandBox = Sandbox
    }

    public interface IAPIProfile
    {
        string APIUsername { get; set; }
        string APIPassword { get; set; }
        string APISignature { get; set; }
        EnvironmentPayPal TypeEnvironment { get; set; }
        /// <summary>Time allowed for one call, in milliseconds.</summary>
        int Timeout { get; set; }
    }

    /// <summary>
    /// API signature credentials (user name, password and signature).
    /// </summary>
    public class SignatureAPIProfile : IAPIProfile
    {
        public string APIUsername { get; set; }
        public string APIPassword { get; set; }
        public string APISignature { get; set; }
        public EnvironmentPayPal TypeEnvironment { get; set; }
        public int Timeout { get; set; }
    }
}
